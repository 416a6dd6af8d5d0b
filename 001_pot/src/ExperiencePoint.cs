using System.Collections.Generic;
using pot;

/// <summary>
/// The experience that the dolls of the party win in a battle, by party slot (ArrayCharaExp[i] is
/// for slot i of the current deck): a doll wins PlayerConst.EXP_PER_ENEMY_LEVEL for each level of
/// every enemy that it defeats. Units outside the deck's slots (the helper) win none.
/// </summary>
public class ExperiencePoint {
	private int[]	chara_exp	= new int[0];

	public int[] ArrayCharaExp {
		get { return chara_exp; }
	}

	public void Init( List<CharaParameter> charas ) {
		int slots	= UsrData.currentDeck != null ? UsrData.currentDeck.Units.Length : charas.Count;
		chara_exp	= new int[System.Math.Min( slots, charas.Count )];
	}

	public void AddExp( int unit_number, int enemy_level ) {
		if( unit_number >= 0 && unit_number < chara_exp.Length ) {
			chara_exp[unit_number]	+= enemy_level * PlayerConst.EXP_PER_ENEMY_LEVEL;
		}
	}
}
