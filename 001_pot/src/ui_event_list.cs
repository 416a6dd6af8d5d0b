using UnityEngine;
using pot;

/// <summary>
/// The maps of the event stage that the game request names, one label each in a scrolling list.
/// A tap makes the event game of that map and goes on to the helper select; back returns to the
/// stage list.
/// </summary>
public class ui_event_list : ui_template
{
	[SerializeField]
	private ScrollPane scroll;

	[SerializeField]
	private GameObject stageLabel;

	protected override bool onLoad()
	{
		RuntimeData.requestLoadBundle("quest");
		StartCoroutine(RuntimeData.loadResource());
		return true;
	}

	protected override bool onLoading()
	{
		return !RuntimeData.isLoading;
	}

	protected override bool onInit()
	{
		title = global::commonButtons.eState.quest_map;

		MstStageData stage = MstData.LibraryQuestStage.getStage(UsrData.GameRequest.StageID);
		// Labels stack downward 7.8 apart from 4.3 below the scroll top, as in the stage list.
		float initPos = scroll.top - 4.3f;
		foreach (MstMapData map in stage.MapData)
		{
			GameObject go = (GameObject)GameObject.Instantiate(stageLabel, Vector3.zero, Quaternion.identity);
			go.transform.parent = scroll.client;
			go.transform.localPosition = new Vector3(0.0f, initPos, 0.0f);
			global::stageLabel el = go.GetComponent<global::stageLabel>();
			el.Text = map.Title;
			el.mark = global::stageLabel.MarkKind.None;
			el.StageID = map.StageID;
			el.MapID = map.MapID;
			el.stamina = map.Stamina;
			el.wave = map.MapSelectEncountNum;
			el.Id = map.MapID;
			el.onTapedEvent = onTaped;
			initPos -= 7.8f;
		}
		scroll.updateBounds();

		return base.onInit();
	}

	private void onTaped(Control sender, int map_id, int status)
	{
		int stage_id = UsrData.GameRequest.StageID;
		UsrData.createEventGame(MstData.OldConvertReferenceMapId(map_id, stage_id), stage_id, map_id);
		fadeToEnd("ui_quest_friend_select");
	}
}
