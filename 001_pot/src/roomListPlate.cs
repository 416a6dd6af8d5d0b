/*
 * One row in the room list. It shows the owner's name and rank, the recruit type, the minimum
 * rank, the map and the open slots, plus a single card for the first party unit. The OK button is
 * exposed for callers to wire up. As in memberPlate, each Init method switches between the blank
 * and joined plates.
 */
using UnityEngine;
using MiniJSON;
using pot;

public class roomListPlate : Control {

	[SerializeField]
	GameObject blankPlate;
	[SerializeField]
	GameObject joinedPlate;
	[SerializeField]
	CardPrefab card;
	[SerializeField]
	TextMesh playerName;
	[SerializeField]
	TextMesh playerRank;
	[SerializeField]
	TextMesh recruitType;
	[SerializeField]
	TextMesh joinLevelNum;
	[SerializeField]
	TextMesh mapNumber;
	[SerializeField]
	TextMesh remainMember;
	[SerializeField]
	TextButton okButton;

	RoomInfo roomInfo;
	public RoomInfo RoomInfo
	{
		get { return roomInfo; }
		set { roomInfo = value; }
	}

	public string PlayerName
	{
		get
		{
			return playerName.text;
		}
		set
		{
			playerName.text = value;
		}
	}

	public string PlayerRank
	{
		get
		{
			return playerRank.text;
		}
		set
		{
			playerRank.text = value;
		}
	}
	public string RecruitType
	{
		get
		{
			return recruitType.text;
		}
		set
		{
			recruitType.text = value;
		}
	}

	public string JoinLevelNum
	{
		get
		{
			return joinLevelNum.text;
		}
		set
		{
			joinLevelNum.text = value;
		}
	}

	public string MapNumber
	{
		get
		{
			return mapNumber.text;
		}
		set
		{
			mapNumber.text = value;
		}
	}

	public string RemainMember
	{
		get
		{
			return remainMember.text;
		}
		set
		{
			remainMember.text = value;
		}
	}

	public TextButton OkButton
	{
		get
		{
			return okButton;
		}
	}

	public MultiRoomListData RoomListData { get; set; }

	void Awake()
	{
	}

	/// <summary>
	/// Same flow as memberPlate.InitRoom; without the "PlayerInfo" property the card is shown
	/// blank.
	/// </summary>
	public void InitRoom(string playerName, RoomInfo roomInfo)
	{
		var prop = roomInfo.customProperties;
		UsrMultiPlayerInfo playerInfo = null;
		if (prop.ContainsKey("PlayerInfo"))
		{
			Debug.Log(prop["PlayerInfo"]);
			var json = Json.Deserialize(prop["PlayerInfo"] as string) as System.Collections.Generic.Dictionary<string, object>;
			playerInfo = new pot.UsrMultiPlayerInfo(json);
			Debug.Log(playerInfo.Json);
		}
		if (playerInfo != null)
			InitJoin(playerInfo);
		else
			card.Blank();


		// The plate switch comes after InitJoin, and the name is set after it, so the passed-in
		// name overrides the one from the JSON.
		joinedPlate.SetActive(true);
		blankPlate.SetActive(false);
		PlayerName = playerName;

		this.roomInfo = roomInfo;
	}

	public void InitRoom(MultiRoomListData roomData)
	{
		joinedPlate.SetActive(true);
		blankPlate.SetActive(false);
		PlayerName = roomData.OwnerPlayerData.Name;
		PlayerRank = string.Format("Rank {0}", roomData.OwnerPlayerData.Rank);
		// The label reads "friends only" when IsFriend is set and "no restriction" otherwise.
		RecruitType = roomData.IsFriend ? "フレンドのみ" : "制限無し";
		// Shows the rank requirement followed by "or above", e.g. Rank 10 gives "10以上".
		JoinLevelNum = roomData.Rank + "以上";
		// MstData splits the reference map ID into a stage number and a map number; stage 2, map 5
		// would show "MAP 2-5".
		int world = MstData.ReferenceMapIdConvertStageNumber(roomData.ReferenceMapID);
		int map = MstData.ReferenceMapIdConvertMapNumber(roomData.ReferenceMapID);
		MapNumber = "MAP " + world + "-" + map;
		// Open slots are 3 minus filled guest slots; JoinParty 1 gives "あと2人" (two more), and the
		// range is 0 to 3.
		RemainMember = "あと" + (3 - roomData.JoinParty) + "人";

		var body = roomData.OwnerPlayerData.Party;
		// Only the first unit is shown; an empty party or a null first unit shows a blank card.
		if (0 < body.Length && body[0] != null)
			card.Init(body[0]);
		else
			card.Blank();

		RoomListData = roomData;
	}

	public void InitJoin(string playerName)
	{
		joinedPlate.SetActive(true);
		blankPlate.SetActive(false);
		PlayerName = playerName;
	}

	public void InitJoin(pot.UsrMultiPlayerInfo playerInfo)
	{
		joinedPlate.SetActive(true);
		blankPlate.SetActive(false);
		PlayerName = playerInfo.PlayerName;
		playerRank.text = "Rank "+playerInfo.Rank.ToString();

        var body = playerInfo.Party.Units;
        // There is no length check here, so Party.Units must have at least one entry.
        if (body[0] != null)
            card.Init(body[0]);
        else
            card.Blank();
    }

	public void InitBlank()
	{
		joinedPlate.SetActive(false);
		blankPlate.SetActive(true);
        card.Blank();
    }
}
