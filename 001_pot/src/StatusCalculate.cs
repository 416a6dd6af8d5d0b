/*
 * Computes experience and coin figures for the player rank and for units from the MstData master
 * tables, and turns them into 0 to 1 gauge rates. PlayerNowExp and PlayerNextMaxExp both read
 * RankupTable, and PlayerToNextExp and PlayerExpRate combine the two. The unit helpers read the
 * enhance tables by rarity and level. The food exp and coin helpers together give the exp a food
 * unit grants and the coins an enhance costs. Every method is static, holds no state and only
 * reads master data or the units passed in.
 */
using UnityEngine;
using pot;

public static class StatusCalculate{
	/// <summary>
	/// プレイヤーの経験値を計算する
	/// </summary>
	/// <returns>The rateup exp.</returns>
	/// <param name="status">Status.</param>
	public static int PlayerToNextExp(UsrPlayerStatusData status){
		// With the figures below, 500 - 200 leaves 300 to the next rank.
		return PlayerNextMaxExp(status.Rank)
				- PlayerNowExp(status);
	}
	/// <summary>
	/// プレイヤーの現在の経験値を返す
	/// </summary>
	/// <returns>The now exp.</returns>
	/// <param name="status">Status.</param>
	public static int PlayerNowExp(UsrPlayerStatusData status){
		// Subtracts the cumulative TotalExp needed to reach the current rank, leaving the progress
		// inside the rank; e.g. TotalExp 1200 at a rank that starts at 1000 gives 200.
		return (int)(status.TotalExp 
				- MstData.RankupTable.GetRankFromRank(status.Rank).TotalExp);
	}
	/// <summary>
	/// プレイヤーの次の経験値を返す。
	/// </summary>
	/// <returns>The next max exp.</returns>
	/// <param name="rank">Rank.</param>
	public static int PlayerNextMaxExp(int rank){
		// Width of the current rank, e.g. rank 3 starting at 1000 and rank 4 at 1500 gives 500;
		// the table needs a row for rank + 1.
		return (int)(MstData.RankupTable.GetRankFromRank(rank + 1).TotalExp
				- MstData.RankupTable.GetRankFromRank(rank).TotalExp);
	}
	
	public static float PlayerExpRate(UsrPlayerStatusData status){
		float rate = 0;
		// Below the gap the rate is progress over gap, e.g. 200 / 500 = 0.4; otherwise the ratio
		// is taken against the following rank's gap instead.
		if(PlayerNowExp(status) < PlayerNextMaxExp(status.Rank)){
			rate = ChageRate(PlayerNowExp(status),PlayerNextMaxExp(status.Rank));
		}else{
			//ランクアップを行う？
			Debug.Log("ランク声");
			Debug.Break();
			rate = ChageRate(PlayerNowExp(status),PlayerNextMaxExp(status.Rank + 1));
		}
		return rate;
	}

	public static int ToNextExp( UsrUnitData unit )
	{
		return SurplusMaxExp(unit)	- unit.Exp;
	}
	
	public static int ToMaxExp( UsrUnitData unit )
	{
		// A maxed unit needs nothing more, so the table loop is skipped.
		if (unit.isLevelMax) {
			return 0;
		}
		int exp = 0;
		// Adds the cost of every level already passed for this rarity, then the progress inside
		// the current level; e.g. Level 3 with levels 1 and 2 costing 100 and 150 plus Exp 40
		// gives 290, and a rarity total of 1000 leaves 710.
		for (int i = 1; i < unit.Level; i++) {
			exp += MstData.LibraryEnhanceLevelupExp.Get(unit.MstUnitData.Rarity, i).Exp;
		}
		exp += unit.Exp;
		return MstData.LibraryEnhanceLevelupExp.GetTotal(unit.MstUnitData.Rarity) - exp;
	}
	
	public static int EnhaceFoodExp( UsrUnitData base_unit, UsrUnitData food ) {
		if( food == null ) {
			return 0;
		}
		
		int Exp = food.MstUnitData.EnhanceExp;
		
		// 経験値の調整があれば設定値で経験値を上書きする
		if( Exp < 0 ) {
			Exp = MstData.LibraryEnhanceExp.Get(food.MstUnitData.Rarity, food.Level).Exp;
		}
		
		// 属性一致していたら1.5
		if( base_unit != null && food.MstUnitData.Zokusei == base_unit.MstUnitData.Zokusei ) {
			// Truncates after scaling, so 15 becomes 22 and 100 becomes 150; a null base_unit
			// never gets the bonus.
			Exp = (int)(Exp * 1.5f) ;
		}
		
		return Exp;
	}
	
