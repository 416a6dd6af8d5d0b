using pot;

/// <summary>
/// The doll sale menu (scene "ui_dollmenu_sale"). CharaPrice is what a doll fetches in coins: the
/// coin rate of its rarity times the coins of its level, from the enhance coin tables (as
/// StatusCalculate prices a doll that is fed to another).
/// </summary>
public class ui_dollmenu_sale : ui_template
{
	public static int CharaPrice(MstUnitData unit, int level)
	{
		return (int)(MstData.LibraryEnhanceRarity.Get(unit.Rarity).RateCoin * MstData.LibraryEnhanceCoinSpend.Get(level).BaseCoin);
	}
}
