using UnityEngine;
using System.Collections.Generic;
using Calrivio;
using Calrivio.peripheral;
using calrivio.math;
using pot;

/// <summary>
/// The units of the battle and how they fight: the player's dolls (controlTowerChara), the enemies
/// (controlEnemyChara), the shots between them (controlProjectile), breaths, the summoners'
/// gates and the items set on the floor. Each turn it lets every unit act, finds what a unit
/// attacks, works its attack means and its skill, and removes what has gone, telling the battle
/// (the on… events) what happened: a doll pressed or tapped, an enemy defeated (its drop, the
/// count of defeats, the experience of the doll that did it), an enemy at the crystal, a doll or
/// enemy gone, a skill's cut-in. The units stand under this object, which sits at the map's
/// origin, so that their local positions are points of the map.
/// </summary>
public class MainBattleChara : MonoBehaviour {
	public delegate void CharaDeleteEvent( BaseCharaPrefab bcp );
	public delegate void TowerSelectEvent( TowerCharaPrefab tcp );
	public delegate GameObject SkillCutinEvent( BaseCharaPrefab bcp, GameObject obj );
	public delegate List<BaseCharaPrefab> RangeAttackSearch( MstDollTypeData attack_data, Circle2D search_range, bool tower );

	private const float	EFFECT_TIME	= 1f;

	public CharaDeleteEvent				onTowerCharaDelete;
	public CharaDeleteEvent				onEnemyCharaDelete;
	public CharaDeleteEvent				onDropEvent;
	public TowerSelectEvent				onTowerSelect;
	public TowerSelectEvent				onTowerTaped;
	public SkillCutinEvent				onSkill_CharaCutin;
	public MainUpdate.AchievementCheck	onAchievementCheck;
	public MainUpdate.EnemyKillAddEvent	onEnemyKillAdd;
	public MainUpdate.OrbCreate			onOrbCreate;
	public MainUpdate.onGetValueEvent	onGetCost;
	public MainUpdate.onGetValueEvent	onGetOrb;
	public MainUpdate.SkillCostGet		onSkillCostGet;
	public MainUpdate.CreateEenemy		onCreateEnemy;
	public MainUpdate.PsychicsAttack	onPsychicsAttack;
	public MainUpdate.ProjectileCancelEvent	onTeleportMove;
	public MainUpdate.HariteAttack		onHariteAttack;

	[SerializeField] private GameObject	towerPrefab;
	[SerializeField] private GameObject	enemyPrefab;
	[SerializeField] private GameObject	projectilePrefab;
	[SerializeField] private GameObject	breathPrefab;
	[SerializeField] private GameObject	breathEffectPrefab;
	[SerializeField] private GameObject	summonPrefab;
	[SerializeField] private GameObject	circlePrefab;
	[SerializeField] private GameObject	installationPrefab;

	private class Installation {
		public MapRect			map_rect;
		public MstSkillData		skill;
		public GameObject		obj;
	}

	private MapDataStructure	map;
	private ResMap				res_map;
	private ControlSoulCrystal	soul_crystal;
	private ControlTowerChara	control_tower_chara;
	private ControlEnemyChara	control_enemy_chara;
	private ControlProjectile	control_projectile;
	private List<BreathPrefab>			breaths			= new List<BreathPrefab>();
	private List<BattleSummonObject>	summon_objects	= new List<BattleSummonObject>();
	private List<Installation>			installations	= new List<Installation>();
	private bool				can_skill_used	= true;
	private TowerCharaPrefab	pressed_tower;
	private int					enemy_total_under_damage;

	public ControlTowerChara controlTowerChara		{ get { return control_tower_chara; } }
	public ControlEnemyChara controlEnemyChara		{ get { return control_enemy_chara; } }
	public ControlProjectile controlProjectile		{ get { return control_projectile; } }
	public MapDataStructure Map						{ get { return map; } }
	public GameObject TowerPrefab					{ get { return towerPrefab; } }
	public GameObject EnemyPrefab					{ get { return enemyPrefab; } }
	public GameObject ProjectilePrefab				{ get { return projectilePrefab; } }

