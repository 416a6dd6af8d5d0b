/// <summary>
/// What only the player's dolls carry through a battle, kept with the doll when it is withdrawn and
/// put again: whether its skill has been used, and its shield, which takes damage before its hp.
/// </summary>
public class TowerExclusiveParameter {
	public bool	skillUsed;
	public int	shield;
	public int	shieldMax;
}
