using UnityEngine;
using System.Collections.Generic;
using Calrivio;
using pot;

/// <summary>
/// The enemies of a battle and when they come, from the map's encounters (MstMapData.Encount):
/// each row brings num enemies of its unit, at the level that the server drew for the game's
/// encounter of the same place in order (UsrData.GameSettings.Encounts) or else one from min to
/// max. Every enemy has a serial id (its encounter id, which the drops are looked up by) in the
/// rows' order. The initial enemies stand on the map from the start; the others come wave by wave,
/// the first of a wave waveIntervalTime after the one before it and the rest ENEMY_INTERVAL apart,
/// out of the map's sortie cells in turn. An enemy that has left the map (defeated, or reached the
/// crystal) does not come again when the battle continues after a game over.
/// </summary>
public class WaveManager {
	public const float	FIRST_WAVE_TIME	= 5f;
	public const float	WAVE_INTERVAL	= 15f;
	public const float	ENEMY_INTERVAL	= 2f;
	public const float	SUMMON_INTERVAL	= 4f;

	public class EnemyCreateParameter {
		public CharaParameter	chara_parameter;
		public bool				Boss;
		//	ゲートから出る
		public bool				Gate;
		public bool				initial;
		public WaveStructure	wave;
		public Point2			sortiePos;
	}

	public delegate void NextShowEnemyEvent( CharaParameter cp );
	public NextShowEnemyEvent	onSetNextShowEnemy;

	private static int			summon_serial	= 0;

	private MstMapData						map_info;
	private MapDataStructure				map			= new MapDataStructure();
	private List<EnemyCreateParameter>		enemys		= new List<EnemyCreateParameter>();
	private List<WaveStructure>				waves		= new List<WaveStructure>();
	private List<WaveStructure>				init_enemy_data	= new List<WaveStructure>();
	private bool[]							deleted		= new bool[0];
	private int		create_serial	= -1;
	private float	create_timer;
	private float	create_timer_total;

	public WaveManager( MstMapData map_info ) {
		this.map_info	= map_info;
	}

	public void Init( ResMap map_data, Point2[] start_pos ) {
		map.init( map_data );
		if( start_pos.Length == 0 ) {
			start_pos	= new Point2[] { map.crystal };
		}
		enemys.Clear();
		waves.Clear();
		init_enemy_data.Clear();
		List<UsrEncountUnitData> drawn	= UsrData.GameSettings != null ? UsrData.GameSettings.Encounts.Data : new List<UsrEncountUnitData>();
		SortedDictionary<int, WaveStructure> by_wave	= new SortedDictionary<int, WaveStructure>();
		foreach( MstMapEncountData row in map_info.Encount ) {
			for( int n = 0; n < row.Num; n++ ) {
				int serial	= enemys.Count;
				EnemyCreateParameter ecp	= new EnemyCreateParameter();
				ecp.chara_parameter	= createEnemy( row.MstID, level( row, serial < drawn.Count ? drawn[serial] : null ), serial );
				ecp.chara_parameter.boss	= row.Group == EncountGroupTypes.boss;
				ecp.Boss			= ecp.chara_parameter.boss;
				ecp.Gate			= ecp.chara_parameter.dollAttackType == DollAttackType.gate;
				ecp.initial			= row.Group == EncountGroupTypes.initial;
				ecp.sortiePos		= start_pos[serial % start_pos.Length];
				enemys.Add( ecp );
				if( ecp.initial ) {
					WaveStructure init	= new WaveStructure();
					init.charaParam		= ecp.chara_parameter;
					init.sortiePos		= ecp.sortiePos;
					init.enemyNum		= 1;
					init.units.Add( ecp.chara_parameter );
					init_enemy_data.Add( init );
					continue;
				}
				WaveStructure wave;
				if( !by_wave.TryGetValue( row.Wave, out wave ) ) {
					wave		= new WaveStructure();
					wave.wave	= row.Wave;
					by_wave.Add( row.Wave, wave );
				}
				wave.units.Add( ecp.chara_parameter );
				wave.enemyNum	= wave.units.Count;
				ecp.wave		= wave;
			}
		}
		foreach( WaveStructure wave in by_wave.Values ) {
			wave.waveIntervalTime	= ( waves.Count == 0 ? FIRST_WAVE_TIME : WAVE_INTERVAL ) * MainUpdate.debug_wave;
			waves.Add( wave );
		}
		deleted			= new bool[enemys.Count];
		create_serial	= -1;
	}

	private static int level( MstMapEncountData row, UsrEncountUnitData drawn ) {
		if( drawn != null && drawn.UnitData.MstID == row.MstID ) {
			return drawn.UnitData.Level;
		}
		return Env.Random.Next( row.Min, Mathf.Max( row.Min, row.Max ) + 1 );
	}

	private static CharaParameter createEnemy( int mst_id, int level, int enemy_id ) {
		CharaParameter cp	= new CharaParameter( MstData.GetUnit( mst_id ), level );
		cp.moveType			= MstData.LibraryDollTypeData.Get( cp.dollAttackType ).MoveType;
		cp.enemyId			= enemy_id;
		return cp;
	}

	/// <summary>
	/// The wave of a summoner: the enemies of its tag, one every SUMMON_INTERVAL; serial_id gets
	/// the wave's own id.
	/// </summary>
	public static WaveStructure createWaveData( ResMap res_map, List<UsrEncountUnitData> encounts, ref int serial_id ) {
		WaveStructure wave		= new WaveStructure();
		wave.waveIntervalTime	= SUMMON_INTERVAL * MainUpdate.debug_wave;
		wave.SortieMarkShow		= false;
		foreach( UsrEncountUnitData encount in encounts ) {
			CharaParameter cp	= new CharaParameter( encount.UnitData );
			cp.moveType			= MstData.LibraryDollTypeData.Get( cp.dollAttackType ).MoveType;
			wave.units.Add( cp );
		}
		wave.enemyNum	= wave.units.Count;
		serial_id		= --summon_serial;
		return wave;
	}

