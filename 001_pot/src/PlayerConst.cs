/// <summary>
/// The player's side of the battle rules: what a withdrawn doll gives back, how fast the cost
/// rises, and what a defeated enemy is worth.
/// </summary>
public static class PlayerConst {
	//	撤退時に戻るコストの割合
	public const float	COST_RETURN_RATE	= 0.5f;
	//	コストが1増える秒数
	public const float	COST_UP_TIME		= 1.0f;
	//	敵のレベル1あたりの経験値
	public const int	EXP_PER_ENEMY_LEVEL	= 10;

	/// <summary>
	/// The cost that a doll of that cost gives back when it is withdrawn: half of it, rounded down.
	/// </summary>
	public static int CostAdd( int cost ) {
		return ( int )( cost * COST_RETURN_RATE );
	}
}
