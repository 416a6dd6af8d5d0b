using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A unit (doll) of the master: its attribute, rarity and type, its status at level 1 with the
	/// curves that raise it up to its max level, and its skills. Its resources are named after its
	/// id unless a row names them (see MstData.MstIDToResName).
	/// </summary>
	public class MstUnitData
	{
		private int id;
		private int res_id;
		private string name;
		private string res_name;
		private int number;
		private CharaAttributeKind zokusei;
		private RarityKind rarity;
		private DollTyep type;
		private DollAttackType doll_type;
		private float attack_range;
		private int max_level = 1;
		// Less than 0 when the enhance table gives the experience that this unit feeds.
		private int enhance_exp = -1;
		private int hp;
		private int attack;
		private int defence;
		private int magic_defence;
		private int recovery;
		// The cost of putting the doll on the battle map.
		private int cost;
		private int move_speed;
		private float move_speed_value;
		private MstCurveData hp_curve;
		private MstCurveData atk_curve;
		private MstCurveData defence_curve;
		private MstCurveData magic_defence_curve;
		private int skill_id;
		private int auto_skill_id;

		public MstUnitData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		// The unit whose resources this unit uses: another unit's id where a row names one.
		public static int ResId(int mst_id)
		{
			return MstData.GetUnit(mst_id).res_id;
		}

		public int Id
		{
			get { return id; }
		}

		public string Name
		{
			get { return name; }
		}

		public string ResName
		{
			get { return res_name; }
		}

		public int Number
		{
			get { return number; }
		}

		public CharaAttributeKind Zokusei
		{
			get { return zokusei; }
		}

		public RarityKind Rarity
		{
			get { return rarity; }
		}

		public DollTyep Type
		{
			get { return type; }
		}

		public DollAttackType DollType
		{
			get { return doll_type; }
		}

		public float AttackRange
		{
			get { return attack_range; }
		}

		public int MaxLevel
		{
			get { return max_level; }
		}

		public int EnhanceExp
		{
			get { return enhance_exp; }
		}

		public int Hp
		{
			get { return hp; }
		}

		public int Attack
		{
			get { return attack; }
		}

		public int Defence
		{
			get { return defence; }
		}

		public int MagicDefence
		{
			get { return magic_defence; }
		}

		public int Recovery
		{
			get { return recovery; }
		}

		public int Cost
		{
			get { return cost; }
		}

		// The speed that the status screens show.
		public int MoveSpeed
		{
			get { return move_speed; }
		}

		// The speed that the unit walks its route at in battle.
		public float MoveSpeedValue
		{
			get { return move_speed_value; }
		}

		public MstCurveData HpCurveData
		{
			get { return hp_curve; }
		}

		public MstCurveData AtkCurveData
		{
			get { return atk_curve; }
		}

		public MstCurveData DefenceCurveData
		{
			get { return defence_curve; }
		}

		public MstCurveData MagicDefenceCurveData
		{
			get { return magic_defence_curve; }
		}

		// Null for a unit without one.
		public MstSkillData SkillData
		{
			get { return MstData.LibrarySkill[skill_id]; }
		}

		public MstSkillData AutoSkillData
		{
			get { return MstData.LibrarySkill[auto_skill_id]; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.id = JsonValue.get<int>(json, "id", this.id);
			this.res_id = JsonValue.get<int>(json, "res_id", this.id);
			this.name = JsonValue.get<string>(json, "name", this.name);
			this.res_name = JsonValue.get<string>(json, "res_name", MstData.MstIDToResName(this.id));
			this.number = JsonValue.get<int>(json, "number", this.number);
			this.zokusei = JsonValue.get<CharaAttributeKind>(json, "zokusei", this.zokusei);
			this.rarity = JsonValue.get<RarityKind>(json, "rarity", this.rarity);
			this.type = JsonValue.get<DollTyep>(json, "type", this.type);
			this.doll_type = JsonValue.get<DollAttackType>(json, "doll_type", this.doll_type);
			this.attack_range = JsonValue.get<float>(json, "attack_range", this.attack_range);
			this.max_level = JsonValue.get<int>(json, "max_level", this.max_level);
			this.enhance_exp = JsonValue.get<int>(json, "enhance_exp", this.enhance_exp);
			this.hp = JsonValue.get<int>(json, "hp", this.hp);
			this.attack = JsonValue.get<int>(json, "attack", this.attack);
			this.defence = JsonValue.get<int>(json, "defence", this.defence);
			this.magic_defence = JsonValue.get<int>(json, "magic_defence", this.magic_defence);
			this.recovery = JsonValue.get<int>(json, "recovery", this.recovery);
			this.cost = JsonValue.get<int>(json, "cost", this.cost);
			this.move_speed = JsonValue.get<int>(json, "move_speed", this.move_speed);
			this.move_speed_value = JsonValue.get<float>(json, "move_speed_value", this.move_speed_value);
			this.hp_curve = new MstCurveData(JsonValue.get<Dictionary<string, object>>(json, "hp_curve", null), this.max_level);
			this.atk_curve = new MstCurveData(JsonValue.get<Dictionary<string, object>>(json, "attack_curve", null), this.max_level);
			this.defence_curve = new MstCurveData(JsonValue.get<Dictionary<string, object>>(json, "defence_curve", null), this.max_level);
			this.magic_defence_curve = new MstCurveData(JsonValue.get<Dictionary<string, object>>(json, "magic_defence_curve", null), this.max_level);
			this.skill_id = JsonValue.get<int>(json, "skill_id", this.skill_id);
			this.auto_skill_id = JsonValue.get<int>(json, "auto_skill_id", this.auto_skill_id);
		}
	}
}
