using UnityEngine;
using System.Collections.Generic;
using calrivio.math;
using pot;

/// <summary>
/// A unit on the battle map, a doll of the player (TowerCharaPrefab) or an enemy. Its status in
/// battle is its parameter's with the effects on it (BattleStatusEffectManager). A doll stands on
/// its cell and attacks the enemies in its range; an enemy walks its route to the soul crystal,
/// stopping to attack the dolls in its range, and takes the crystal's hp when it gets there. Both
/// attack every AttackInterval seconds of their doll type, by its attack means. At 0 hp a unit
/// falls (dead) and then goes (erase); MainBattleChara removes what has gone.
/// </summary>
public class BaseCharaPrefab : MonoBehaviour {
	public enum Direction {
		left,
		right,
	}

	public enum ECond {
		_none_,
		appear,
		stand,
		move,
		attack,
		dead,
		blow_off,
		erase,
		win_anime,
	}

	/// <summary>
	/// What the battle knows of the unit: its parameter, and whether it is to vanish.
	/// </summary>
	public class BaseData {
		public CharaParameter	charaParameter;
		public bool				vanishChk;
	}

	protected const float	APPEAR_TIME	= 0.5f;
	protected const float	DEAD_TIME	= 0.5f;
	protected const float	HERALD_TIME	= 0.5f;
	//	範囲判定でマスの半分を見込む
	protected const float	CELL_MARGIN	= 0.5f;

	public Transform				charaPosition;
	[SerializeField]
	protected CharaSprite			charaSprite;
	[SerializeField]
	protected unitStatusIcon		statusIcon;
	[SerializeField]
	protected CharaPrefabAnime		charaAnime;
	[SerializeField]
	protected GameObject			skillMark;
	[SerializeField]
	protected GameObject			cutinObject;

	protected BaseData				base_data		= new BaseData();
	protected BattleStatusEffectManager	status_effect	= new BattleStatusEffectManager();
	protected MainBattleChara		main;
	protected ECond					cond			= ECond._none_;
	protected float					cond_timer;
	protected float					attack_timer;
	protected Direction				direction		= Direction.left;
	protected BaseCharaPrefab		target;
	protected BaseCharaPrefab		last_attacker;
	protected bool					hold_flag;
	private bool					enemy;
	private bool					skill_booking;
	private float					herald_timer;
	private MapRect					occupy_map;
	private MapRect					after_map_rect;
	private int						route_index;

	public CharaAttributeKind		LastUnderAttribute;
	public MstDollTypeData			LastUnderDollTypeData;
	//	倒されたときにドロップがもらえるか
	public bool						isDropGet;

	//	バトル中のステータス
	public int		Attack			{ get; set; }
	public int		Defence			{ get; set; }
	public int		MagicDefence	{ get; set; }
	public float	Range			{ get; set; }
	public float	AttackSpeed		{ get; set; }
	public float	MoveSpeed		{ get; set; }
	public bool		isParalysis		{ get; set; }

	public virtual void Init( MainBattleChara main, CharaParameter cp, bool enemy ) {
		this.main					= main;
		this.enemy					= enemy;
		base_data.charaParameter	= cp;
		gameObject.name				= string.Format( "{0}_{1}", enemy ? "enemy" : "doll", cp.mstUnit.ResName );
		status_effect.Init( this );
		status_effect.onIconManagerListSetEvent	= statusIcon.StatusIconManager.SetBattleStatusEffect;
		charaSprite.ResSprite		= RuntimeData.GetUnitSprite( cp.mstUnit.Id );
		statusIcon.Init( cp.attribute );
		statusIcon.hp_max			= cp.maxHp;
		BaseCharaPrefab self		= this;
		status_effect.StatusEffectReCalculate( ref self );
		skillMark.SetActive( false );
		Cond	= ECond.appear;
	}

	public BaseData getBaseData() {
		return base_data;
	}

	public CharaParameter getCharaParameter() {
		return base_data.charaParameter;
	}

	/// <summary>
	/// The sprite that draws the unit.
	/// </summary>
	public CharaSprite SpriteObject {
		get { return charaSprite; }
	}

