using UnityEngine;
using pot;

/// <summary>
/// The status of one doll: card, name, level, cost and abilities, as the status screen
/// (dollstatus) and the enhance screen (its base doll) lay it out. init draws it anew, so it
/// follows the doll after each change.
/// </summary>
public class dollstatus_layout : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer cardSprite;

	[SerializeField]
	private TextMesh nameText;

	[SerializeField]
	private TextMesh levelText;

	[SerializeField]
	private TextMesh costText;

	[SerializeField]
	private TextMesh hpText;

	[SerializeField]
	private TextMesh attackText;

	[SerializeField]
	private TextMesh defenceText;

	[SerializeField]
	private TextMesh speedText;

	public void init(UsrUnitData unit)
	{
		ResCardSprite card = RuntimeData.GetCardSprite(unit.MstID);
		cardSprite.sprite = (card != null) ? card.Sprite : null;
		nameText.text = unit.MstUnitData.Name;
		levelText.text = string.Format("Lv{0}", unit.Level);
		costText.text = unit.Cost.ToString();
		hpText.text = unit.Ability.Hp.ToString();
		attackText.text = unit.Ability.Attack.ToString();
		defenceText.text = unit.Ability.Defence.ToString();
		speedText.text = unit.Ability.Speed.ToString();
	}
}