	/// <summary>
	/// The tutorials switch it off as they start. It takes no doll's skill away: the fifth
	/// tutorial has the first doll that it puts use its skill.
	/// </summary>
	public void SetCreateCanSkillUsed( bool flag ) {
		can_skill_used	= flag;
	}

	/// <summary>
	/// What the enemies took from the player's side: the dolls' hp and the crystal's.
	/// </summary>
	public int EnemyTotalUnderDamage {
		get { return enemy_total_under_damage; }
		set { enemy_total_under_damage = value; }
	}

	public void Init( MapDataStructure map_data, WaveManager wave_manager, ControlSoulCrystal soul_crystal, ResMap res_map, ControlSound control_sound, CommandoLogManager commando_log_manager ) {
		transform.position			= Vector3.zero;
		this.map					= map_data;
		this.soul_crystal			= soul_crystal;
		this.res_map				= res_map;
		if( control_tower_chara != null ) {
			GameRefresh();
		}
		control_tower_chara			= new ControlTowerChara( this );
		control_enemy_chara			= new ControlEnemyChara( this );
		control_projectile			= new ControlProjectile( this );
		enemy_total_under_damage	= 0;
	}

	//	演出

	public void BattleEffectCreate( int effect_id, Vector3 pos ) {
		GameObject effect	= EffectManager.createEffect( effect_id, 1, pos, Quaternion.identity, transform );
		if( effect != null ) {
			Destroy( effect, EFFECT_TIME );
		}
	}

	public CircleObject RangeCircleCreate( BaseCharaPrefab bcp ) {
		CircleObject circle	= CircleObject.CircleCreate( circlePrefab, bcp.Range, true, bcp.transform, res_map );
		circle.gameObject.SetActive( true );
		return circle;
	}

	//	更新

	private List<BaseCharaPrefab> towers {
		get { return control_tower_chara.baseCharaPrefab; }
	}

	private List<BaseCharaPrefab> enemys {
		get { return control_enemy_chara.baseCharaPrefab; }
	}

	public void doUpdate() {
		foreach( BaseCharaPrefab bcp in towers.ToArray() ) {
			bcp.doUpdate();
		}
		foreach( BaseCharaPrefab bcp in enemys.ToArray() ) {
			bcp.doUpdate();
		}
		control_projectile.doUpdate();
		foreach( BreathPrefab breath in breaths.ToArray() ) {
			breath.doUpdate();
			if( breath.isEnd ) {
				breaths.Remove( breath );
				Destroy( breath.gameObject );
			}
		}
		foreach( BattleSummonObject summon in summon_objects.ToArray() ) {
			summon.doUpdateCondition();
			if( summon.isErase ) {
				summon_objects.Remove( summon );
				Destroy( summon.gameObject );
			}
		}
		installationUpdate();
		cleanup();
	}

	/// <summary>
	/// Only the dolls move (their win at the clear).
	/// </summary>
	public void doUpdateToewr() {
		foreach( BaseCharaPrefab bcp in towers.ToArray() ) {
			bcp.doUpdate();
		}
	}

	/// <summary>
	/// A press on a doll selects it (onTowerSelect, null for none); a tap on it taps it. The finger
	/// reaches the dolls in every phase of the battle (a tutorial's pause, a cut-in), not only while
	/// the units act.
	/// </summary>
	private void Update() {
		if( map == null ) {
			return;
		}
		Touch touch			= Touch.Instance;
		MapCamera camera	= MainUpdate.Instance.mapCameraScript;
		if( touch == null || camera == null ) {
			return;
		}
		Vector3 world	= camera.ScreenToWorld( touch.getPosition( 0 ) );
		if( touch.isPressed( 0 ) ) {
			pressed_tower	= towerAt( world );
			if( onTowerSelect != null ) {
				onTowerSelect( pressed_tower );
			}
		}
		if( touch.isTaped( 0 ) && pressed_tower != null && towerAt( world ) == pressed_tower && onTowerTaped != null ) {
			onTowerTaped( pressed_tower );
		}
		if( touch.isReleased( 0 ) ) {
			pressed_tower	= null;
		}
	}