	public CharaParameter CharaPara {
		get { return base_data.charaParameter; }
	}

	public bool isEnemy {
		get { return enemy; }
	}

	public DollAttackType DollType {
		get { return CharaPara.dollAttackType; }
	}

	/// <summary>
	/// How its doll type attacks.
	/// </summary>
	public MstDollTypeData AttackData {
		get { return MstData.LibraryDollTypeData.Get( DollType ); }
	}

	public MstDollTypeData FarAttackData {
		get { return AttackData; }
	}

	public ECond Cond {
		get { return cond; }
		set {
			cond		= value;
			cond_timer	= 0f;
			if( value == ECond.blow_off ) {
				charaAnime.AnimeStart_Falling( direction == Direction.left ? CharaPrefabAnime.eAnimeState.left_down : CharaPrefabAnime.eAnimeState.right_down );
			}
		}
	}

	/// <summary>
	/// Standing, walking or fighting: not falling, going or gone.
	/// </summary>
	public bool isAlive {
		get { return cond == ECond.appear || cond == ECond.stand || cond == ECond.move || cond == ECond.attack; }
	}

	/// <summary>
	/// The cell that it is on.
	/// </summary>
	public virtual Vector2 location {
		get {
			Point2 point	= main.Map.ToPoint( transform.position );
			return new Vector2( point.x, point.y );
		}
	}

	/// <summary>
	/// Where the effects on it appear: where it is drawn.
	/// </summary>
	public Vector3 EffectPos {
		get { return charaPosition.position; }
	}

	/// <summary>
	/// The circle in which it finds what to attack.
	/// </summary>
	public Circle2D scoutingBound {
		get { return new Circle2D( transform.position, Range + CELL_MARGIN ); }
	}

	/// <summary>
	/// Taken up by the finger: it acts on nothing and nothing hits it.
	/// </summary>
	public bool isPickup {
		get { return hold_flag; }
	}

	/// <summary>
	/// The cell that a doll stands on.
	/// </summary>
	public MapRect OccupyMap {
		get { return occupy_map; }
		set { occupy_map = value; }
	}

	/// <summary>
	/// The doll leaves its cell: the cell is free (true) again.
	/// </summary>
	public bool OccupyMapCharaPut {
		set {
			if( occupy_map != null ) {
				occupy_map.CharaPut	= value;
			}
		}
	}

	/// <summary>
	/// The cell that the doll is put on next: it goes there at once, leaving its cell free.
	/// </summary>
	public MapRect AfterMapRect {
		get { return after_map_rect; }
		set {
			after_map_rect		= value;
			if( occupy_map != null ) {
				occupy_map.CharaPut	= true;
			}
			occupy_map			= value;
			setPosition( value.WorldPos );
		}
	}

	public void PosChange( MapRect map_rect ) {
		AfterMapRect	= map_rect;
	}

	/// <summary>
	/// A doll that can be moved: standing and not paralysed.
	/// </summary>
	public bool canPosChange {
		get { return isAlive && !isParalysis; }
	}

	public void setPosition( Vector3 pos ) {
		transform.position	= new Vector3( pos.x, pos.y, GameObjectCommon.CharaDrawOrder( pos ) );
	}

	//	スキル関連

	public MstSkillData Skill {
		get { return CharaPara.Skill; }
	}

	/// <summary>
	/// The orbs that its skill takes; 0 without a skill.
	/// </summary>
	public int SpendSkillOrbSelf {
		get { return Skill != null ? Skill.Orb : 0; }
	}

	/// <summary>
	/// It can use its skill now: it stands, acts and has not booked it already.
	/// </summary>
	public bool canCondSkil {
		get { return Skill != null && isAlive && !isParalysis && !hold_flag && !skill_booking; }
	}

	public bool SkillMarkActive {
		set { skillMark.SetActive( value ); }
	}

	public string SkillLogName {
		get { return Skill != null ? Skill.SkillName : ""; }
	}

	public string SkillLogExplain {
		get { return Skill != null ? string.Format( "{0} : {1}", CharaPara.mstUnit.Name, Skill.Type ) : ""; }
	}

