using UnityEngine;

/// <summary>
/// A place of the party bar: the card of the unit put there, or the empty place.
/// </summary>
public class MultipleCard : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer cardSprite;

	[SerializeField]
	private Sprite emptySprite;

	public void init(pot.UsrUnitData unit)
	{
		ResCardSprite sprite = (unit != null) ? RuntimeData.GetCardSprite(unit.MstID) : null;
		cardSprite.sprite = (sprite != null) ? sprite.Sprite : emptySprite;
	}
}
