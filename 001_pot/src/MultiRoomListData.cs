/*
 * Turns JSON-API room-list records into typed properties. It also holds a unit record read only
 * from string fields. Room numbers may come as strings or as numbers, and GetLong and GetInt
 * accept either form. The owner's nested record goes to MultiPlayerData. JoinParty is worked out
 * from the three guest slots rather than read directly.
 */
using System;
using System.Collections.Generic;

public class MultiRoomListData
{
	/// <summary>
	/// 初期化に使用するデフォルトコンストラクタ
	/// </summary>
	public MultiRoomListData() {}

	/// <summary>
	/// Json-APIのデータで初期化
	/// </summary>
	/// <param name="data">Json-APIのデータ</param>
	public MultiRoomListData(Dictionary<string, object> data)
	{
		// Every key is read with the dictionary indexer, so a missing key throws
		// KeyNotFoundException; all of these keys, plus join_id1 to join_id3 and owner, must be
		// present.
		RoomID               = GetLong(data["room_id"]);
		OwnerPlayerID        = GetLong(data["owner_id"]);
		GameID               = GetLong(data["game_id"]);
		Status               = GetInt(data["status"]);
		Rank                 = GetInt(data["rank"]);
		// The flags arrive as integers and only exactly 1 counts as true, so 2 or -1 both give
		// false.
		IsFriend             = GetInt(data["friend"]) == 1;
		IsPassword           = GetInt(data["pin"]) == 1;
		ReferenceMapID       = GetInt(data["r_map_id"]);
		JoinParty            = 0;
        // Counts filled guest slots, so the result is from 0 to 3; for example join_id1=5,
        // join_id2=0, join_id3="7" gives JoinParty 2.
        for (var i = 1; i <= 3; i++)
        {
            string key = "join_id" + i;
            if (GetInt(data[key]) != 0)
                JoinParty++;
        }

		// The owner value must be a nested dictionary; any other type becomes null through "as"
		// before it reaches MultiPlayerData.
		OwnerPlayerData      = new MultiPlayerData(data["owner"] as Dictionary<string, object>);
	}

	/// <summary>
	/// ルームのID
	/// </summary>
	public long RoomID { get; set; }

	/// <summary>
	/// 人を集めているプレイヤーのID
	/// </summary>
	public long OwnerPlayerID { get; set; }

	/// <summary>
	/// GameID
	/// </summary>
	public long GameID { get; set; }

	/// <summary>
	/// Status
	/// </summary>
	public int Status { get; set; }

	/// <summary>
	/// リクエストレベル
	/// </summary>
	public int Rank { get; set; }

	/// <summary>
	/// フレンドのみ
	/// </summary>
	public bool IsFriend { get; set; }

	/// <summary>
	/// パスワードが有る
	/// </summary>
	public bool IsPassword { get; set; }

	/// <summary>
	/// マップID
	/// </summary>
	public int ReferenceMapID { get; set; }

	/// <summary>
	/// 現在の参加人数
	/// </summary>
	public int JoinParty { get; set; }

	/// <summary>
	/// プレイヤーのデータ
	/// </summary>
	public MultiPlayerData OwnerPlayerData { get; set; }

	/// <summary>
	/// Json-API用関数。Long型に変換
	/// </summary>
	/// <param name="obj">文字列か、Sqlite.Int64型の数値</param>
	/// <returns>Int64型に変換された値</returns>
	long GetLong(object obj)
	{
		// Strings go through Int64.Parse, which throws on non-numeric or out-of-range text; other
		// values go through Convert.ToInt64, which turns null into 0.
		if (obj is string)
			return Int64.Parse(obj as string);
		else
			return System.Convert.ToInt64(obj);
	}

	/// <summary>
	/// Json-API用関数。Int32型に変換
	/// </summary>
	/// <param name="obj">文字列か、Sqlite.Int64型の数値</param>
	/// <returns>Int32型に変換された値</returns>
	int GetInt(object obj)
	{
		// A value outside the Int32 range throws OverflowException on both paths instead of being
		// truncated.
		if (obj is string)
			return int.Parse(obj as string);
		else
			return System.Convert.ToInt32(obj);
	}
}

/// <summary>
/// Every field must arrive as a string: "as string" turns a boxed number into null, and Parse then
/// throws ArgumentNullException.
/// </summary>
public class MultiUnitData
{
        public MultiUnitData()
        {
        }
	public MultiUnitData(Dictionary<string, object> data)
	{
		ID                 = Int64.Parse(data["id"] as string);
		PuppetID           = Int64.Parse(data["puppet_id"] as string);
		Level              = int.Parse(data["level"] as string);
		Experience         = int.Parse(data["exp"] as string);
		SoulChip           = int.Parse(data["soul_chip"] as string);
		Evolution          = int.Parse(data["evolution"] as string);
		LimitOver          = int.Parse(data["limitover"] as string);
		ClassChangeCount   = int.Parse(data["cc"] as string);
		InheritAttack      = int.Parse(data["inherit_atk"] as string);
		InheritDefence     = int.Parse(data["inherit_def"] as string);
		InheritMagicDefence= int.Parse(data["inherit_magic_def"] as string);
		// DateTime.Parse reads the text using the current culture.
		InsertDate         = DateTime.Parse(data["date_insert"] as string);
	}

	public long ID { get; set; }

	public long PuppetID { get; set; }

	public int Level { get; set; }

	public int Experience { get; set; }

	public int SoulChip { get; set; }

	public int Evolution { get; set; }

	public int LimitOver { get; set; }

	public int ClassChangeCount { get; set; }

	public int InheritAttack { get; set; }

	public int InheritDefence { get; set; }

	public int InheritMagicDefence { get; set; }

	public DateTime InsertDate { get; set; }
}
