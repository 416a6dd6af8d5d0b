/// <summary>
/// A treasure chest that a battle gave (RuntimeData.BattleAcquireData.chest); the clear screen
/// makes its list of them.
/// </summary>
public class TreasureChest
{
}
