using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A map of a quest stage: what it costs and shows on the map select, and what its battle
	/// starts with: its map resource and music, the soul crystal, the cost, the place limit, the
	/// enemies that it brings on (Encount) and those that its summoners call (SummonEncout).
	/// Its id carries its stage in the hundreds: map 1203 is map 3 of stage 12.
	/// </summary>
	public class MstMapData
	{
		private int map_id;
		private int stage_id;
		private string title;
		private string resource_name;
		private string bgm_name;
		private int stamina;
		private int wave;
		private int place_limit = 5;
		private int soul_crystal_hp;
		private int soul_crystal_defence;
		private int start_cost;
		private int map_exp;
		private List<MstMapEncountData> encount = new List<MstMapEncountData>();
		private List<MstMapEncountData> summon_encount = new List<MstMapEncountData>();

		public MstMapData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public int MapID
		{
			get { return map_id; }
		}

		public int StageID
		{
			get { return stage_id; }
		}

		public string Title
		{
			get { return title; }
		}

		// The map bundle is this name with "-map".
		public string ResourceName
		{
			get { return resource_name; }
		}

		public string BgmName
		{
			get { return bgm_name; }
		}

		public int Stamina
		{
			get { return stamina; }
		}

		// The waves that the map select shows.
		public int MapSelectEncountNum
		{
			get { return wave; }
		}

		// How many units may stand on the map at once.
		public int PlaceLimit
		{
			get { return place_limit; }
		}

		public int SoulCrystalHp
		{
			get { return soul_crystal_hp; }
		}

		public int SoulCrystalDefence
		{
			get { return soul_crystal_defence; }
		}

		public int StartCost
		{
			get { return start_cost; }
		}

		// The player's experience for a clear.
		public int MapExp
		{
			get { return map_exp; }
		}

		public List<MstMapEncountData> Encount
		{
			get { return encount; }
		}

		public List<MstMapEncountData> SummonEncout
		{
			get { return summon_encount; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.map_id = JsonValue.get<int>(json, "map_id", this.map_id);
			this.stage_id = this.map_id / 100;
			this.title = JsonValue.get<string>(json, "title", this.title);
			this.resource_name = JsonValue.get<string>(json, "resource_name", this.resource_name);
			this.bgm_name = JsonValue.get<string>(json, "bgm_name", this.bgm_name);
			this.stamina = JsonValue.get<int>(json, "stamina", this.stamina);
			this.wave = JsonValue.get<int>(json, "wave", this.wave);
			this.place_limit = JsonValue.get<int>(json, "place_limit", this.place_limit);
			this.soul_crystal_hp = JsonValue.get<int>(json, "soul_crystal_hp", this.soul_crystal_hp);
			this.soul_crystal_defence = JsonValue.get<int>(json, "soul_crystal_defence", this.soul_crystal_defence);
			this.start_cost = JsonValue.get<int>(json, "start_cost", this.start_cost);
			this.map_exp = JsonValue.get<int>(json, "map_exp", this.map_exp);
			foreach (object obj in JsonValue.get<List<object>>(json, "encount", new List<object>()))
			{
				encount.Add(new MstMapEncountData(obj as Dictionary<string, object>));
			}
			foreach (object obj in JsonValue.get<List<object>>(json, "summon_encount", new List<object>()))
			{
				summon_encount.Add(new MstMapEncountData(obj as Dictionary<string, object>));
			}
		}
	}
}
