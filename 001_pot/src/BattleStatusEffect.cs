using UnityEngine;
using pot;

/// <summary>
/// An effect on a unit's status in battle, from a skill, an auto skill, an item or a fusion: rates
/// (ratio: 0.3 is 30% more) or amounts (direct) added to its attack, defence, magic defence,
/// range, attack speed and move speed, or paralysis; it lasts time seconds (0 for good), and a
/// lasting one may change the unit's hp every continuation seconds. A new effect of a kind that
/// does not stack (EffectAppend false) ends the older ones of its kind (of the same source, when it
/// has one: Generation). An ended effect is marked erase until its manager lets it go.
/// </summary>
public class BattleStatusEffect {
	public enum EPhase {
		_none_,
		main,
		erase,
	}

	public enum eValueKind {
		_none_,
		ratio,
		direct,
	}

	public enum StatusEffectKind {
		_none_,
		attack,
		defence,
		slow,
		fusion,
		poison,
		paralysis,
	}

	private EPhase		phase	= EPhase.main;
	private eValueKind	value_kind;
	public StatusEffectKind	EffectKind;
	public bool				EffectAppend;
	public BaseCharaPrefab	Generation;

	public float	attack;
	public float	defence;
	public float	magicDefence;
	public float	range;
	public float	attackSpeed;
	public float	moveSpeed;
	public bool		paralysis;
	//	継続効果のHP変化
	public int		continuationHp;
	public float	continuation;
	public float	time;
	private float	continuation_timer;

	public EPhase Phase {
		get { return phase; }
		set { phase = value; }
	}

	public eValueKind ValueKind {
		get { return value_kind; }
		set { value_kind = value; }
	}

	public bool isErase {
		get { return phase == EPhase.erase; }
	}

	public bool isContinuationStay {
		get { return continuation > 0f && continuation_timer >= continuation; }
	}

	public void RestartContinuation() {
		continuation_timer	= 0f;
	}

	/// <summary>
	/// Time passes: a timed effect ends when its time is up.
	/// </summary>
	public void doUpdate() {
		continuation_timer	+= Time.deltaTime;
		if( time <= 0f ) {
			return;
		}
		time	-= Time.deltaTime;
		if( time <= 0f ) {
			phase	= EPhase.erase;
		}
	}

	/// <summary>
	/// Adds another effect's values into this one.
	/// </summary>
	public void StatusEffectValueCalculate( BattleStatusEffect add ) {
		attack			+= add.attack;
		defence			+= add.defence;
		magicDefence	+= add.magicDefence;
		range			+= add.range;
		attackSpeed		+= add.attackSpeed;
		moveSpeed		+= add.moveSpeed;
		paralysis		|= add.paralysis;
	}

	private static int rate( int value, float ratio ) {
		return Mathf.Max( 0, ( int )( value * ( 1f + ratio ) ) );
	}

	/// <summary>
	/// This (the sum of the rates) and direct (the sum of the amounts) set a doll's status in
	/// battle from its parameter's.
	/// </summary>
	public void BaseCharaPrefabSetStatus( ref BaseCharaPrefab doll, BattleStatusEffect direct ) {
		CharaParameter cp	= doll.getCharaParameter();
		doll.Attack			= rate( cp.attack, attack ) + ( int )direct.attack;
		doll.Defence		= rate( cp.defence, defence ) + ( int )direct.defence;
		doll.MagicDefence	= rate( cp.magicDefence, magicDefence ) + ( int )direct.magicDefence;
		doll.Range			= Mathf.Max( 0f, cp.attackRange * ( 1f + range ) + direct.range );
		doll.AttackSpeed	= Mathf.Max( 0.1f, 1f + attackSpeed + direct.attackSpeed );
		doll.MoveSpeed		= Mathf.Max( 0f, cp.moveSpeed * ( 1f + moveSpeed ) + direct.moveSpeed );
		doll.isParalysis	= paralysis || direct.paralysis;
	}

