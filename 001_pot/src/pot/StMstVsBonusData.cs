/*
 * Holds the versus-bonus master table. Each MstVsBonusData reads win, reward_id, drop and
 * probability from one JSON object, using the current field values as defaults for missing keys,
 * and toJson writes the same four fields back in fixed order. Probability is stored as an int and
 * exposed as a float. MstLibraryVsBonusData builds one entry per element of the "items" list.
 * Repeated loadJson calls append without clearing. Get returns the first entry with a matching
 * drop type. When none matches, it logs an error, pauses the Unity editor and returns null.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// マスターデータ

namespace pot
{
    public class MstVsBonusData
    {
        private int win;
		private int reward_id;
		private DropItemType drop;
		private int probability;
        
		public MstVsBonusData(Dictionary<string, object> json)
        {
            loadJson(json);
        }
        
		public int Win{get{return win;}}
		public int RewardID{get { return reward_id; }}
		public DropItemType Drop{get { return drop; }}
		public float Probability{get { return probability; }}

		public void loadJson(Dictionary<string, object> json)
        {
            this.win = JsonValue.get(json, "win", this.win);
			this.reward_id = JsonValue.get(json, "reward_id", this.reward_id);
			this.drop = JsonValue.get(json, "drop", this.drop);
			this.probability = JsonValue.get(json, "probability", this.probability);
        }

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("{");
			sb.Append(JsonValue.encode("win", this.win));
			sb.Append(",");
			sb.Append(JsonValue.encode("reward_id", this.reward_id));
			sb.Append(",");
			sb.Append(JsonValue.encode("drop", this.drop));
			sb.Append(",");
			sb.Append(JsonValue.encode("probability", this.probability));
			sb.Append("}");
			return sb.ToString();
		}

		internal string Json { get {return toJson();}}
    }

	// 配列
	public class MstLibraryVsBonusData
    {
		private List<MstVsBonusData> data = new List<MstVsBonusData>();
		public List<MstVsBonusData> Data { get { return data; } }

		public MstLibraryVsBonusData(Dictionary<string, object> json)
		{
			loadJson(json);
		}
        
		// ライブラリからパラメーターをドロップ種別で検索して返す
		public MstVsBonusData Get(DropItemType drop)
        {
			MstVsBonusData mst = data.Find(a => (a.Drop == drop));
			if (mst == null)
			{
				Debug.LogError(string.Format("MstEnhanceExpData.Get()"));
				Debug.Break();
			}
			return mst;
		}
		
		public void loadJson(Dictionary<string, object> json)
		{
			List<object> item = json["items"] as List<object>;
			
			foreach (var obj in item)
			{
				data.Add(new MstVsBonusData(obj as Dictionary<string, object>));
			}
		}
	}
}
