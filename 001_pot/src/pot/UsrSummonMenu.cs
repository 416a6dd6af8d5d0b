/*
 * Parses a summon-menu JSON payload into gacha entries keyed by ID. UsrSummonMenu.loadJson walks
 * the "summon" list and builds one UsrSummonMenuItem per element. Each item reads its prices,
 * rarity, period and optional texts, and builds a UsrSummonCharaInfo for every element of its
 * "chara_intro" list. Callers can read every property of an item, but FreeCount is the only one
 * they can overwrite.
 */
namespace pot
{
	using System;
	using System.Collections.Generic;
	using System.IO;

	public class UsrSummonMenuItem
	{
		/**
		 * メンバ変数
		 */
		private int		 gacha_id;
		private string   name;
		private string   content;
		private int      holystone;
		private int      rareticket;
		private int      gachapoint;
		private int      rarity;
		private int		 free;
		/// <summary>
		/// Start defaults to the latest possible time and end to the earliest, so an item whose
		/// JSON lacks both keys has a start after its end.
		/// </summary>
		private DateTime starttime = DateTime.MaxValue;
		private DateTime endtime = DateTime.MinValue;
		private string	 description = "";
		private string	 titleimgname = "";						// タイトル画像
		/// <summary>
		/// Stays null only until loadJson runs. After any load it is a fresh list, which is empty
		/// when the JSON has no "chara_intro".
		/// </summary>
		private List<UsrSummonCharaInfo> charaintro = null;		// キャラクター情報

		/**
		 * ガチャID
		 * (getter)
		 */
		public int GachaID {
			get { return this.gacha_id; }
		}

		/**
		 * ガチャ名
		 * (getter)
		 */
		public string Name {
			get { return this.name; }
		}

		/**
		 * 画像名
		 * (getter)
		 */
		public string Content {
			get { return this.content; }
		}

		/**
		 * 魔法石価格
		 * (getter)
		 */
		public int Stone {
			get { return this.holystone; }
		}

		/**
		 * 召喚チケット
		 * (getter)
		 */
		public int Ticket {
			get { return this.rareticket; }
		}

		/**
		 * 召喚ポイント
		 * (getter)
		 */
		public int GachaPoint {
			get { return this.gachapoint; }
		}

		/**
		 * 無料召喚回数
		 * (getter)
		 */
		public int FreeCount {
			get { return this.free; }
			// This is the only setter on the item, and the value it sets lasts until the next
			// loadJson reassigns it from "free".
			set { this.free = value; }
		}

		/**
		 * レアリティ(星の数
		 * (getter)
		 */
		public int Rarity {
			get { return this.rarity; }
		}

		/**
		 * 開始日時
		 * (getter)
		 */
		public DateTime StartTime {
			get { return this.starttime; }
		}

		/**
		 * 終了日時
		 * (getter)
		 */
		public DateTime EndTime {
			get { return this.endtime; }
		}

		/**
		 * 備考
		 * (getter)
		 */
		public string Description {
			get { return this.description; }
		}

		/**
		 * タイトル画像
		 * (getter)
		 */
		public string TitleImgName
		{
			get { return this.titleimgname; }
		}

		/**
		 * キャラクター情報
		 * (getter)
		 */
		public List<UsrSummonCharaInfo> CharaIntro
		{
			get { return this.charaintro; }
		}

		/**
		 * 入力値のセット
		 */
		public UsrSummonMenuItem(Dictionary<string, object> json)
		{
			this.loadJson(json);
		}

