using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// The quest selection of ui_quest: one island (StageScene) for each stage of the sheet, in a row
/// that the finger scrolls, the stages past noLockStage under their rock; the map select
/// (MapSelectScene) of the open stage, whose captions choose a map and whose button hands the
/// chosen map's reference id to onSelect; and the leader standing on the open island. A tap on
/// another open island opens its map select.
/// </summary>
public class UiQuestPrefab : MonoBehaviour {

	/// <summary>
	/// What the selection opens with; by default the player's progress on the sheet and the quest
	/// that was last chosen there.
	/// </summary>
	public class CreateArgument {
		public int sheet_id;
		// 岩のない最後のステージ番号
		public int noLockStage;
		// 開いておくステージ番号と、選んでおくマップ番号（1から）
		public int open_stage_number;
		public int open_map_number;
		// 進行済みの参照マップID（これより先のマップは選べない）
		public int adv_r_map_id;

		public CreateArgument(int sheet_id) {
			this.sheet_id = sheet_id;
			noLockStage = UsrData.Status.QuestAdvance.GetAdvanceStageNumber(sheet_id);
			open_stage_number = UsrData.LocalSettings.LibraryQuestPlayData.GetLastStageNumber(sheet_id);
			open_map_number = UsrData.LocalSettings.LibraryQuestPlayData.GetLastMapNumber(sheet_id);
			adv_r_map_id = UsrData.Status.QuestAdvance.GetAdvance_rMapId(sheet_id);
		}
	}

	public delegate void SelectEvent(int r_map_id);

	[SerializeField]
	private GameObject stageScenePrefab;
	[SerializeField]
	private GameObject mapSelectScenePrefab;
	[SerializeField]
	private Transform stage_origin;
	[SerializeField]
	private CharaSprite leader;

	// 島の間隔
	const float STAGE_DISTANCE = 30.0f;

	private CreateArgument arg;
	private SelectEvent onSelect;
	private List<StageScene> stage_list = new List<StageScene>();
	private List<StageGroupData> stage_data_list = new List<StageGroupData>();
	private StageGroupData open_stage;
	private MapSelectScene map_select;

	public static UiQuestPrefab show(GameObject prefab, CreateArgument arg, int supportMstId, SelectEvent select_event) {
		GameObject obj = Instantiate(prefab) as GameObject;
		UiQuestPrefab com = obj.GetComponent<UiQuestPrefab>();
		com.Init(arg, supportMstId, select_event);
		return com;
	}

	public void Init(CreateArgument arg, int supportMstId, SelectEvent select_event) {
		this.arg = arg;
		this.onSelect = select_event;

		List<StageGroupData> stages = MstData.LibraryStageManagementData.getStageList(arg.sheet_id);
		if (stages != null) {
			for (int i = 0; i < stages.Count; i++) {
				StageScene scene = StageScene.show(stageScenePrefab, stages[i], stages[i].StageNumber > arg.noLockStage, false);
				scene.transform.parent = stage_origin;
				scene.transform.localPosition = new Vector3(STAGE_DISTANCE * i, 0, 0);
				scene.ButtonId = stages[i].StageNumber;
				scene.TapControlOnTapedEvent = stage_onTaped;
				scene.TapControlOnMoved = stage_onMoved;
				stage_list.Add(scene);
				stage_data_list.Add(stages[i]);
			}
		}

		leader.ResSprite = RuntimeData.GetUnitSprite(supportMstId);
		leader.AnimId = ResUnitSprite.EAnim.STAND_R_ANIM;

		OpenStage(arg.open_stage_number, arg.open_map_number - 1);
	}

	/// <summary>
	/// Opens the map select of a stage with the map of that index chosen (a locked one gives the
	/// last open map), and scrolls its island to the middle.
	/// </summary>
	private void OpenStage(int stage_number, int map_indent) {
		int index = stage_data_list.FindIndex(a => a.StageNumber == stage_number);
		if (index < 0) {
			return;
		}
		if (map_select != null) {
			map_select.reset();
			Destroy(map_select.gameObject);
		}
		open_stage = stage_data_list[index];
		map_select = MapSelectScene.show(mapSelectScenePrefab, open_stage, map_onTaped, map_indent, arg.adv_r_map_id);
		map_select.transform.parent = transform;
		map_select.AdvButton.onTapedEvent = adv_onTaped;
		map_select.AnimeState = MapSelectScene.eStatus.rightShow;
		map_select.updateShow(map_select.NowSelectMapId);

		Vector3 pos = stage_origin.localPosition;
		pos.x = -STAGE_DISTANCE * index;
		stage_origin.localPosition = pos;
		leader.transform.parent = stage_list[index].transform;
		leader.transform.localPosition = new Vector3(0, 0, -1);
	}

	private void stage_onTaped(Control sender, int stage_number, int status) {
		if (stage_number > arg.noLockStage || (open_stage != null && open_stage.StageNumber == stage_number)) {
			return;
		}
		OpenStage(stage_number, 0);
	}

	// 島の列を指で左右に送る
	private void stage_onMoved(Control sender, Vector2 pos, Vector2 dif) {
		Vector3 origin = stage_origin.localPosition;
		origin.x = Mathf.Clamp(origin.x + dif.x, -STAGE_DISTANCE * (stage_list.Count - 1), 0);
		stage_origin.localPosition = origin;
	}

	private void map_onTaped(Control sender, int map_indent, int status) {
		map_select.updateShow(map_indent);
	}

	private void adv_onTaped(Control sender, int id, int status) {
		onSelect(open_stage.Data[map_select.NowSelectMapId].ReferenceMapID);
	}

	public void onUpdate() {
		leader.doUpdateSprite(Time.deltaTime);
		if (map_select != null) {
			map_select.doUpdate();
		}
	}
}