	public List<WaveStructure> InitEnemyData {
		get { return init_enemy_data; }
	}

	public List<CharaParameter> EnemyCharaParameters {
		get { return enemys.ConvertAll( e => e.chara_parameter ); }
	}

	public int AllWaveEnemys {
		get { return enemys.Count; }
	}

	public int getWaveMax() {
		return waves.Count;
	}

	private bool valid( int id ) {
		return id >= 0 && id < enemys.Count;
	}

	/// <summary>
	/// The enemy that comes after prev (-1 for the first): the next one of the waves that has not
	/// left the map; -1 when none is left.
	/// </summary>
	public int getNextSortieEnemySerialId( int prev ) {
		for( int id = Mathf.Max( prev + 1, 0 ); id < enemys.Count; id++ ) {
			if( !enemys[id].initial && !deleted[id] && enemys[id].chara_parameter.Hp > 0 ) {
				return id;
			}
		}
		return -1;
	}

	public EnemyCreateParameter getEnemyCreateParamter( int id ) {
		return valid( id ) ? enemys[id] : null;
	}

	public WaveStructure getWaveStructure( int id ) {
		return valid( id ) ? enemys[id].wave : null;
	}

	/// <summary>
	/// The next enemy to come is id: the wait for it starts, the wave's wait for the first enemy of
	/// a wave (that is still to come) and ENEMY_INTERVAL for the others.
	/// </summary>
	public void SerialIdSet( int id ) {
		create_serial	= id;
		if( !valid( id ) ) {
			return;
		}
		bool first	= true;
		for( int prev = id - 1; prev >= 0; prev-- ) {
			if( enemys[prev].wave == enemys[id].wave && !deleted[prev] && enemys[prev].chara_parameter.Hp > 0 ) {
				first	= false;
				break;
			}
		}
		//	コンティニュー後は途中の敵から
		if( enemys[id].wave != null && getNextSortieEnemySerialId( -1 ) == id ) {
			first	= true;
		}
		create_timer		= first ? enemys[id].wave.waveIntervalTime : ENEMY_INTERVAL * MainUpdate.debug_wave;
		create_timer_total	= create_timer;
	}

	public int CreateSerial {
		get { return create_serial; }
	}

	/// <summary>
	/// The wait for the next enemy runs; true once it is over.
	/// </summary>
	public bool MultiBattleMain() {
		if( !valid( create_serial ) ) {
			return false;
		}
		create_timer	-= Time.deltaTime;
		return create_timer <= 0f;
	}

	public float multi_CreateWaveTimer {
		get { return create_timer; }
	}

	public WaveStructure multi_NowWave {
		get { return getWaveStructure( create_serial ); }
	}

	public Point2 multi_NowSortiePoint {
		get { return valid( create_serial ) ? enemys[create_serial].sortiePos : map.crystal; }
	}

	/// <summary>
	/// Seconds that have passed of the wait for the next enemy.
	/// </summary>
	public float getElapsedTime() {
		return create_timer_total - create_timer;
	}

	public bool LastEnemyCheck( int id ) {
		return getNextSortieEnemySerialId( id ) < 0;
	}

	public bool WaveLastCheck( int id ) {
		int next	= getNextSortieEnemySerialId( id );
		return next < 0 || enemys[next].wave != getWaveStructure( id );
	}

	/// <summary>
	/// The number of the wave of enemy id, from 1; 0 for none.
	/// </summary>
	public int SerialWavePresent( int id ) {
		WaveStructure wave	= getWaveStructure( id );
		return wave != null ? waves.IndexOf( wave ) + 1 : 0;
	}

	public void InitNextShowEnemy() {
		SetNextShowEnemy( getNextSortieEnemySerialId( -1 ) );
	}

	public void SetNextShowEnemy( int id ) {
		if( onSetNextShowEnemy != null ) {
			onSetNextShowEnemy( valid( id ) ? enemys[id].chara_parameter : null );
		}
	}

	/// <summary>
	/// The enemy of that encounter id has left the map.
	/// </summary>
	public void EnemyDeleteChk( int enemy_id ) {
		if( valid( enemy_id ) ) {
			deleted[enemy_id]	= true;
		}
	}

	/// <summary>
	/// Some enemy of the map's has not left the map yet.
	/// </summary>
	public bool isWaveSurplus() {
		foreach( bool gone in deleted ) {
			if( !gone ) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The battle continues after a game over: the enemies that were on the map come again from
	/// the start of the waves.
	/// </summary>
	public void GameOverReset() {
		create_serial	= -1;
	}

	/// <summary>
	/// The route of an enemy that comes out of a gate at add_pos (a point of the map), facing
	/// add_rot.
	/// </summary>
	public bool CreateResRoute( Vector2 add_pos, Vector2 add_rot, out ResRoute route ) {
		route	= ResRoute.Create( map, map.ToPoint( add_pos ), add_rot, false );
		return route != null;
	}

	/// <summary>
	/// The route of an enemy called at add_pos, whichever way it faces; sky flies over anything.
	/// </summary>
	public bool CreateResRouteAll( Vector2 add_pos, out ResRoute route, bool sky ) {
		route	= ResRoute.Create( map, map.ToPoint( add_pos ), Vector2.zero, sky );
		return route != null;
	}
}
