using UnityEngine;
using pot;

/// <summary>
/// One unit in a battle, a doll of the player's party or an enemy: its master unit and level, the
/// status that they give (with the auto skills that the battle applied at its start), what it
/// has left of its hp, and where it belongs: the card slot and player of a doll, the encounter id,
/// route and boss flag of an enemy.
/// </summary>
public class CharaParameter {
	public MstUnitData		mstUnit;
	public UsrUnitData		usrUnit;
	public int				level	= 1;
	public bool				leader;
	public long				player_id;
	public int				player_number;
	//	パーティ内の番号（カードの番号）
	public int				unit_number;
	public TowerExclusiveParameter	towerExclusivePara;

	public DollAttackType		dollAttackType;
	public CharaAttributeKind	attribute;
	public PlaceType			moveType;
	//	1秒に進むマス数
	public float				moveSpeed;

	public int		maxHp;
	public int		attack;
	public int		defence;
	public int		magicDefence;
	public int		recovery;
	//	攻撃が届くマス数
	public float	attackRange;
	public int		cost;
	private int		hp;

	//	敵の情報
	public int		enemyId	= -1;
	public bool		boss;
	public bool		summon;
	public ResRoute	route;

	public CharaParameter() {
	}

	public CharaParameter( MstUnitData mst_unit, int level ) {
		this.level	= level;
		setUnit( mst_unit, new UsrUnitAbility( mst_unit, level, 0, 0, 0, 0, 0 ) );
	}

	public CharaParameter( UsrUnitData usr_unit ) {
		this.level		= usr_unit.Level;
		this.usrUnit	= usr_unit;
		setUnit( usr_unit.MstUnitData, usr_unit.Ability );
	}

	public CharaParameter( CharaParameter src ) {
		mstUnit			= src.mstUnit;
		usrUnit			= src.usrUnit;
		level			= src.level;
		leader			= src.leader;
		player_id		= src.player_id;
		player_number	= src.player_number;
		unit_number		= src.unit_number;
		towerExclusivePara	= src.towerExclusivePara;
		dollAttackType	= src.dollAttackType;
		attribute		= src.attribute;
		moveType		= src.moveType;
		moveSpeed		= src.moveSpeed;
		maxHp			= src.maxHp;
		attack			= src.attack;
		defence			= src.defence;
		magicDefence	= src.magicDefence;
		recovery		= src.recovery;
		attackRange		= src.attackRange;
		cost			= src.cost;
		hp				= src.hp;
		enemyId			= src.enemyId;
		boss			= src.boss;
		summon			= src.summon;
		route			= src.route;
	}

	private void setUnit( MstUnitData mst_unit, UsrUnitAbility ability ) {
		mstUnit			= mst_unit;
		dollAttackType	= mst_unit.DollType;
		attribute		= mst_unit.Zokusei;
		moveSpeed		= mst_unit.MoveSpeedValue;
		attackRange		= mst_unit.AttackRange;
		cost			= mst_unit.Cost;
		maxHp			= ability.Hp;
		attack			= ability.Attack;
		defence			= ability.Defence;
		magicDefence	= ability.MagicDefence;
		recovery		= ability.Recovery;
		hp				= maxHp;
	}

	/// <summary>
	/// What the unit has left of its hp, from 0 to its max.
	/// </summary>
	public int Hp {
		get { return hp; }
		set { hp = Mathf.Clamp( value, 0, maxHp ); }
	}

	/// <summary>
	/// Its skill, which its doll uses in battle at the cost of orbs.
	/// </summary>
	public MstSkillData Skill {
		get { return mstUnit.SkillData; }
	}
}
