using System;
using System.Collections.Generic;
using System.Text;

namespace pot
{
	/// <summary>
	/// One unit that a player owns: which master unit it is, its level and exp within the level,
	/// and the stat bonuses that it has gained.
	/// </summary>
	public class UsrUnitData
	{
		//	ユニットID							unit_id
		private long unit_id;
		//	プレイヤーID							player_id
		private long player_id;
		//	マスターID							mst_id
		private int mst_id;
		//	レベル							level
		private int level = 1;
		//	レベル内の経験値						exp
		private int exp;
		//	お気に入り						favorite
		private bool favorite;
		//	能力値ボーナス						ex_hp, ex_atk, ex_def, ex_mdef, ex_wt
		private int ex_hp;
		private int ex_atk;
		private int ex_def;
		private int ex_mdef;
		private int ex_wt;
		private DateTime get_date;

		public UsrUnitData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		// A copy, which later changes to the original leave alone.
		public UsrUnitData(UsrUnitData src)
		{
			unit_id = src.unit_id;
			player_id = src.player_id;
			mst_id = src.mst_id;
			level = src.level;
			exp = src.exp;
			favorite = src.favorite;
			ex_hp = src.ex_hp;
			ex_atk = src.ex_atk;
			ex_def = src.ex_def;
			ex_mdef = src.ex_mdef;
			ex_wt = src.ex_wt;
			get_date = src.get_date;
		}

		/// <summary>
		/// A unit that no server handed out (tutorials, helpers, previews): the battle parameter's
		/// master unit at the given level and exp, owned by the current player.
		/// </summary>
		public UsrUnitData(CharaParameter chara, int level, int exp)
		{
			this.player_id = Env.PlayerID;
			this.mst_id = chara.mstUnit.Id;
			this.level = level;
			this.exp = exp;
		}

		UsrUnitData(long player_id, int mst_id)
		{
			this.player_id = player_id;
			this.mst_id = mst_id;
		}

		public long UnitID
		{
			get { return unit_id; }
			set { unit_id = value; }
		}

		public int MstID
		{
			get { return mst_id; }
		}

		public MstUnitData MstUnitData
		{
			get { return MstData.GetUnit(mst_id); }
		}

		public RarityKind Rarity
		{
			get { return MstUnitData.Rarity; }
		}

		public int Level
		{
			get { return level; }
			set { level = value; }
		}

		public int Exp
		{
			get { return exp; }
		}

		/// <summary>
		/// The exp that the current level takes; 0 at the top level.
		/// </summary>
		public int NextExp
		{
			get
			{
				if (isLevelMax)
				{
					return 0;
				}
				MstEnhanceExpData next = MstData.LibraryEnhanceLevelupExp.Get(MstUnitData.Rarity, level);
				return next != null ? next.Exp : 0;
			}
		}

		public bool isLevelMax
		{
			get { return level >= MstUnitData.MaxLevel; }
		}

		// The cost of its master unit.
		public int Cost
		{
			get { return MstUnitData.Cost; }
		}

		// When the unit came into the box.
		public DateTime GetDate
		{
			get { return get_date; }
		}

		public bool Favorite
		{
			get { return favorite; }
		}

		// A unit whose master data this contents version lacks is still in development.
		public bool isDevelop
		{
			get { return !MstData.LibraryUnit.Contains(mst_id); }
		}

		public UsrUnitAbility Ability
		{
			get { return new UsrUnitAbility(MstUnitData, level, ex_hp, ex_atk, ex_def, ex_mdef, ex_wt); }
		}

		public MstSkillData AutoSkill
		{
			get { return MstUnitData.AutoSkillData; }
		}

		// The skill that the unit uses in battle.
		public MstSkillData Skill
		{
			get { return MstUnitData.SkillData; }
		}

		public void SetExp(int exp)
		{
			this.exp = exp;
		}

		/// <summary>
		/// Adds exp, going up a level each time the level's exp is full, up to the top level,
		/// where no exp is kept.
		/// </summary>
		public void addExp(int value)
		{
			exp += value;
			while (!isLevelMax && exp >= NextExp)
			{
				exp -= NextExp;
				level++;
			}
			if (isLevelMax)
			{
				exp = 0;
			}
		}

		/// <summary>
		/// A level 1 unit of the given rarity, drawn evenly from the master units of that rarity
		/// (the rarity is the second digit of a master id, the number the next four).
		/// </summary>
		public static UsrUnitData random(long player_id, RarityKind kind)
		{
			List<int> ids = new List<int>();
			for (int attribute = 1; attribute <= 9; attribute++)
			{
				for (int number = 0; number < 10000; number++)
				{
					int id = attribute * 10000000 + (int)kind * 1000000 + number * 100;
					if (MstData.LibraryUnit.Contains(id))
					{
						ids.Add(id);
					}
				}
			}
			if (ids.Count == 0)
			{
				return null;
			}
			return new UsrUnitData(player_id, ids[Env.Random.Next(ids.Count)]);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			unit_id = JsonValue.get<long>(json, "unit_id", unit_id);
			player_id = JsonValue.get<long>(json, "player_id", player_id);
			mst_id = JsonValue.get<int>(json, "mst_id", mst_id);
			level = JsonValue.get<int>(json, "level", level);
			exp = JsonValue.get<int>(json, "exp", exp);
			favorite = JsonValue.get<bool>(json, "favorite", favorite);
			ex_hp = JsonValue.get<int>(json, "ex_hp", ex_hp);
			ex_atk = JsonValue.get<int>(json, "ex_atk", ex_atk);
			ex_def = JsonValue.get<int>(json, "ex_def", ex_def);
			ex_mdef = JsonValue.get<int>(json, "ex_mdef", ex_mdef);
			ex_wt = JsonValue.get<int>(json, "ex_wt", ex_wt);
			get_date = JsonValue.get<DateTime>(json, "get_date", get_date);
		}

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("{");
			sb.Append(JsonValue.encode("unit_id", unit_id)).Append(",");
			sb.Append(JsonValue.encode("player_id", player_id)).Append(",");
			sb.Append(JsonValue.encode("mst_id", mst_id)).Append(",");
			sb.Append(JsonValue.encode("level", level)).Append(",");
			sb.Append(JsonValue.encode("exp", exp)).Append(",");
			sb.Append(JsonValue.encode("favorite", favorite)).Append(",");
			sb.Append(JsonValue.encode("ex_hp", ex_hp)).Append(",");
			sb.Append(JsonValue.encode("ex_atk", ex_atk)).Append(",");
			sb.Append(JsonValue.encode("ex_def", ex_def)).Append(",");
			sb.Append(JsonValue.encode("ex_mdef", ex_mdef)).Append(",");
			sb.Append(JsonValue.encode("ex_wt", ex_wt));
			sb.Append("}");
			return sb.ToString();
		}

		public string Json
		{
			get { return toJson(); }
		}
	}
}
