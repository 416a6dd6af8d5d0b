/*
 * Debug scene that lists every quest stage as a tappable label in a scroll pane. onInit builds one
 * label per stage from collectStages. A tap creates an event game for that stage and fades to the
 * dbg_all_map scene. onUpdate swaps the telop text whenever the bar finishes a loop.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using pot;

public class dbg_all_stage : ui_template
{
    [SerializeField]
    private Control scroll_view;

    [SerializeField]
    private GameObject dialog_prefab;

    [SerializeField]
    private ScrollPane scroll;

    [SerializeField]
    private GameObject stageLabel;

    [SerializeField]
	private TextMesh clip_text;

    private DollSurplusDialog doll_surplus_dialog;

	public TextMesh ClipText { get { return this.clip_text; } }

    protected override bool onInit()
	{
        DollSurplusCheck(dialog_prefab, out doll_surplus_dialog);

		root.telopBar.Text = MstData.LibraryTelopData.GetTelopData(MstLibraryTelopData.SecenKind.Event).Sentence;
		shortcutBar.selected = ShortcutBar.eItem.home;

		List<MstStageData> sstock = collectStages();
		// Labels are stacked downward from 4.3 below the pane top in steps of 7.8, so the third
		// stage sits at top - 19.9.
		float initPos = scroll.top - 4.3f;
        foreach (var sdata in sstock)
		{
			GameObject go = (GameObject)GameObject.Instantiate(stageLabel, Vector3.zero, Quaternion.identity);
			go.transform.parent = scroll.client;
			go.transform.localPosition = new Vector3(0.0f, initPos, 0.0f);
			global::stageLabel el = go.GetComponent<global::stageLabel>();
			el.Text = string.Format("{0}.{1}", sdata.StageID, sdata.Title);
			el.mark = global::stageLabel.MarkKind.None;
			el.StageID = sdata.StageID;
			el.onTapedEvent = onTaped;
			el.Id = sdata.StageID;
			initPos -= 7.8f;
		}
		// Bounds are recomputed once, after all labels are parented, so the scroll range covers
		// the whole list.
		scroll.updateBounds();

		return base.onInit();
	}
	
	/// <summary>
	/// Virtual so subclasses can narrow the list; this default copies every stage in StageData
	/// order.
	/// </summary>
	protected virtual List<MstStageData> collectStages()
	{
		return MstData.LibraryQuestStage.StageData.Where(u=>true).ToList<MstStageData>();
	}

    protected override bool onUpdate ()
	{
		if(root.telopBar.LoopChange){
			root.telopBar.Text = MstData.LibraryTelopData.GetTelopData(MstLibraryTelopData.SecenKind.Summon).Sentence;
		}

        DollSurplusDialogUpdate(doll_surplus_dialog);

        return base.onUpdate();
    }

	private void onTaped(Control sender, int id, int status)
    {
        UsrData.createEventGame(1, id, 0);
        fadeToEnd("dbg_all_map");
    }
};
