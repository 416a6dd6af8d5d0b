/*
 * Models a player's unit subboxes. UsrSubboxData keeps a box's 20 slots as parallel arrays of unit
 * IDs and unit objects, and resolves the IDs through UsrData.GetUnit when loading.
 * UsrLibrarySubboxData collects many boxes from a "data" list and can serialise either all of them
 * or only one player's. UsrUnitBox holds no state and always writes an empty object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

namespace pot
{
    public class UsrSubboxData
    {
        //
        // メンバ変数
        //
        private long player_id;
        private int subbox_id;
        private string subbox_name;
        /// <summary>
        /// Index i in unit_id and index i in units describe the same slot, and an empty slot has ID
        /// 0 and a null unit.
        /// </summary>
        private long[] unit_id = new long[20];
        UsrUnitData[] units = new UsrUnitData[20];

        //
        // ゲッタ、セッタ
        //
        public long PlayerID
        {
            get { return player_id; }
        }
		public int SubboxID
		{
			get { return subbox_id; }
		}
		public string SubboxName
		{
			get { return subbox_name; }
		}
        public UsrUnitData[] Units
        {
            get { return units; }
        }

        //
        // コンストラクタ
        //
		public UsrSubboxData(int subbox_id)
		{
			// Only the ID is set here. Player ID and name keep their defaults of 0 and null, and
			// every slot starts empty.
			this.subbox_id = subbox_id;
		}
        public UsrSubboxData(Dictionary<string, object> json)
        {
            loadJson(json);
        }

        /// <summary>
        /// num must be 0 to 19 or the array access throws. Passing null clears the slot to ID 0.
        /// </summary>
        public void setUnit(int num, UsrUnitData unit)
        {
            if (unit != null)
            {
                unit_id[num] = unit.UnitID;
                units[num] = unit;
            }
            else
            {
                unit_id[num] = 0;
                units[num] = null;
            }
        }

        public void loadJson(Dictionary<string, object> json)
        {
			player_id = JsonValue.get<long>(json, "player_id", player_id);
			subbox_id = JsonValue.get<int>(json, "subbox_id", subbox_id);
			subbox_name = JsonValue.get<string>(json, "subbox_name", subbox_name);
            int i = 0;
            // Fills slots in list order. Every entry must be a boxed long, and more than 20
            // entries overflow the arrays and throw IndexOutOfRangeException.
            foreach (long id in (List<object>)json["unit_id"])
            {
                unit_id[i] = id;
                units[i] = UsrData.GetUnit(id);
                i++;
            }
            // Clears the remaining slots, so a box loaded with 3 IDs has slots 3 to 19 empty even
            // if it held units before.
            for (; i < 20; i++)
            {
                unit_id[i] = 0;
                units[i] = null;
            }
        }

        public string toJson()
        {
            var sb = new StringBuilder();
            sb.Append("{");
			sb.Append(JsonValue.encode("player_id", player_id));
			sb.Append(",");
			sb.Append(JsonValue.encode("subbox_id", subbox_id));
			sb.Append(",");
			sb.Append(JsonValue.encode("subbox_name", subbox_name));
			sb.Append(",");

            // All 20 IDs are written, with empty slots as 0, and the units array itself is not
            // serialised.
            sb.Append("\"unit_id\":[");
            bool first = true;
            foreach (long unit in unit_id)
            {
                if (!first)
                {
                    sb.Append(",");
                }
                sb.AppendFormat("{0}", unit);
                first = false;
            }
            sb.Append("]}");
            return sb.ToString();
        }

        public string Json
        {
            get { return toJson(); }
        }
    }


    public class UsrLibrarySubboxData
    {
        List<UsrSubboxData> data = new List<UsrSubboxData>();

        /**
         * data のゲッター
         */
        public List<UsrSubboxData> Data
        {
            get { return this.data; }
        }

        /*
         * subbox_id が指定したのと等しい UsrSubboxData を取得する
         */
        public UsrSubboxData GetSubbox(int subbox_id)
        {
			// Returns the first box with that ID, or null when none matches.
			return data.Find(obj => obj.SubboxID == subbox_id);
        }

        //
        // コンストラクタ
        //
        public UsrLibrarySubboxData(Dictionary<string, object> json)
        {
            loadJson(json);
        }

        public void loadJson(Dictionary<string, object> json)
        {
            // Appends to the existing list without clearing it, so calling loadJson twice keeps
            // the boxes from both calls.
            var jData = (List<object>)json["data"];
            foreach (Dictionary<string, object> box in jData)
            {
                data.Add(new UsrSubboxData(box));
            }
        }

        public string toJson()
        {
            var sb = new StringBuilder();
            sb.Append("{");

            sb.Append("\"data\":[");
            bool first = true;
            foreach (UsrSubboxData subbox in data)
            {
                if (!first)
                {
                    sb.Append(",");
                }
                // AppendLine puts a newline after each box, and JSON allows that whitespace
                // between array elements.
                sb.AppendLine(subbox.toJson());
                first = false;
            }
            sb.Append("]");

            sb.Append("}");
            return sb.ToString();
        }

        public string toJson(long player_id)
        {
            var sb = new StringBuilder();
            sb.Append("{");

            sb.Append("\"data\":[");
            bool first = true;
            foreach (UsrSubboxData subbox in data)
            {
                // Only boxes owned by player_id are written, and if none match the result is
                // {"data":[]}.
                if (subbox.PlayerID == player_id)
                {
                    if (!first)
                    {
                        sb.Append(",");
                    }
                    sb.AppendLine(subbox.toJson());
                    first = false;
                }
            }
            sb.Append("]");

            sb.Append("}");
            return sb.ToString();
        }

        public string Json
        {
            get { return toJson(); }
        }
    }


    public class UsrUnitBox
    {
        //
        // コンストラクタ
        //
        public UsrUnitBox()
        {
        }

        /// <summary>
        /// Ignores its input.
        /// </summary>
        public void loadJson(Dictionary<string, object> json)
        {
        }

        /// <summary>
        /// Always returns "{}".
        /// </summary>
        public string toJson()
        {
            var sb = new StringBuilder();
            sb.Append("{");
            sb.Append("}");
            return sb.ToString();
        }

        public string Json
        {
            get { return toJson(); }
        }
    }
}