	private TowerCharaPrefab towerAt( Vector3 world ) {
		Point2 point	= map.ToPoint( world );
		foreach( BaseCharaPrefab bcp in towers ) {
			if( bcp.isAlive && bcp.OccupyMap != null && bcp.OccupyMap.point == point ) {
				return bcp as TowerCharaPrefab;
			}
		}
		return null;
	}

	/// <summary>
	/// What has gone leaves the map.
	/// </summary>
	private void cleanup() {
		foreach( BaseCharaPrefab bcp in towers.ToArray() ) {
			if( bcp.Cond == BaseCharaPrefab.ECond.erase ) {
				towers.Remove( bcp );
				control_projectile.ProjectileCancel( bcp );
				if( onTowerCharaDelete != null ) {
					onTowerCharaDelete( bcp );
				}
				Destroy( bcp.gameObject );
			}
		}
		foreach( BaseCharaPrefab bcp in enemys.ToArray() ) {
			if( bcp.Cond == BaseCharaPrefab.ECond.erase ) {
				enemys.Remove( bcp );
				control_projectile.ProjectileCancel( bcp );
				if( onEnemyCharaDelete != null ) {
					onEnemyCharaDelete( bcp );
				}
				Destroy( bcp.gameObject );
			}
		}
	}

	//	戦闘

	/// <summary>
	/// The units of a side (towers: the player's dolls) whose centre is inside the circle.
	/// </summary>
	public List<BaseCharaPrefab> RangeSearch( MstDollTypeData attack_data, Circle2D search_range, bool tower ) {
		List<BaseCharaPrefab> found	= new List<BaseCharaPrefab>();
		foreach( BaseCharaPrefab bcp in tower ? towers : enemys ) {
			if( bcp.isAlive && !bcp.isPickup && search_range.inbound( bcp.transform.position ) ) {
				found.Add( bcp );
			}
		}
		return found;
	}

	/// <summary>
	/// What the unit attacks now: a doll, the enemy in its range that is furthest on its way (or,
	/// if the doll heals, the doll in its range that has lost the most hp); an enemy, the nearest
	/// doll in its range.
	/// </summary>
	public BaseCharaPrefab FindTarget( BaseCharaPrefab bcp ) {
		AttackMeans means	= bcp.AttackData.AttackMeans;
		if( means == AttackMeans.Support ) {
			return null;
		}
		bool heal		= means == AttackMeans.HpRecovery;
		List<BaseCharaPrefab> found	= RangeSearch( bcp.AttackData, bcp.scoutingBound, bcp.isEnemy || heal );
		BaseCharaPrefab best	= null;
		float best_value		= float.MinValue;
		foreach( BaseCharaPrefab other in found ) {
			float value;
			if( heal ) {
				value	= other.CharaPara.maxHp - other.CharaPara.Hp;
				if( value <= 0f ) {
					continue;
				}
			} else if( bcp.isEnemy ) {
				value	= -( other.transform.position - bcp.transform.position ).sqrMagnitude;
			} else {
				value	= other.RouteProgress;
			}
			if( value > best_value ) {
				best		= other;
				best_value	= value;
			}
		}
		return best;
	}

	private static bool isMagic( AttackMeans means ) {
		switch( means ) {
		case AttackMeans.FarMagicAttack:
		case AttackMeans.FarMagicAttackSlow:
		case AttackMeans.PoisonBreathAttack:
		case AttackMeans.PsiAttack:
			return true;
		}
		return false;
	}

	/// <summary>
	/// The damage of an attack: the attacker's attack less half the target's defence (its magic
	/// defence against magic), one at least.
	/// </summary>
	public static int DamageValue( BaseCharaPrefab attacker, BaseCharaPrefab target ) {
		return DamageValue( attacker.Attack, target, isMagic( attacker.AttackData.AttackMeans ) );
	}

