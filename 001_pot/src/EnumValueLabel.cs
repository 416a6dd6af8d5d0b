using UnityEngine;

/// <summary>
/// A label made of art: setValue shows the sprite listed for that value, and nothing for a value
/// that has none.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class EnumValueLabel : MonoBehaviour
{
	[SerializeField]
	private Sprite[] sprites;

	public void setValue(int value)
	{
		GetComponent<SpriteRenderer>().sprite = (value >= 0 && value < sprites.Length) ? sprites[value] : null;
	}
}