	/// <summary>
	/// The skill is booked: the unit starts it (its cut-in) at its next turn.
	/// </summary>
	public void SkilActiveBooking() {
		skill_booking	= true;
		herald_timer	= 0f;
	}

	/// <summary>
	/// The unit calls out its skill; true once it has (HERALD_TIME).
	/// </summary>
	public bool onSkillHerald() {
		charaSprite.AnimId	= direction == Direction.left ? ResUnitSprite.EAnim.ATACK_L_ANIM : ResUnitSprite.EAnim.ATACK_R_ANIM;
		charaSprite.doUpdateSprite( Time.deltaTime );
		herald_timer	+= Time.deltaTime;
		return herald_timer >= HERALD_TIME;
	}

	/// <summary>
	/// The booked skill works, on those that it reaches around the unit.
	/// </summary>
	public void SkillAttackStart() {
		skill_booking	= false;
		if( Skill != null ) {
			main.SkillRun( this, Skill );
		}
	}

	//	ステータス効果

	public void StatusEffectAdd( BattleStatusEffect bse ) {
		status_effect.DataApepend( bse );
	}

	public void StatusNumUpdate() {
		statusIcon.hp_max	= CharaPara.maxHp;
		statusIcon.hpValue	= CharaPara.Hp;
	}

	/// <summary>
	/// A lasting effect changes its hp (poison).
	/// </summary>
	public void underStatusEffectContinuation( BattleStatusEffect bse ) {
		if( bse.continuationHp < 0 ) {
			Damage( -bse.continuationHp, bse.Generation );
		} else {
			Recover( bse.continuationHp );
		}
	}

	//	ダメージと回復

	/// <summary>
	/// Takes damage from attacker (null for an item or the like): a doll's shield takes it first.
	/// The last attacker is kept: the cost and orb of a defeat are its doll type's, and only an
	/// enemy defeated by the player's side drops anything.
	/// </summary>
	public void Damage( int damage, BaseCharaPrefab attacker ) {
		if( !isAlive || hold_flag || damage <= 0 ) {
			return;
		}
		TowerExclusiveParameter para	= CharaPara.towerExclusivePara;
		if( !enemy && para != null && para.shield > 0 ) {
			int blocked	= Mathf.Min( para.shield, damage );
			para.shield	-= blocked;
			damage		-= blocked;
		}
		CharaPara.Hp	-= damage;
		last_attacker	= attacker;
		isDropGet		= attacker == null || !attacker.isEnemy;
		if( attacker != null ) {
			LastUnderAttribute		= attacker.CharaPara.attribute;
			LastUnderDollTypeData	= attacker.AttackData;
			if( attacker.isEnemy ) {
				main.EnemyTotalUnderDamage	+= damage;
			}
		}
		StatusNumUpdate();
		if( CharaPara.Hp <= 0 ) {
			Cond	= ECond.dead;
			main.CharaDefeated( this, last_attacker );
		}
	}

	/// <summary>
	/// Takes the attack of attacker, as its attack means hits (a breath, a shot that arrives).
	/// </summary>
	public void PuppetDamageLogAppend( BaseCharaPrefab attacker ) {
		if( attacker == null ) {
			return;
		}
		int damage	= MainBattleChara.DamageValue( attacker, this );
		Logger.battle.log( string.Format( "{0} -> {1} : {2}", attacker.name, name, damage ) );
		if( attacker.AttackData.AttackMeans == AttackMeans.PoisonBreathAttack && isAlive ) {
			StatusEffectAdd( BattleStatusEffect.GetPoisonData( Mathf.Max( 1, damage / 10 ), 5f ) );
		}
		Damage( damage, attacker );
	}

	public void Recover( int value ) {
		if( !isAlive ) {
			return;
		}
		CharaPara.Hp	+= value;
		StatusNumUpdate();
	}

	public void FullRecoverHp() {
		Recover( CharaPara.maxHp );
	}

	/// <summary>
	/// The doll fuses into another put on it: it leaves the map.
	/// </summary>
	public void FusionDelete() {
		Cond	= ECond.erase;
	}

	//	更新

