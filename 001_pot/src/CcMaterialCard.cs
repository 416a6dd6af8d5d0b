using UnityEngine;

/// <summary>
/// A class-change material as a card: its picture by kind and the amount (needed, or owned).
/// TapControl is the control that takes its touches.
/// </summary>
public class CcMaterialCard : MonoBehaviour
{
	[SerializeField]
	private CCMaterialIcon icon;

	[SerializeField]
	private Control tapControl;

	public Control TapControl
	{
		get { return tapControl; }
	}

	/// <summary>
	/// A material that a class change needs, with the amount needed.
	/// </summary>
	public static CcMaterialCard show(GameObject prefab, pot.MstClassChangeMaterialData data)
	{
		return show(prefab, data.MaterialKind, data.Amount);
	}

	/// <summary>
	/// A material that the player owns, with the amount owned.
	/// </summary>
	public static CcMaterialCard show(GameObject prefab, pot.UsrCcMaterialData data)
	{
		return show(prefab, data.Id, data.Num);
	}

	private static CcMaterialCard show(GameObject prefab, pot.CC_Material kind, int amount)
	{
		GameObject go = (GameObject)Instantiate(prefab);
		CcMaterialCard card = go.GetComponent<CcMaterialCard>();
		card.icon.SetSprite(kind);
		card.icon.Value = amount;
		return card;
	}

	/// <summary>
	/// Tints the card (grey where the material is short).
	/// </summary>
	public void CardColor(Color color)
	{
		foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>(true))
		{
			r.color = color;
		}
	}
}
