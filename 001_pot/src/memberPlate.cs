/*
 * Shows one party-member slot as either a blank plate or a joined plate with name, rank and four
 * unit cards. Each Init method switches which of the two plate objects is active. InitRoom takes a
 * network RoomInfo and reads a JSON "PlayerInfo" custom property, or takes a MultiRoomListData and
 * uses its owner's data. InitBlank resets the plate to empty.
 */
using UnityEngine;
using MiniJSON;
using pot;
using System;

public class memberPlate : Control {

	[SerializeField]
	GameObject blankPlate;
	[SerializeField]
	GameObject joinedPlate;
	[SerializeField]
	CardPrefab[] card;
	[SerializeField]
	TextMesh playerName;
	[SerializeField]
	TextMesh playerRank;

	[SerializeField]
	BackgroundPanels backgroundPanels;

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

	public MultiRoomListData RoomListData { get; set; }

	void Awake()
	{
	}

	/// <summary>
	/// InitJoin runs before PlayerName is assigned, so the name passed in here replaces the name
	/// read from the JSON.
	/// </summary>
	public void InitRoom(string playerName, RoomInfo roomInfo)
	{
		var prop = roomInfo.customProperties;
		UsrMultiPlayerInfo playerInfo = null;
		if (prop.ContainsKey("PlayerInfo"))
		{
			Debug.Log(prop["PlayerInfo"]);
			// Json.Deserialize must give an object for this to work: a non-string property or a
			// non-object JSON value becomes null and is then passed to the UsrMultiPlayerInfo
			// constructor.
			var json = Json.Deserialize(prop["PlayerInfo"] as string) as System.Collections.Generic.Dictionary<string, object>;
			playerInfo = new pot.UsrMultiPlayerInfo(json);
			Debug.Log(playerInfo.Json);
		}
		// Skipped when the property is absent, as playerInfo is then null.
		if (playerInfo != null)
			InitJoin(playerInfo);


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
		playerRank.text = string.Format("Rank {0}", roomData.OwnerPlayerData.Rank);

		// The card array needs at least four entries; slots past the owner's Party length, or
		// holding null, are shown blank.
		for (int i = 0; i < 4; ++i)
		{
			if (i < roomData.OwnerPlayerData.Party.Length && roomData.OwnerPlayerData.Party[i] != null)
				card[i].Init(roomData.OwnerPlayerData.Party[i]);
			else
				card[i].Blank();
		}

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

         // Unlike the room-list overload, this loop has no length check, so Party.Units must have
         // at least four entries.
         for (int i = 0; i < 4; ++i)
        {
            if (playerInfo.Party.Units[i] != null)
                card[i].Init(playerInfo.Party.Units[i]);
            else
                card[i].Blank();
        }
}

	public void InitBlank()
	{
		joinedPlate.SetActive(false);
		blankPlate.SetActive(true);
        for (int i = 0; i < 4; ++i)
        {
            card[i].Blank();
        }
    }


	public enum PanelType
	{
		HostSelectNormal,
		HostSelectSelected,
		RoomHost,
		RoomGuest,
	}


	public void SetBackgroundPanel(PanelType type)
	{
	}


	[Serializable]
	class BackgroundPanels
	{
		public void HideAllPanel()
		{
		}
	}
}
