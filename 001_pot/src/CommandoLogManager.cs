using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// The log of the player's commands in a battle: which doll was put where, moved, withdrawn, and
/// which item was used where, each with the battle time; every entry also goes to the battle log.
/// </summary>
public class CommandoLogManager {
	private List<string>	logs	= new List<string>();

	public List<string> Logs {
		get { return logs; }
	}

	private void append( string format, params object[] args ) {
		string entry	= string.Format( "{0:0.00} ", Time.time ) + string.Format( format, args );
		logs.Add( entry );
		Logger.battle.log( entry );
	}

	public void UnitPutLogAppend( int player_number, MapRect map_rect, CharaParameter cp ) {
		append( "put player:{0} unit:{1} at ({2},{3})", player_number, cp.mstUnit.Id, map_rect.point.x, map_rect.point.y );
	}

	public void UnitReassignmentLogApped( int player_number, MapRect from, CharaParameter cp ) {
		append( "move player:{0} unit:{1} from ({2},{3})", player_number, cp.mstUnit.Id, from.point.x, from.point.y );
	}

	public void UnitRemvoeLogAppend( int player_number, CharaParameter cp ) {
		append( "remove player:{0} unit:{1}", player_number, cp.mstUnit.Id );
	}

	public void ItemUseLogAppend( int player_number, MapRect map_rect, long player_id, ItemKind kind ) {
		append( "item player:{0}({1}) {2} at ({3},{4})", player_number, player_id, kind, map_rect.point.x, map_rect.point.y );
	}
}