	/// <summary>
	/// A turn of the unit: its effects run, and it acts as its state says.
	/// </summary>
	public void doUpdate() {
		status_effect.doUpdate();
		cond_timer	+= Time.deltaTime;
		if( base_data.vanishChk && cond != ECond.erase ) {
			Cond	= ECond.erase;
		}
		switch( cond ) {
		case ECond.appear:
			if( cond_timer >= APPEAR_TIME ) {
				Cond	= ECond.stand;
				main.CharaAppeared( this );
			}
			break;
		case ECond.stand:
		case ECond.move:
		case ECond.attack:
			if( skill_booking && !isParalysis && !hold_flag ) {
				main.SkillCutin( this, cutinObject );
				break;
			}
			if( !isParalysis && !hold_flag ) {
				act();
			}
			break;
		case ECond.dead:
			if( cond_timer >= DEAD_TIME ) {
				Cond	= ECond.erase;
			}
			break;
		}
		updateSprite();
	}

	private void act() {
		float interval	= AttackData.AttackInterval;
		attack_timer	= Mathf.Min( attack_timer + Time.deltaTime * AttackSpeed, interval );
		target			= main.FindTarget( this );
		if( target != null ) {
			cond		= ECond.attack;
			direction	= target.transform.position.x < transform.position.x ? Direction.left : Direction.right;
			if( attack_timer >= interval ) {
				attack_timer	= 0f;
				main.AttackRun( this, target );
			}
			return;
		}
		if( enemy ) {
			walk();
		} else {
			cond	= ECond.stand;
		}
	}

	/// <summary>
	/// An enemy walks its route; at its end it reaches the crystal.
	/// </summary>
	private void walk() {
		ResRoute route	= CharaPara.route;
		if( route == null || route_index + 1 >= route.Count ) {
			main.CrystalReached( this );
			return;
		}
		cond			= ECond.move;
		Vector3 next	= route.WorldPos( route_index + 1 );
		Vector3 pos		= Vector3.MoveTowards( new Vector3( transform.position.x, transform.position.y, next.z ), next, MoveSpeed * Time.deltaTime );
		direction		= next.x < transform.position.x ? Direction.left : next.x > transform.position.x ? Direction.right : direction;
		setPosition( pos );
		if( pos.x == next.x && pos.y == next.y ) {
			route_index++;
		}
	}

	/// <summary>
	/// An enemy that comes out where its route starts, or at create_position on its way.
	/// </summary>
	public void RouteStart( Vector3 create_position ) {
		route_index	= 0;
		setPosition( create_position );
	}

	/// <summary>
	/// How far along its route an enemy is (the cells that it has passed).
	/// </summary>
	public int RouteProgress {
		get { return route_index; }
	}

	protected void updateSprite() {
		ResUnitSprite.EAnim anim;
		switch( cond ) {
		case ECond.move:
			anim	= direction == Direction.left ? ResUnitSprite.EAnim.WALK_L_ANIM : ResUnitSprite.EAnim.WALK_R_ANIM;
			break;
		case ECond.attack:
			anim	= direction == Direction.left ? ResUnitSprite.EAnim.ATACK_L_ANIM : ResUnitSprite.EAnim.ATACK_R_ANIM;
			break;
		case ECond.dead:
		case ECond.blow_off:
			anim	= ResUnitSprite.EAnim.STAND_DMG_L_ANIM;
			break;
		case ECond.win_anime:
			anim	= ResUnitSprite.EAnim.WALK_F_ANIM;
			break;
		default:
			anim	= direction == Direction.left ? ResUnitSprite.EAnim.STAND_L_ANIM : ResUnitSprite.EAnim.STAND_R_ANIM;
			break;
		}
		charaSprite.AnimId	= anim;
		charaSprite.doUpdateSprite( Time.deltaTime );
	}

	/// <summary>
	/// The animation of the unit stops (a pause, a cut-in) or goes on.
	/// </summary>
	public void AnimePause( bool pause ) {
		if( pause ) {
			charaAnime.AnimeStop();
		} else {
			charaAnime.AnimeRePlay();
		}
	}
}