	public static int EnhanceCoin( UsrUnitData baseUnit, int getExp )
	{
		float baseExp;
		MstEnhanceCoinCoefficientData cData = MstData.LibraryEnhanceCoinCoefficient.Get(EnhanceCoinCoefficientKind.enhance);
		
		// Without an enhance coefficient row the rate falls back to 0.1 coin per exp point.
		if( cData != null ) {
			baseExp = cData.BaseCoin;
		} else {
			baseExp = 0.1f;
		}
		
		// Coins = rarity RateCoin × gained exp × base rate, truncated; e.g. RateCoin 2, 300 exp
		// and 0.1 give 60.
		float def = MstData.LibraryEnhanceRarity.Get(baseUnit.MstUnitData.Rarity).RateCoin * getExp * baseExp;
		return (int)def;
		
	}
	
	private static int FoodCoin( UsrUnitData baseUnit )
	{
		// Rarity RateCoin scaled by the spend table's BaseCoin for the unit's level, truncated to
		// int.
		float def = MstData.LibraryEnhanceRarity.Get(baseUnit.MstUnitData.Rarity).RateCoin * MstData.LibraryEnhanceCoinSpend.Get(baseUnit.Level).BaseCoin;
		
		return (int)(def);
	}
	
	/**
	 * 継承で増える経験値を計算する
	 **/
	public static float SuccessionExp( UsrUnitData unit ){
		
		if (unit == null) return 0f;
		
		// Three percent of the unit's Exp with the fraction kept, so 250 gives 7.5.
		float exp = unit.Exp * 0.03f;
		return exp;
	}
	
	/// <summary>
	/// 比較色を返す
	/// </summary>
	/// <returns>The text color.</returns>
	/// <param name="baseValue">Base value.</param>
	/// <param name="nextValue">Next value.</param>
	public static Color CompareTextColor(int baseValue, int nextValue){
		Color color = new Color(0,0,0);
		
		// Black when equal, red when the next value rises, blue when it drops.
		if(baseValue == nextValue){
			color = new Color(0.0f,0.0f,0.0f);
		}else if(baseValue < nextValue){
			color = new Color(1.0f,0.0f,0.0f);
		}else if(baseValue > nextValue){
			color = new Color(0.0f,0.0f,1.0f);
		}
		
		return color;
	}
	
	public static float SurplusExpRate(UsrUnitData unit)
	{
		float rate = 0;
		
		if( unit != null ) {
			
			int Exp = unit.Exp;
			int max = unit.NextExp;
			
			// A NextExp of 0 makes the rate 1 for any Exp, so the gauge shows full instead of
			// dividing by zero; otherwise e.g. Exp 30 of 120 gives 0.25.
			if( max == 0 ){
				if( unit.Exp == 0 ){
					max = 1;
					Exp = 1;
				} else {
					max = unit.Exp;
				}
			}
			
			rate = ((float)Exp) / ((float)max);
		}
		
		return rate;
	}
	
	/// <summary>
	/// 今の経験値から次のレベルまでの経験値を返す
	/// </summary>
	/// <returns>The exp.</returns>
	/// <param name="unit">Unit.</param>
	public static int SurplusExp( UsrUnitData unit )
	{
		int exp = 0;
		exp = unit.NextExp - unit.Exp;
		return exp;
	}
	
	/// <summary>
	/// 現在のレベルアップに必要な経験値を返す
	/// </summary>
	/// <returns>The max.</returns>
	/// <param name="unit">Unit.</param>
	public static int SurplusMaxExp( UsrUnitData unit )
	{
		int exp = 0;
		// A null unit yields 0 here instead of throwing.
		if( unit !=null)
		exp = unit.NextExp;
		return exp;
	}
	
	//------------------------------------------------------------------------------
	// 任意の話
	public static float ChageRate(int now, int max){
		float rateValue = 0;
		// A zero numerator returns 0 without dividing.
		if (now !=0) {
				rateValue = ((float)now)/((float)max);
		}
		return rateValue;
	}

}
