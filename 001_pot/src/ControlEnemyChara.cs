using UnityEngine;
using System.Collections.Generic;
using Calrivio;
using pot;

/// <summary>
/// The enemies on the battle map. An enemy comes out on its sortie cell, or at a point on its way
/// (create_position) when it is called; it walks the route that it was given, or the one from its
/// cell to the crystal.
/// </summary>
public class ControlEnemyChara {
	private MainBattleChara			main;
	private List<BaseCharaPrefab>	enemys	= new List<BaseCharaPrefab>();

	public ControlEnemyChara( MainBattleChara main ) {
		this.main	= main;
	}

	public List<BaseCharaPrefab> baseCharaPrefab {
		get { return enemys; }
	}

	public BaseCharaPrefab Add( ResMap map_data, Point2 pos, CharaParameter cp ) {
		return Add( map_data, pos, cp, main.Map.WorldPos( pos ) );
	}

	public BaseCharaPrefab Add( ResMap map_data, Point2 pos, CharaParameter cp, Vector2 create_position ) {
		if( cp.route == null ) {
			cp.route	= ResRoute.Create( main.Map, pos, Vector2.zero, cp.moveType == PlaceType.sky );
		}
		GameObject obj	= Object.Instantiate( main.EnemyPrefab ) as GameObject;
		obj.SetActive( true );
		obj.transform.parent	= main.transform;
		BaseCharaPrefab bcp	= obj.GetComponent<BaseCharaPrefab>();
		bcp.Init( main, cp, true );
		bcp.RouteStart( create_position );
		enemys.Add( bcp );
		return bcp;
	}

	/// <summary>
	/// A boss is still coming out.
	/// </summary>
	public bool isBossCreateCheck {
		get { return enemys.Exists( e => e.CharaPara.boss && e.Cond == BaseCharaPrefab.ECond.appear ); }
	}

	/// <summary>
	/// The bosses still fighting.
	/// </summary>
	public int SurvivorBossChk() {
		return enemys.FindAll( e => e.CharaPara.boss && e.isAlive ).Count;
	}
}
