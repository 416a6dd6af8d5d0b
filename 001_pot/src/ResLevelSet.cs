using UnityEngine;

/// <summary>
/// A set of number sprites: the digits 0 to 9 by value, then the signs that the number displays
/// index after them (comma, slash...).
/// </summary>
public class ResLevelSet : MonoBehaviour
{
	[SerializeField]
	public Sprite[] spriteNumbers;
}
