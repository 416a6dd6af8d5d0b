using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The game about to be played: its kind and map, the helper chosen for it, and, once the
	/// server has answered its request, its id, its enemies and what they drop.
	/// </summary>
	public class UsrGameRequest
	{
		public enum eGameType
		{
			eQuest,
			eEvent,
			eTutorial,
			eVs,
			eDefence,
			eMulti,
		}

		private eGameType game_type;
		private long game_id;
		private int reference_map_id;
		private int stage_id;
		private int map_id;
		private long friend_id;
		private UsrUnitData friend_unit;
		private UsrLibraryEncountUnitData encounts = new UsrLibraryEncountUnitData();
		private UsrLibraryEncountUnitData summon_encounts = new UsrLibraryEncountUnitData();
		//	敵ごとのドロップ（敵ID → アイテム）
		private Dictionary<int, UsrItemContainer> drops = new Dictionary<int, UsrItemContainer>();
		private Dictionary<int, UsrItemContainer> chips = new Dictionary<int, UsrItemContainer>();

		public UsrGameRequest(eGameType game_type, int reference_map_id, int stage_id, int map_id)
		{
			this.game_type = game_type;
			this.reference_map_id = reference_map_id;
			this.stage_id = stage_id;
			this.map_id = map_id;
		}

		public eGameType GameType
		{
			get { return game_type; }
		}

		public long GameID
		{
			get { return game_id; }
		}

		public int ReferenceMapID
		{
			get { return reference_map_id; }
		}

		public int StageID
		{
			get { return stage_id; }
		}

		public int MapID
		{
			get { return map_id; }
		}

		public long FriendID
		{
			get { return friend_id; }
			set { friend_id = value; }
		}

		public UsrUnitData FriendUnit
		{
			get { return friend_unit; }
		}

		public UsrLibraryEncountUnitData Encounts
		{
			get { return encounts; }
		}

		public UsrLibraryEncountUnitData SummonEncounts
		{
			get { return summon_encounts; }
		}

		// What the enemy of that id drops; null for nothing.
		public UsrItemContainer getDropItem(int enemy_id)
		{
			UsrItemContainer item;
			return drops.TryGetValue(enemy_id, out item) ? item : null;
		}

		public UsrItemContainer getChipItem(int enemy_id)
		{
			UsrItemContainer item;
			return chips.TryGetValue(enemy_id, out item) ? item : null;
		}

		// The drops of the given item ids, as far as the game got.
		public List<UsrItemContainer> onTheWayGetDrop(List<int> item_ids)
		{
			List<UsrItemContainer> list = new List<UsrItemContainer>();
			foreach (int id in item_ids)
			{
				foreach (UsrItemContainer item in drops.Values)
				{
					if (item.ID == id)
					{
						list.Add(item);
						break;
					}
				}
			}
			return list;
		}

		static Dictionary<int, UsrItemContainer> itemsByEnemy(Dictionary<string, object> json, string key)
		{
			Dictionary<int, UsrItemContainer> items = new Dictionary<int, UsrItemContainer>();
			if (json.ContainsKey(key))
			{
				foreach (object obj in (List<object>)json[key])
				{
					Dictionary<string, object> dic = obj as Dictionary<string, object>;
					items[JsonValue.get<int>(dic, "enemy_id", 0)] = new UsrItemContainer(dic);
				}
			}
			return items;
		}

		/// <summary>
		/// The server's answer to the request: the game id, the enemies, the drops and the
		/// helper's unit.
		/// </summary>
		public void loadJson(Dictionary<string, object> json)
		{
			game_id = JsonValue.get<long>(json, "game_id", game_id);
			if (json.ContainsKey("encount"))
			{
				encounts = new UsrLibraryEncountUnitData((List<object>)json["encount"]);
			}
			if (json.ContainsKey("summon_encount"))
			{
				summon_encounts = new UsrLibraryEncountUnitData((List<object>)json["summon_encount"]);
			}
			drops = itemsByEnemy(json, "drop");
			chips = itemsByEnemy(json, "chip");
			if (json.ContainsKey("friend_unit") && json["friend_unit"] != null)
			{
				friend_unit = new UsrUnitData(json["friend_unit"] as Dictionary<string, object>);
			}
		}
	}
}