		/**
		 * 入力値のセット
		 * (json)
		 */
		public void loadJson(Dictionary<string, object> json)
		{
			// Each read passes the field's current value as the fallback argument of
			// JsonValue.get.
			this.gacha_id		= JsonValue.get<int>(json, "id", this.gacha_id);
			this.name			= JsonValue.get<string>(json, "name", this.name);
			// Keeps only the bare file name: for example "banner/summon_a.png" becomes "summon_a".
			this.content		= Path.GetFileNameWithoutExtension(JsonValue.get<string>(json, "content", this.content));
			this.holystone		= JsonValue.get<int>(json, "holystone", this.holystone);
			this.rareticket		= JsonValue.get<int>(json, "rareticket", this.rareticket);
			this.gachapoint     = JsonValue.get<int>(json, "gachapoint", this.gachapoint);
			this.free			= JsonValue.get<int>(json, "free", this.free);
			this.rarity			= JsonValue.get<int>(json, "rarity", this.rarity);
			this.starttime		= JsonValue.get<DateTime>(json, "starttime", this.starttime);
			this.endtime		= JsonValue.get<DateTime>(json, "endtime", this.endtime);
			// The field is reset before the key check, so reloading from JSON without
			// "description" clears the earlier text to an empty string rather than keeping it.
			this.description	= "";		// 備考
			if (json.ContainsKey("description")) {
				this.description = JsonValue.get<string> (json, "description", this.description);
			}
			// This uses the same reset-then-read pattern as the description, so a missing key
			// leaves an empty string.
			this.titleimgname	= "";		// タイトル画像名
			if(json.ContainsKey("title_img_name"))
			{
				this.titleimgname	= JsonValue.get<string>(json, "title_img_name", this.titleimgname);
			}
			// A new list replaces any earlier one on every load, so character entries never pile
			// up across reloads.
			this.charaintro = new List<UsrSummonCharaInfo> ();
			if (json.ContainsKey ("chara_intro")) {
				var jchara = json ["chara_intro"] as List<object>;
				// Each element must be a string-keyed dictionary, because the foreach casts every
				// element and throws InvalidCastException otherwise.
				foreach(Dictionary<string, object> obj in jchara)
				{
					UsrSummonCharaInfo data = new UsrSummonCharaInfo (obj);
					this.charaintro.Add (data);
				}
			}
		}

		/**
		 * ログ用組み込み
		 */
		public override string ToString ()
		{
			// Writes ten colon-separated fields, with both times cut to the minute. The
			// description, title image and character list are left out.
			return string.Format ("{0}:{1}:{2}:{3}:{4}:{5}:{6}:{7}:{8}:{9}",
				this.gacha_id,
				this.name,
				this.content,
				this.holystone,
				this.rareticket,
				this.gachapoint,
				this.free,
				this.rarity,
				this.starttime.ToString ("yyyy-MM-dd HH:mm"),
				this.endtime.ToString ("yyyy-MM-dd HH:mm")
			);
		}
	}

	// キャラクター情報
	public class UsrSummonCharaInfo
	{
		/**
		 * メンバ変数
		 */
		string img_name;
		int puppet_id;

		/**
		 * 入力値のセット
		 */
		public UsrSummonCharaInfo(Dictionary<string, object> json)
		{
			this.loadJson(json);
		}


		/**
		 * Getter
		 */
		public string ImgName
		{
			get { return this.img_name; }
		}

		/**
		 * Getter
		 */
		public int PuppetId
		{
			get { return this.puppet_id; }
		}

		/**
		 * 入力値のセット
		 * (json)
		 */
		public void loadJson(Dictionary<string, object> json)
		{
			// Fills the image name and puppet ID from one "chara_intro" element, passing the
			// current values as fallbacks.
			this.img_name		= JsonValue.get<string>(json, "img_name", this.img_name);
			this.puppet_id		= JsonValue.get<int>(json, "puppet_id", this.puppet_id);
		}
	}

	public class UsrSummonMenu
	{
		/**
		 * メンバ変数
		 */
		Dictionary<int, UsrSummonMenuItem> items;

		/**
		 * getter
		 */
		public Dictionary<int, UsrSummonMenuItem> Items {
			get { return this.items; }
		}


		// コンストラクタ
		//
		public UsrSummonMenu (Dictionary<string, object> json)
		{
			this.loadJson (json);
		}

		/**
		 * 入力値のセット
		 * (json)
		 */
		public void loadJson(Dictionary<string, object> json)
		{
			// The dictionary is rebuilt on every call, so items from an earlier load are dropped.
			// With no "summon" key the menu ends up empty.
			this.items = new Dictionary<int, UsrSummonMenuItem>();
			if (json.ContainsKey("summon")) {
				var jsummon = json ["summon"] as List<object> ;
				foreach(Dictionary<string, object> obj in jsummon)
				{
					UsrSummonMenuItem menu = new UsrSummonMenuItem(obj);
					// Duplicate IDs are allowed and the later entry replaces the earlier one, so
					// for two entries with ID 5 the second wins.
					if (this.items.ContainsKey(menu.GachaID))
					{
						this.items[menu.GachaID] = menu;
					}
					else
					{
						this.items.Add(menu.GachaID, menu);
					}
					// Every parsed entry is logged, including ones that a later duplicate
					// replaces.
					Logger.Log(menu);
				}
			}
		}

	}
}