	public static int DamageValue( int attack, BaseCharaPrefab target, bool magic ) {
		int defence	= magic ? target.MagicDefence : target.Defence;
		return Mathf.Max( 1, attack - defence / 2 );
	}

	/// <summary>
	/// The attacker attacks the target by its attack means.
	/// </summary>
	public void AttackRun( BaseCharaPrefab attacker, BaseCharaPrefab target ) {
		switch( attacker.AttackData.AttackMeans ) {
		case AttackMeans.FarPhysicsAttack:
			control_projectile.Add( attacker, target, false );
			break;
		case AttackMeans.FarMagicAttack:
		case AttackMeans.FarMagicAttackSlow:
			control_projectile.Add( attacker, target, true );
			break;
		case AttackMeans.HpRecovery:
			target.Recover( attacker.CharaPara.recovery > 0 ? attacker.CharaPara.recovery : attacker.Attack );
			break;
		case AttackMeans.PoisonBreathAttack:
			GameObject effect	= Instantiate( breathEffectPrefab, attacker.transform.position, Quaternion.identity ) as GameObject;
			effect.SetActive( true );
			BreathPrefab breath	= BreathPrefab.show( breathPrefab, effect, attacker, target, RangeSearch );
			breath.gameObject.SetActive( true );
			breath.transform.parent	= transform;
			breaths.Add( breath );
			break;
		case AttackMeans.PsiAttack:
			HitAttack( attacker, target, true );
			if( target.isAlive && target.canPosChange && onPsychicsAttack != null ) {
				onPsychicsAttack( target );
			}
			break;
		case AttackMeans.HariteAttack:
			if( !target.isEnemy && target.canPosChange && onHariteAttack != null ) {
				onHariteAttack( target );
			} else {
				HitAttack( attacker, target, false );
			}
			break;
		default:
			HitAttack( attacker, target, false );
			break;
		}
	}

	/// <summary>
	/// A hit of attacker on target; a doll type with an attack range also hits the others of the
	/// target's side that are that close to it.
	/// </summary>
	public void HitAttack( BaseCharaPrefab attacker, BaseCharaPrefab target, bool magic ) {
		if( target == null || !target.isAlive ) {
			return;
		}
		float splash	= attacker.AttackData.AttackRange;
		List<BaseCharaPrefab> hits	= splash > 0f
			? RangeSearch( attacker.AttackData, new Circle2D( target.transform.position, splash ), !target.isEnemy )
			: new List<BaseCharaPrefab> { target };
		foreach( BaseCharaPrefab hit in hits ) {
			hit.Damage( DamageValue( attacker.Attack, hit, magic ), attacker );
		}
	}

	/// <summary>
	/// The unit's skill cut-in starts; the skill works when it is over (SkillAttackStart).
	/// </summary>
	public void SkillCutin( BaseCharaPrefab bcp, GameObject cutin_object ) {
		if( onSkill_CharaCutin != null ) {
			onSkill_CharaCutin( bcp, cutin_object );
		} else {
			bcp.SkillAttackStart();
		}
	}