	/// <summary>
	/// Applies this effect to a parameter for good (auto skills at the start of a battle): dst
	/// gets src's status with this effect.
	/// </summary>
	public void DollSetStatus( CharaParameter src, ref CharaParameter dst ) {
		bool ratio			= value_kind == eValueKind.ratio;
		dst.attack			= ratio ? rate( src.attack, attack ) : src.attack + ( int )attack;
		dst.defence			= ratio ? rate( src.defence, defence ) : src.defence + ( int )defence;
		dst.magicDefence	= ratio ? rate( src.magicDefence, magicDefence ) : src.magicDefence + ( int )magicDefence;
		dst.attackRange		= ratio ? src.attackRange * ( 1f + range ) : src.attackRange + range;
		dst.moveSpeed		= ratio ? src.moveSpeed * ( 1f + moveSpeed ) : src.moveSpeed + moveSpeed;
	}

	/// <summary>
	/// The effect of a skill on those it reaches: Support raises attack by its power, Disability
	/// lowers attack and move speed by it, for the skill's time; other kinds change no status.
	/// </summary>
	public static BattleStatusEffect GetSkillData( MstSkillData skill, BaseCharaPrefab generation ) {
		BattleStatusEffect bse	= new BattleStatusEffect();
		bse.ValueKind	= eValueKind.ratio;
		bse.Generation	= generation;
		bse.time		= skill.Time;
		switch( skill.Type ) {
		case SkillType.Support:
			bse.EffectKind	= StatusEffectKind.attack;
			bse.attack		= skill.Power;
			break;
		case SkillType.Disability:
			bse.EffectKind	= StatusEffectKind.slow;
			bse.attack		= -skill.Power;
			bse.moveSpeed	= -skill.Power;
			break;
		}
		return bse;
	}

	/// <summary>
	/// An auto skill works as its skill's effect for the whole battle.
	/// </summary>
	public static BattleStatusEffect GetAutoSkillData( MstSkillData skill ) {
		BattleStatusEffect bse	= GetSkillData( skill, null );
		bse.time	= 0f;
		return bse;
	}

	/// <summary>
	/// A doll put on a doll that it fuses with takes in the other: its attack and defence rise by
	/// the fusion rate of its own.
	/// </summary>
	public static BattleStatusEffect GetFusionData( float fusion_ratio, CharaParameter cp ) {
		BattleStatusEffect bse	= new BattleStatusEffect();
		bse.ValueKind	= eValueKind.direct;
		bse.EffectKind	= StatusEffectKind.fusion;
		bse.EffectAppend	= true;
		bse.attack		= cp.attack * fusion_ratio;
		bse.defence		= cp.defence * fusion_ratio;
		return bse;
	}

	/// <summary>
	/// Paralysis for that many seconds (an item on the floor, a psychic attack).
	/// </summary>
	public static BattleStatusEffect GetParalysisData( float time ) {
		BattleStatusEffect bse	= new BattleStatusEffect();
		bse.ValueKind	= eValueKind.direct;
		bse.EffectKind	= StatusEffectKind.paralysis;
		bse.paralysis	= true;
		bse.time		= time;
		return bse;
	}

	/// <summary>
	/// Poison: the unit loses damage hp every second for that many seconds.
	/// </summary>
	public static BattleStatusEffect GetPoisonData( int damage, float time ) {
		BattleStatusEffect bse	= new BattleStatusEffect();
		bse.ValueKind		= eValueKind.direct;
		bse.EffectKind		= StatusEffectKind.poison;
		bse.continuationHp	= -damage;
		bse.continuation	= 1f;
		bse.time			= time;
		return bse;
	}

	/// <summary>
	/// The icon that the effect shows over its unit.
	/// </summary>
	public BattleStatusIconKind IconKind {
		get {
			if( paralysis ) {
				return BattleStatusIconKind.paralysis;
			}
			if( attack != 0f ) {
				return attack > 0f ? BattleStatusIconKind.attack_up : BattleStatusIconKind.attack_down;
			}
			if( defence != 0f ) {
				return defence > 0f ? BattleStatusIconKind.defence_up : BattleStatusIconKind.defence_down;
			}
			return BattleStatusIconKind._none_;
		}
	}
}
