using UnityEngine;

/// <summary>
/// The rarity of a doll in art, one sprite per pot.RarityKind; _none_ leaves it blank.
/// </summary>
public class DollRarityLabel : EnumValueLabel
{
	public void setValue(pot.RarityKind rarity)
	{
		setValue((int)rarity);
	}
}
