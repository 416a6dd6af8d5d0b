/*
 * Holds the units obtained by one summon, together with when it happened and its gacha kind.
 * loadJson fills the unit array from a server payload, and random builds a local result from
 * freshly generated units. toJson writes the date and units back out as JSON text.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

namespace pot
{
    public class UsrSummonResult
    {
        #region メンバ変数
        private DateTime date;
        private UsrUnitData[] unit;
		private GachaKind gacha_kind;
        #endregion

        #region ゲッタ、セッタ
        public DateTime Date
        {
            get { return date; }
        }

        public UsrUnitData[] Units
        {
            get { return unit; }
            set { unit = value; } // サーバーから確定していないのにuser情報が来るため、ゲットが済んだら上書きする.
        }

		public GachaKind GachaKind
		{
			get{ return gacha_kind; }
		}
        #endregion


        #region コンストラクタ
        /// <summary>
        /// Leaves date at its default and unit null. toJson copes with the null array by leaving
        /// out "unit".
        /// </summary>
        public UsrSummonResult()
        {
        }

        public UsrSummonResult(Dictionary<string, object> json)
        {
            loadJson(json);
        }
        #endregion

        #region Json 関連
        /**
         * ガチャ結果のセット
         */ 
        public void loadJson(Dictionary<string, object> json)
        {
            var list = new List<UsrUnitData>();

			// A "puppet" list takes precedence, and "unit" is read only when "puppet" is absent.
			// In that case "unit" must exist or the lookup throws KeyNotFoundException.
			if (json.ContainsKey ("puppet")) {
				var jPuppet = json ["puppet"] as List<object>;
				foreach (Dictionary<string, object> obj in jPuppet) {
					UsrUnitData data = new UsrUnitData(obj);
					// Logs each puppet's master-data name as it is parsed.
					Debug.Log(data.MstUnitData.Name);
					list.Add (data);
				}
			} else {
				var jUnit = json ["unit"] as List<object>;
				foreach (Dictionary<string, object> obj in jUnit) {
					UsrUnitData data = new UsrUnitData(obj);
					list.Add (data);
				}
			}

            this.unit = list.ToArray();
        }

        /**
         * ガチャ結果のJson形式での出力
         */
        public string toJson()
        {
            var sb = new StringBuilder();
            sb.Append("{");

            // The date is written as a quoted string.
            sb.AppendFormat("\"date\":\"{0}\"",date.ToString("yyyy-MM-dd HH:mm:ss"));

            // The unit array is left out when it is null or empty, which gives just
            // {"date":"..."}. The gacha kind is never written.
            if (unit != null && unit.Length > 0){
                sb.Append(",\"unit\":[");
                bool first = true;
                foreach (var x in unit)
                {
                    if (!first)
                    {
                        sb.Append(',');
                    }

                    sb.Append(x.toJson());
                    first = false;
                }
                sb.Append("]");
            }
						

            sb.Append("}");

            return sb.ToString();
        }

        public string Json
        {
            get { return toJson(); }
        }
        #endregion

        /// <summary>
        /// Builds num random units of the given rarity for Env.PlayerID and stamps them with the
        /// current time from ui_root. A num of zero or less yields an empty array.
        /// </summary>
        public static UsrSummonResult random(int num, RarityKind kind,GachaKind gKind = GachaKind.nomal)
        {
            UsrSummonResult ret = new UsrSummonResult();

            ret.date = ui_root.instance.GetNowTime();
			ret.gacha_kind = gKind;

            List<UsrUnitData> castList = new List<UsrUnitData>();
            for (int i = 0; i < num; i++)
            {
                UsrUnitData chara = UsrUnitData.random(Env.PlayerID, kind);
                castList.Add(chara);
            }
            ret.unit = castList.ToArray();

            return ret;
        }
    }

}