	/// <summary>
	/// A skill works on those that it reaches around its user: Attack hits the enemies by its power
	/// times the user's attack, Damage by its power; Defense fills the dolls' shields with its power
	/// times their defence; Recovery heals the dolls; Support and Disability put their effect on
	/// the dolls and the enemies; CostGet gives its power in cost.
	/// </summary>
	public void SkillRun( BaseCharaPrefab bcp, MstSkillData skill ) {
		Circle2D range	= new Circle2D( bcp.transform.position, skill.Range + 0.5f );
		switch( skill.Type ) {
		case SkillType.Attack:
		case SkillType.Damage:
			foreach( BaseCharaPrefab enemy in RangeSearch( bcp.AttackData, range, bcp.isEnemy ) ) {
				int attack	= skill.Type == SkillType.Attack ? ( int )( bcp.Attack * skill.Power ) : ( int )skill.Power;
				enemy.Damage( DamageValue( attack, enemy, isMagic( bcp.AttackData.AttackMeans ) ), bcp );
			}
			break;
		case SkillType.Defense:
			foreach( BaseCharaPrefab doll in RangeSearch( bcp.AttackData, range, !bcp.isEnemy ) ) {
				TowerExclusiveParameter para	= doll.CharaPara.towerExclusivePara;
				if( para != null ) {
					para.shieldMax	= ( int )( doll.Defence * skill.Power );
					para.shield		= para.shieldMax;
				}
			}
			break;
		case SkillType.Recovery:
			foreach( BaseCharaPrefab doll in RangeSearch( bcp.AttackData, range, !bcp.isEnemy ) ) {
				doll.Recover( skill.Recovery );
			}
			break;
		case SkillType.Support:
			foreach( BaseCharaPrefab doll in RangeSearch( bcp.AttackData, range, !bcp.isEnemy ) ) {
				doll.StatusEffectAdd( BattleStatusEffect.GetSkillData( skill, bcp ) );
			}
			break;
		case SkillType.Disability:
			foreach( BaseCharaPrefab enemy in RangeSearch( bcp.AttackData, range, bcp.isEnemy ) ) {
				enemy.StatusEffectAdd( BattleStatusEffect.GetSkillData( skill, bcp ) );
			}
			break;
		case SkillType.CostGet:
			if( onSkillCostGet != null ) {
				onSkillCostGet( ( int )skill.Power );
			}
			break;
		}
	}

	/// <summary>
	/// A unit has fallen. A defeated enemy counts, may drop (onDropEvent), and gives the doll that
	/// defeated it experience; a boss defeated by a doll gives an orb of the doll's attribute.
	/// </summary>
	public void CharaDefeated( BaseCharaPrefab bcp, BaseCharaPrefab attacker ) {
		control_projectile.ProjectileCancel( bcp );
		if( !bcp.isEnemy ) {
			return;
		}
		if( onEnemyKillAdd != null ) {
			onEnemyKillAdd();
		}
		if( onDropEvent != null ) {
			onDropEvent( bcp );
		}
		if( attacker != null && !attacker.isEnemy ) {
			MainUpdate.Instance.Experience.AddExp( attacker.CharaPara.unit_number, bcp.CharaPara.level );
			if( bcp.CharaPara.boss && onOrbCreate != null ) {
				onOrbCreate( bcp, attacker.CharaPara.attribute, true );
			}
		}
	}

	/// <summary>
	/// A unit has come out: a summoner opens its gate, which calls the enemies of its tag.
	/// </summary>
	public void CharaAppeared( BaseCharaPrefab bcp ) {
		if( !bcp.isEnemy || bcp.AttackData.AttackMeans != AttackMeans.GateSummon ) {
			return;
		}
		BattleSummonObject summon	= BattleSummonObject.show( summonPrefab, bcp.transform.localPosition );
		summon.gameObject.SetActive( true );
		summon.transform.parent	= transform;
		summon.Init( res_map, bcp.DollType.ToString(), onCreateEnemy, bcp, bcp.DollType != DollAttackType.gate, bcp.SpriteObject );
		summon_objects.Add( summon );
	}

	/// <summary>
	/// An enemy has reached the soul crystal: it takes the crystal's hp and is spent.
	/// </summary>
	public void CrystalReached( BaseCharaPrefab bcp ) {
		enemy_total_under_damage	+= soul_crystal.Damage( bcp.Attack );
		if( onAchievementCheck != null ) {
			onAchievementCheck( MainUpdate.AchievementFlag.notDeath );
		}
		bcp.isDropGet		= false;
		bcp.CharaPara.Hp	= 0;
		bcp.Cond			= BaseCharaPrefab.ECond.erase;
	}

	//	床のアイテム

