using UnityEngine;

/// <summary>
/// The icon of a class-change material, one sprite per pot.CC_Material, with its amount.
/// </summary>
public class CCMaterialIcon : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer icon;

	[SerializeField]
	private Sprite[] sprites;

	[SerializeField]
	private TextMesh valueText;

	public void SetSprite(pot.CC_Material kind)
	{
		int index = (int)kind;
		icon.sprite = (index < sprites.Length) ? sprites[index] : null;
	}

	public int Value
	{
		set { valueText.text = string.Format("×{0}", value); }
	}
}
