/*
 * Fills two columns of labels with a unit's rarity, level, HP, attack and defence, one column for
 * before and one for after a change. Each setter writes its column and keeps its unit. SetColor
 * then compares the two kept units to tint the after column. The two rarity labels are optional
 * and are skipped when unassigned; the other eight must be assigned.
 */
using UnityEngine;
using pot;

public class DollResultText : MonoBehaviour {

	[SerializeField]
	private TextMesh rare_before;
	[SerializeField]
	private TextMesh level_before;
	[SerializeField]
	private TextMesh hp_before;
	[SerializeField]
	private TextMesh attack_before;
	[SerializeField]
	private TextMesh defence_before;

	[SerializeField]
	private TextMesh rare_after;
	[SerializeField]
	private TextMesh level_after;
	[SerializeField]
	private TextMesh hp_after;
	[SerializeField]
	private TextMesh attack_after;
	[SerializeField]
	private TextMesh defence_after;

	private UsrUnitData beforeUnit;
	private UsrUnitData afterUnit;

	/// <summary>
	/// Shows or hides all ten labels together. Only the rarity labels may be missing.
	/// </summary>
	public void ActiveText(bool flag)
	{
		if (rare_before != null)
		{
			rare_before.gameObject.SetActive(flag);
		}
		level_before.gameObject.SetActive(flag);
		hp_before.gameObject.SetActive(flag);
		attack_before.gameObject.SetActive(flag);
		defence_before.gameObject.SetActive(flag);

		if (rare_after != null)
		{
			rare_after.gameObject.SetActive(flag);
		}
		level_after.gameObject.SetActive(flag);
		hp_after.gameObject.SetActive(flag);
		attack_after.gameObject.SetActive(flag);
		defence_after.gameObject.SetActive(flag);
	}

	/// <summary>
	/// Keeps the unit for SetColor. The unit must not be null, because its fields are read
	/// directly.
	/// </summary>
	public void SetBeforeUnit (pot.UsrUnitData unit)
	{
		beforeUnit = unit;

		if (rare_before != null)
		{
			rare_before.text = RareText(unit.MstUnitData.Rarity);
		}
		level_before.text = unit.Level.ToString();
		hp_before.text = unit.Ability.Hp.ToString();
		attack_before.text = unit.Ability.Attack.ToString();
		defence_before.text = unit.Ability.Defence.ToString();
	}
	
	public void SetAfterUnit (pot.UsrUnitData unit)
	{
		afterUnit = unit;

		if (rare_after != null)
		{
			rare_after.text = RareText(unit.MstUnitData.Rarity);
		}
		level_after.text = unit.Level.ToString();
		hp_after.text = unit.Ability.Hp.ToString();
		attack_after.text = unit.Ability.Attack.ToString();
		defence_after.text = unit.Ability.Defence.ToString();
	}

	/// <summary>
	/// Runs only after both setters have been called; otherwise nothing is tinted. Rarity and the
	/// whole before column are never tinted.
	/// </summary>
	public void SetColor()
	{

		if (beforeUnit == null || afterUnit == null)
		{
			return;
		}

		level_after.color = StatusCalculate.CompareTextColor(beforeUnit.Level, afterUnit.Level);
		hp_after.color = StatusCalculate.CompareTextColor(beforeUnit.Ability.Hp, afterUnit.Ability.Hp);
		attack_after.color = StatusCalculate.CompareTextColor(beforeUnit.Ability.Attack, afterUnit.Ability.Attack);
		defence_after.color = StatusCalculate.CompareTextColor(beforeUnit.Ability.Defence, afterUnit.Ability.Defence);
	}

	/// <summary>
	/// A rarity not listed here gives an empty label.
	/// </summary>
	private string RareText(RarityKind rare)
	{
		switch (rare)
		{
		case RarityKind.N:
			return "N";
		case RarityKind.HN:
			return "HN";
		case RarityKind.R:
			return "R";
		case RarityKind.HR:
			return "HR";
		case RarityKind.SR:
			return "SR";
		case RarityKind.SSR:
			return "SSR";
		case RarityKind.L:
			return "L";
		default:
			return string.Empty;
		}
	}
}
