using System.Collections.Generic;
using UnityEngine;
using pot;

/// <summary>
/// The quest of the room that the host opens (scene "ui_multi_quest_select", after ui_multi_top's
/// host settings): one row for each quest map that the host has cleared, its Id the map's
/// reference map id. A tap takes that map into the room and goes on to the party and the room
/// (ui_multi_party_select).
/// </summary>
public class ui_multi_quest_select : ui_template
{
	[SerializeField]
	private GameObject rowPrefab;

	[SerializeField]
	private ScrollPane scroll;

	private List<TextButton> rows = new List<TextButton>();

	protected override bool onInit()
	{
		foreach (UsrStageClearData clear in UsrData.StageClear.Data.Values)
		{
			MstStageManagementData map = MstData.LibraryStageManagementData.Get(clear.MapID);
			if (!clear.isCleared || map == null || map.SheetId == (int)StageSheetId.tutorial)
			{
				continue;
			}
			TextButton row = (Instantiate(rowPrefab) as GameObject).GetComponent<TextButton>();
			row.transform.parent = scroll.client;
			row.transform.localPosition = new Vector3(0, -8 * rows.Count, 0);
			row.Id = clear.MapID;
			row.name = clear.MapID.ToString();
			row.Text = string.Format("MAP {0}-{1} {2}", MstData.ReferenceMapIdConvertStageNumber(clear.MapID), MstData.ReferenceMapIdConvertMapNumber(clear.MapID), MstData.LibraryQuestStage.getMap(map.MapId).Title);
			row.onTapedEvent = row_onTaped;
			rows.Add(row);
		}
		scroll.updateBounds();
		return base.onInit();
	}

	private void row_onTaped(Control sender, int id, int status)
	{
		MultiRoomListData room = UsrData.MultiRoom;
		room.ReferenceMapID = id;
		UsrData.selectMultiRoom(room);
		fadeToEnd("ui_multi_party_select");
	}
}
