/*
 * Holds a network room reference and shows a player name on a text label.
 */
using UnityEngine;
using MiniJSON;
using pot;

public class roomPanel : Control {

	[SerializeField]
	TextMesh playerName;

	RoomInfo roonInfo;
	public RoomInfo RoomInfo
	{
		get { return roonInfo; }
		set { roonInfo = value; }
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


}
