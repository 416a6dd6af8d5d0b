/*
 * Builds the server's verdict on a finished game from a parsed JSON dictionary: the constructor
 * hands it to loadJson, which fills every field, and the properties only read them back. Each
 * scalar is read with its current value as the fallback, so a key the answer lacks leaves that
 * field unchanged. If loadJson is called again, it always replaces drop_items and reward_bonus,
 * but replaces reward_drop and achievement slots only when their keys are present.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// What the server made of a finished game: the exp, the drops and first-clear rewards, the
	/// achievement bonus and the ranking values.
	/// </summary>
	public class UsrGameResult
	{
		//	参照マップID						reference_map_id
		private int reference_map_id;
		//	プレイヤー経験値					player_exp
		private int player_exp;
		//	ドロップ							drop
		private UsrLibraryItemContainer drop_items;
		//	初回クリア報酬						reward_drop
		private List<UsrItemContainer> reward_drop;
		//	初回クリア							first_clear
		private bool first_clear;
		//	クリア報酬							reward_bonus
		private UsrItemContainer reward_bonus;
		//	達成条件の数						achievement_bonus
		private int achievement_bonus;
		//	達成条件							achievement
		private bool[] achievement_bool = new bool[3];
		//	ランキング							has_ranking, total_damage, total_cost, ranking_damage, ranking_cost
		private bool has_ranking;
		private int total_damage;
		private int total_cost;
		private int ranking_damage;
		private int ranking_cost;

		public UsrGameResult(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public int RefMapID
		{
			get { return reference_map_id; }
		}

		public int PlayerExp
		{
			get { return player_exp; }
		}

		public UsrLibraryItemContainer DropItems
		{
			get { return drop_items; }
		}

		// Null when the game gave no first-clear reward.
		public List<UsrItemContainer> RewardDrop
		{
			get { return reward_drop; }
		}

		public bool FirstClear
		{
			get { return first_clear; }
		}

		public UsrItemContainer RewardBonu
		{
			get { return reward_bonus; }
		}

		public int AchievemrntBonus
		{
			get { return achievement_bonus; }
		}

		public bool[] AchievementBool
		{
			get { return achievement_bool; }
		}

		public bool hasRanking
		{
			get { return has_ranking; }
		}

		public int TotalDamage
		{
			get { return total_damage; }
		}

		public int TotalCost
		{
			get { return total_cost; }
		}

		public int RankingDamage
		{
			get { return ranking_damage; }
		}

		public int RankingCost
		{
			get { return ranking_cost; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			reference_map_id = JsonValue.get<int>(json, "reference_map_id", reference_map_id);
			player_exp = JsonValue.get<int>(json, "player_exp", player_exp);
			drop_items = new UsrLibraryItemContainer(json, "drop");
			if (json.ContainsKey("reward_drop") && json["reward_drop"] != null)
			{
				// Only the list is kept, so RewardDrop stays null when the key is absent or null.
				reward_drop = new UsrLibraryItemContainer(json, "reward_drop").Data;
			}
			first_clear = JsonValue.get<bool>(json, "first_clear", first_clear);
			// A missing key gives an item built from an empty dictionary, so RewardBonu is not
			// null in that case.
			reward_bonus = new UsrItemContainer(json.ContainsKey("reward_bonus") ? json["reward_bonus"] as Dictionary<string, object> : new Dictionary<string, object>());
			achievement_bonus = JsonValue.get<int>(json, "achievement_bonus", achievement_bonus);
			List<object> achievement = json.ContainsKey("achievement") ? json["achievement"] as List<object> : null;
			// The loop stops at the shorter of the list and the three slots: [1,0,2,5] sets true,
			// false, true and drops the fourth, while a one-entry list leaves slots 1 and 2 as
			// they were.
			for (int i = 0; achievement != null && i < achievement.Count && i < achievement_bool.Length; i++)
			{
				// Any nonzero number counts as a met condition, so 2 and 1 both give true.
				achievement_bool[i] = System.Convert.ToInt32(achievement[i]) != 0;
			}
			has_ranking = JsonValue.get<bool>(json, "has_ranking", has_ranking);
			total_damage = JsonValue.get<int>(json, "total_damage", total_damage);
			total_cost = JsonValue.get<int>(json, "total_cost", total_cost);
			ranking_damage = JsonValue.get<int>(json, "ranking_damage", ranking_damage);
			ranking_cost = JsonValue.get<int>(json, "ranking_cost", ranking_cost);
		}
	}
}