	public void InstallationItemAdd( long player_id, MapRect map_rect, MstItemData item_data ) {
		Installation item	= new Installation();
		item.map_rect		= map_rect;
		item.skill			= MstData.LibrarySkill[item_data.SkillId];
		item.obj			= Instantiate( installationPrefab, map_rect.WorldPos, Quaternion.identity ) as GameObject;
		item.obj.SetActive( true );
		item.obj.name		= item_data.Kind.ToString();
		item.obj.transform.parent	= transform;
		installations.Add( item );
	}

	/// <summary>
	/// An item on the floor works once an enemy comes within its skill's range: it hits them
	/// (Damage) or puts its effect on them (Disability), and is spent.
	/// </summary>
	private void installationUpdate() {
		foreach( Installation item in installations.ToArray() ) {
			if( item.skill == null ) {
				continue;
			}
			List<BaseCharaPrefab> found	= RangeSearch( null, new Circle2D( item.map_rect.WorldPos, item.skill.Range + 0.5f ), false );
			if( found.Count == 0 ) {
				continue;
			}
			foreach( BaseCharaPrefab enemy in found ) {
				if( item.skill.Type == SkillType.Damage ) {
					enemy.Damage( ( int )item.skill.Power, null );
				} else {
					enemy.StatusEffectAdd( BattleStatusEffect.GetSkillData( item.skill, null ) );
				}
			}
			installations.Remove( item );
			Destroy( item.obj );
		}
	}

	//	ゲームの状態

	public void CutinStartFuntion() {
		animePause( true );
	}

	public void CutinEndFuntion() {
		animePause( false );
	}

	public void PauseStartFuntion() {
		animePause( true );
	}

	public void PauseEndFuntion() {
		animePause( false );
	}

	private void animePause( bool pause ) {
		foreach( BaseCharaPrefab bcp in towers ) {
			bcp.AnimePause( pause );
		}
		foreach( BaseCharaPrefab bcp in enemys ) {
			bcp.AnimePause( pause );
		}
	}

	public int TowerExistenceCount() {
		return towers.FindAll( t => t.Cond != BaseCharaPrefab.ECond.erase ).Count;
	}

	public BaseCharaPrefab TowerMapRectCheck( MapRect map_rect ) {
		return towers.Find( t => t.isAlive && t.OccupyMap == map_rect );
	}

	/// <summary>
	/// The doll whose skill the tutorial shows: the first put.
	/// </summary>
	public BaseCharaPrefab Tutorial1SkillChara() {
		return towers.Count > 0 ? towers[0] : null;
	}

	/// <summary>
	/// The battle is won on this side once no enemy, gate or breath is left.
	/// </summary>
	public bool GameClearCheck() {
		return enemys.Count == 0 && summon_objects.Count == 0 && breaths.Count == 0;
	}

	public void debug_AllDead() {
		foreach( BaseCharaPrefab bcp in enemys.ToArray() ) {
			bcp.Damage( bcp.CharaPara.Hp, null );
		}
	}

	/// <summary>
	/// Everything on the map goes at once, with no event (a game over).
	/// </summary>
	public void GameRefresh() {
		foreach( BaseCharaPrefab bcp in towers ) {
			bcp.OccupyMapCharaPut	= true;
			Destroy( bcp.gameObject );
		}
		towers.Clear();
		foreach( BaseCharaPrefab bcp in enemys ) {
			Destroy( bcp.gameObject );
		}
		enemys.Clear();
		control_projectile.Clear();
		foreach( BreathPrefab breath in breaths ) {
			Destroy( breath.gameObject );
		}
		breaths.Clear();
		foreach( BattleSummonObject summon in summon_objects ) {
			Destroy( summon.gameObject );
		}
		summon_objects.Clear();
		foreach( Installation item in installations ) {
			Destroy( item.obj );
		}
		installations.Clear();
		pressed_tower	= null;
	}

	/// <summary>
	/// The battle continues after a game over, from an empty map.
	/// </summary>
	public void GameOverReset() {
		GameRefresh();
	}
}
