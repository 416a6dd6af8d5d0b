using UnityEngine;

/// <summary>
/// The speech balloon beside a unit on the battle map; CharaDir is the side of the unit where it
/// stands.
/// </summary>
public class CharaBalloon : MonoBehaviour
{
	public enum CharaDir
	{
		left,
		right,
	}
}
