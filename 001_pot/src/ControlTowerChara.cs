using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's dolls on the battle map (baseCharaPrefab). A doll put on a cell starts with full
/// hp, with the fusion effect when it took in the doll that stood there.
/// </summary>
public class ControlTowerChara {
	public delegate void DollUsed( BaseCharaPrefab bcp );

	//	配置したときの演出
	private const int	PUT_EFFECT_ID	= 2;

	private MainBattleChara			main;
	private List<BaseCharaPrefab>	towers	= new List<BaseCharaPrefab>();

	public ControlTowerChara( MainBattleChara main ) {
		this.main	= main;
	}

	public List<BaseCharaPrefab> baseCharaPrefab {
		get { return towers; }
	}

	public TowerCharaPrefab Add( MapRect map_rect, CharaParameter cp, DollUsed on_used, bool put_effect, BattleStatusEffect fusion ) {
		GameObject obj	= Object.Instantiate( main.TowerPrefab ) as GameObject;
		obj.SetActive( true );
		obj.transform.parent	= main.transform;
		TowerCharaPrefab tcp	= obj.GetComponent<TowerCharaPrefab>();
		if( cp.towerExclusivePara == null ) {
			cp.towerExclusivePara	= new TowerExclusiveParameter();
		}
		cp.Hp			= cp.maxHp;
		tcp.Init( main, cp );
		tcp.OccupyMap	= map_rect;
		map_rect.CharaPut	= false;
		tcp.setPosition( map_rect.WorldPos );
		if( fusion != null ) {
			tcp.StatusEffectAdd( fusion );
		}
		if( put_effect ) {
			main.BattleEffectCreate( PUT_EFFECT_ID, map_rect.WorldPos );
		}
		towers.Add( tcp );
		if( on_used != null ) {
			on_used( tcp );
		}
		return tcp;
	}

	public void setCharasCond( BaseCharaPrefab.ECond cond ) {
		foreach( BaseCharaPrefab bcp in towers ) {
			if( bcp.isAlive ) {
				bcp.Cond	= cond;
			}
		}
	}
}
