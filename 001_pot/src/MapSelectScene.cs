/*
 * Assembles the map-selection scene for a stage group: a princess speech dialog, a MapSelectFrame
 * and an achievement plate. All three are parented to objParent and tracked so reset can destroy
 * them. updateShow refreshes the dialog text, voice, background, plate and the frame's selection
 * for one map index. Open and close animations go through a requested state that AnimeState sets
 * and Update applies. Update maps that state to the animator's integer parameter and, on end,
 * invokes onCloseAnimeEvent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MapSelectScene : MonoBehaviour
{

    #region インスペクタ
    [SerializeField]
    private GameObject mapSelectFramePrefab;

    [SerializeField]
    private GameObject speechDialogPrefab;

    [SerializeField]
    private GameObject achievementPlatePrefab;

    [SerializeField]
    private TextButton button;
    public TextButton AdvButton
    {
        get { return button; }
    }

    [SerializeField]
    private SpriteRenderer back;

    [SerializeField]
    private Transform speechDialogPosition;

    [SerializeField]
    private Transform objParent;

    [SerializeField]
    private Animator animator;
    #endregion

    public enum eStatus
    {
        _none_,
        rightShow,
        leftShow,
        stay,
        rightClose,
        leftClose,
        end,
    }

    private eStatus _status;
    private eStatus _now_status;
    /// <summary>
    /// Each status maps to the animator's state integer: none 0, rightShow 1, leftShow 2, stay 3,
    /// rightClose 4, leftClose 5. The end status also uses 0 and then calls onCloseAnimeEvent,
    /// which must be assigned by then.
    /// </summary>
    private eStatus NowAnimeState
    {
        get { return _now_status; }
        set
        {
            _now_status = value;

            switch (_now_status)
            {
                case eStatus._none_:
                    animator.SetInteger("state", 0);
                    break;
                case eStatus.rightShow:
                    animator.SetInteger("state", 1);
                    break;
                case eStatus.leftShow:
                    animator.SetInteger("state", 2);
                    break;
                case eStatus.stay:
                    animator.SetInteger("state", 3);
                    break;
                case eStatus.rightClose:
                    animator.SetInteger("state", 4);
                    break;
                case eStatus.leftClose:
                    animator.SetInteger("state", 5);
                    break;
                case eStatus.end:
                    animator.SetInteger("state", 0);
                    onCloseAnimeEvent();
                    break;
            }
        }
    }

   

    /// <summary>
    /// Only records the request; the animator changes on the next Update. If this is set twice in
    /// one frame, the last value wins.
    /// </summary>
    public eStatus AnimeState
    {
        set
        {
            _status = value;
        }
    }

    void Update()
    {
        // Applying the state only on change stops the parameter from being rewritten and the close
        // callback from firing every frame.
        if (_status != _now_status)
        {
            NowAnimeState = _status;
        }
    }

	void animator_ShowEnd ()
	{
        AnimeState = eStatus.stay;
	}

	/// <summary>
	/// Requests end. On the next Update this resets the animator to 0 and fires onCloseAnimeEvent,
	/// after which isEnd is true.
	/// </summary>
	void animator_CloseEnd ()
	{
        AnimeState = eStatus.end;
	}
    #region アニメーション管理

    public delegate void CloseAnimeEvent();
    public CloseAnimeEvent onCloseAnimeEvent;

    public bool isEnd
    {
        get { return NowAnimeState == eStatus.end; }
    }

    /// <summary>
    /// Returns the frame's NowSelectMapIndent, which is an index into its caption list.
    /// </summary>
    public int NowSelectMapId
    {
        get { return map_select_frame.NowSelectMapIndent; }
    }


    public void scene_show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Destroys the tracked children before deactivating. scene_show only reactivates and does not
    /// rebuild them.
    /// </summary>
    public void scene_hide()
    {
        reset();
        gameObject.SetActive(false);
    }

    #endregion

    private SpeechDialog speech_dialog;
    private MapSelectFrame map_select_frame;
    private AchievementPlate achievement_plate;
    private pot.StageGroupData stage_group_data;
    private List<MapSelectFrame> map_select_frame_list = new List<MapSelectFrame>();

    private Control.Event save_taped_event;

    private List<GameObject> show_objects = new List<GameObject>();
    /// <summary>
    /// Places the instance at local (0.4, 6.0), keeping its z, before Init runs.
    /// </summary>
    public static MapSelectScene show(GameObject prefab, pot.StageGroupData sgd, Control.Event taped_event, int map_indent,int open_adv_map)
    {
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        
        //***毎回生成のため、仕様変更
        Vector3 position = obj.transform.localPosition;
        position.x = 0.4f;
        position.y = 6.0f;
        obj.transform.localPosition = position;


        MapSelectScene com = obj.GetComponent<MapSelectScene>();
        com.Init(sgd, taped_event, map_indent, open_adv_map);
        return com;
    }

    public void Init(pot.StageGroupData sgd, Control.Event taped_event, int map_indent,int open_adv_map)
    {

        this.stage_group_data = sgd;

        // Kept for MapSelectFrameAdd, which passes it to the frame, so it must be stored before
        // that call.
        this.save_taped_event = taped_event;
        Vector3 pos1 = speechDialogPosition.localPosition;

        //! 王子
        this.speech_dialog = SpeechDialog.showPrincess(speechDialogPrefab, String.Empty, true, false);
		this.speech_dialog.transform.parent = objParent;
        this.speech_dialog.transform.localPosition = pos1;
        this.show_objects.Add(this.speech_dialog.gameObject);

        MapSelectFrameAdd(sgd, map_indent, open_adv_map);


        //! 実績プレート
        Vector3 pos2 = new Vector3(21.1f, 5.75f, -0.3f);
        this.achievement_plate = AchievementPlate.show(achievementPlatePrefab);
		this.achievement_plate.transform.parent = objParent;
        this.achievement_plate.transform.localPosition = pos2;
        this.show_objects.Add(this.achievement_plate.gameObject);

    }

    /// <summary>
    /// Each call creates a new frame, points map_select_frame at it and tracks it. Earlier frames
    /// stay in show_objects until reset.
    /// </summary>
    public void MapSelectFrameAdd(pot.StageGroupData sgd, int map_indent,int open_adv_map)
    {
        Vector3 pos = new Vector3(-14.4f, -1.5f, -0.3f);
        this.map_select_frame = MapSelectFrame.show(mapSelectFramePrefab, sgd, this.save_taped_event, map_indent, open_adv_map);
        this.map_select_frame.transform.parent = objParent;
        this.map_select_frame.transform.localPosition = pos;
        this.show_objects.Add(this.map_select_frame.gameObject);
    }

    public void doUpdate()
    {
    }

    public void updateShow(int indent)
    {
        // indent must be valid for stage_group_data.Data. The entry's Text key selects both the
        // dialog line and the voice cue; a key k plays k.cv, which is skipped during the tutorial.
        pot.MstMapData mmd = pot.MstData.LibraryQuestStage.getMap(stage_group_data.Data[indent].MapId);
        this.speech_dialog.TextChange(pot.MstData.LibraryTextData[stage_group_data.Data[indent].Text],false);
        this.map_select_frame.ChangeMapStatus(indent);

        if (! pot.UsrData.LocalSettings.isTutorial)
        {
            ui_root.instance.SQ_VOICE(stage_group_data.Data[indent].Text + ".cv");
        }
        // The background comes from the stage header, so it does not change with indent.
        back.sprite = findBack(stage_group_data.HeaderData);
        achievement_plate.SetAchievement(stage_group_data.Data[indent].ReferenceMapID);
    }

    public void reset()
    {
        // Entries that are already destroyed compare equal to null in Unity and are skipped. The
        // list itself is not cleared.
        foreach (GameObject o in this.show_objects)
        {
            if (o == null)
            {
                continue;
            }
            Destroy(o);
        }
    }

    public static Sprite findBack(pot.MstStageManagementData msmd)
    {
        string spriteName = string.Format(msmd.ResStagebackName);
        return RuntimeData.GetBundle("mapSelect").Load(spriteName, typeof(Sprite)) as Sprite;
    }

}
