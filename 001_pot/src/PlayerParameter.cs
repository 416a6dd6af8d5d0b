/// <summary>
/// The player's side of a battle: the soul crystal's hp, the player's rank, the cost and what the
/// battle has won.
/// </summary>
public class PlayerParameter {
	public int		hp;
	public int		maxHp;
	public int		level;
	public int		cost;
	public int		maxCost;
	public int		getMoney;
	public int		getSoul;
	public TreasureChest	getTreasure	= new TreasureChest();
}
