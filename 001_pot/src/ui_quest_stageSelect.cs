using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The stage list of the old quest screen: one stage icon for each stage of sheet 1, locked past
/// the player's progress, open at it and cleared before it, in a column that the finger scrolls.
/// A tap on an icon that is not locked selects it, fades the background out for the map list and
/// raises onTapedEvent with the stage id; SbfPhase fades the background back in.
/// </summary>
public class ui_quest_stageSelect : Control {

	public enum StageBackFadePhase {
		none,
		hide,
		show,
	}

	[SerializeField]
	private GameObject stageIconPrefab;
	[SerializeField]
	private Transform origin;
	[SerializeField]
	private SpriteRenderer back;

	// アイコンの間隔と、背景のフェード時間
	const float ICON_DISTANCE = 8.0f;
	const float FADE_TIME = 0.3f;

	private List<stageIcon> icons = new List<stageIcon>();
	private stageIcon selected;
	private StageBackFadePhase sbf_phase = StageBackFadePhase.none;

	/// <summary>
	/// The look of the selected icon.
	/// </summary>
	public stageIcon.eState SelectIcon {
		set {
			if (selected != null) {
				selected.state = value;
			}
		}
	}

	public StageBackFadePhase SbfPhase {
		set { sbf_phase = value; }
	}

	public void init() {
		int advance = pot.UsrData.Status.QuestAdvance.GetAdvanceStageNumber(1);
		Vector3 pos = Vector3.zero;
		foreach (pot.MstStageData stage in pot.MstData.LibraryQuestStage.StageData) {
			GameObject obj = Instantiate(stageIconPrefab) as GameObject;
			obj.transform.parent = origin;
			obj.transform.localPosition = pos;
			stageIcon icon = obj.GetComponent<stageIcon>();
			icon.stageId = stage.StageID;
			if (stage.StageID < advance) {
				icon.state = stageIcon.eState.clear;
			} else if (stage.StageID == advance) {
				icon.state = stageIcon.eState.open;
			} else {
				icon.state = stageIcon.eState.locked;
			}
			icon.onTapedEvent = icon_onTaped;
			icon.controlOnMoved = onMoved;
			icons.Add(icon);
			pos.y -= ICON_DISTANCE;
		}
	}

	private stageIcon find(int stage_id) {
		return icons.Find(a => a.stageId == stage_id);
	}

	/// <summary>
	/// Scrolls the column so that the stage's icon stands at the top.
	/// </summary>
	public void scrollByStageID(int stage_id) {
		int index = icons.IndexOf(find(stage_id));
		if (index < 0) {
			return;
		}
		Vector3 pos = origin.localPosition;
		pos.y = ICON_DISTANCE * index;
		origin.localPosition = pos;
	}

	public void selectByStageID(int stage_id) {
		selected = find(stage_id);
	}

	private void icon_onTaped(Control sender, int stage_id, int status) {
		stageIcon icon = find(stage_id);
		if (icon == null || icon.state == stageIcon.eState.locked) {
			return;
		}
		selected = icon;
		sbf_phase = StageBackFadePhase.hide;
		if (onTapedEvent != null) {
			onTapedEvent(sender, stage_id, status);
		}
	}

	public override void onMoved(Control sender, Vector2 pos, Vector2 dif) {
		Vector3 p = origin.localPosition;
		p.y = Mathf.Clamp(p.y + dif.y, 0, ICON_DISTANCE * Mathf.Max(0, icons.Count - 1));
		origin.localPosition = p;
		base.onMoved(sender, pos, dif);
	}

	public override void onUpdate() {
		if (sbf_phase == StageBackFadePhase.none) {
			return;
		}
		Color c = back.color;
		float step = Time.deltaTime / FADE_TIME;
		c.a = (sbf_phase == StageBackFadePhase.show) ? Mathf.Min(1.0f, c.a + step) : Mathf.Max(0.0f, c.a - step);
		back.color = c;
		if (c.a <= 0.0f || c.a >= 1.0f) {
			sbf_phase = StageBackFadePhase.none;
		}
	}
}
