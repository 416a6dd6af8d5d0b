/*
 * Builds the map-selection panel for one stage group. It picks a dot-layout prefab sized to the
 * group's map count and shows the event period and difficulty. It then creates one caption per map
 * entry and parents each caption to a base point of that layout. Whether a caption is open decides
 * if it forwards taps or hides its dot point. Selection goes through buttonSelect, which clamps
 * the index and calls ChangeMapStatus. That method resets every caption, marks one as clear,
 * refreshes the map name, stamina and wave readouts, and records the index in the static MapIndent
 * shared across instances.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


//! マップ選択画面
public class MapSelectFrame : MonoBehaviour {

	/// <summary>
	/// Index last passed to ChangeMapStatus. It is static, so every frame shares it and it outlives
	/// the frame that set it.
	/// </summary>
	static public int MapIndent = 0;

	#region インスペクタ
	[SerializeField]
	private GameObject mapCaptionPrefab;

	[SerializeField]
	private GameObject dotIconPrefab;

	[SerializeField]
	private GameObject captionPos1;

	[SerializeField]
	private GameObject captionPos2;
	[SerializeField]
	private SpriteRenderer stage_name;
	[SerializeField]
	private SpriteRenderer back_sprite;
    [SerializeField]
    private SpriteRenderer map_name;
    [SerializeField]
    private headerNum stamina;  //体力
    [SerializeField]
    private headerNum wave;     //波の数
    [SerializeField]
    private SpriteRenderer Difficulty;     //難易度
    [SerializeField]
    private List<Sprite> DifficultySprite;

    [SerializeField]
    private Transform map_select_origin;

    [SerializeField]
    private MapSelectFrameEventInfo eventInfo;

    [SerializeField]
    private List<GameObject> map_dot_set_prefab;
    #endregion

    private MapDotSet map_dot_set;

    private List<MapSelectCrystal> map_caption_list = new List<MapSelectCrystal>();

    /// <summary>
    /// Indexed by (int)DayOfWeek, whose Sunday value is 0, so the array order must start with
    /// Sunday.
    /// </summary>
    private static string[] dayOfWeek = { "日", "月", "火", "水", "木", "金", "土" };

    public List<MapSelectCrystal> MapCaptionList {
        get { return map_caption_list; }
    }
    /// <summary>
    /// Counts non-null captions that are not in the locked state, raises a count of 0 to 1, then
    /// subtracts one. For example, five captions with three unlocked give 2, and none unlocked
    /// gives 0.
    /// </summary>
    public int NewMapButtonNumber
    {
        get
        {
            if(map_caption_list == null || map_caption_list.Count < 1)
                return 0;
            int NowMaxButton = 0;
            foreach (var button in map_caption_list)
            {
                if(button == null || button.Button.state == MapSelectButton.eState.locked)
                    continue;
                ++NowMaxButton;
            }

            if (NowMaxButton < 1)
                ++NowMaxButton;

            int ButtonNumber = NowMaxButton - 1;
            return ButtonNumber;
        }
    }

    /// <summary>
    /// Scans for the first caption in the clear state and returns its index. If none is clear it
    /// returns the caption count, which is one past the last index.
    /// </summary>
    public int NowSelectMapIndent
    {
        get
        {
            if (map_caption_list == null)
                return 0;
            int ButtonNumber = 0;
            foreach (var button in map_caption_list)
            {
                if(button.Button.state == MapSelectButton.eState.clear)
                    return ButtonNumber;
                ++ButtonNumber;
            }
            return ButtonNumber;
        }
    }

    /// <summary>
    /// Bounds of the map counts that map_dot_set_prefab covers. The list needs mapDotSetMax -
    /// mapDotSetMin + 1 prefabs, one per count.
    /// </summary>
    private int mapDotSetMin = 3;
    private int mapDotSetMax = 7;

    private pot.StageGroupData stage_data;
    public pot.StageGroupData StageData {
        get { return stage_data; }
    }

	/// <summary>
	/// Instantiates the prefab at the origin and runs Init on its MapSelectFrame component, so the
	/// prefab must carry that component.
	/// </summary>
	public static MapSelectFrame show(GameObject prefab, pot.StageGroupData sgd, Control.Event taped_event, int map_indent, int open_adv_map)
	{
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate (prefab, Vector3.zero, Quaternion.identity);
		MapSelectFrame com = obj.GetComponent<MapSelectFrame> ();
        com.Init(sgd, taped_event, map_indent, open_adv_map);
		return com;
	}

    public virtual void Init(pot.StageGroupData sgd, Control.Event taped_event, int map_indent,int open_adv_map)
	{
		this.stage_data = sgd;

		float x = 15f;
		
		Vector3 pos = new Vector3(-x, 0, -0.01f);

		// Clamps the map count to 3..7 so it can index map_dot_set_prefab: a count of 2 uses entry
		// 0, and a count of 9 uses entry 4.
		int mapNum = mapDotSetMin;
		if(stage_data != null) {
			mapNum = stage_data.MapCount;
		}
		
		if(mapNum < mapDotSetMin)	{
			mapNum = mapDotSetMin;	
		}
        if (mapNum > mapDotSetMax)
        {
            mapNum = mapDotSetMax;	
        }
		// The first map entry's start and end times drive the event label, so Data needs at least
		// one entry.
		pot.MstStageManagementData mmd = stage_data.Data[0];
		System.DateTime start_dt = mmd.StratDateTime;
		System.DateTime end_dt = mmd.EndDateTime;
		// The period is shown only when both ends are set; a MinValue start or a MaxValue end
		// hides the label.
		if(start_dt != DateTime.MinValue && end_dt != DateTime.MaxValue)	{
			// A nonzero AutoCycle shows a weekly line with the start weekday and both times.
			// Otherwise both full dates are shown with their weekdays.
			if(mmd.AutoCycle != 0)	{
                eventInfo.show(string.Format("毎週{0}曜日 {1} ～ {2}", dayOfWeek[(int)start_dt.DayOfWeek], start_dt.ToString("HH:mm"),end_dt.ToString("HH:mm")));
			}
			else	{
                eventInfo.show(string.Format("{0}({1}){2} ～ {3}({4}){5}", start_dt.ToString("M月d日"), dayOfWeek[(int)start_dt.DayOfWeek], start_dt.ToString("HH:mm"), end_dt.ToString("M月d日"), dayOfWeek[(int)end_dt.DayOfWeek], end_dt.ToString("HH:mm")));
			}
			
			
		}
		else	{
            eventInfo.hide();
		}

        this.map_dot_set = MapDotSet.show(map_dot_set_prefab[mapNum - mapDotSetMin]);
        this.map_dot_set.transform.parent = map_select_origin;
        this.map_dot_set.transform.localPosition = Vector3.zero;
		
        //Stageタイプで難易度表示変更
        if(Difficulty!=null)
        {
        // SheetId 1, 2 and 3 pick the matching sprite. Any other value uses sprite 0 and also
        // moves the stage name to the centre position.
        switch (stage_data.HeaderData.SheetId)
        {
            default:
                //表示名を中央揃え
                stage_name.gameObject.transform.localPosition=new Vector3(0,10.7f,-0.1f);
                Difficulty.sprite= DifficultySprite[0];
                break;
            case 1:
                Difficulty.sprite = DifficultySprite[1];
                break;
            case 2:
                Difficulty.sprite = DifficultySprite[2];
                break;
            case 3:
                Difficulty.sprite = DifficultySprite[3];
                break;
        }
        }



        // lockID starts above any expected index, so the first closed entry replaces it. Later
        // closed entries have larger indexes and leave it unchanged, so MapHide runs only once.
        int lockID = 999;
        int index = 0;
        stage_name.sprite = findTitle(stage_data.HeaderData);
        back_sprite.sprite = findBack(stage_data.HeaderData);

		List<GameObject> objs = new List<GameObject>();


		// Without a StageInstituteData row the kind stays none, and every caption stays open.
		pot.StageConnectionKind connect_kind = pot.StageConnectionKind.none;
		pot.MstStageInstituteData inst = pot.MstData.LibraryStageInstituteData.Get(stage_data.HeaderData.SheetId);
		if(inst != null)	{
			connect_kind = inst.ConnectionKind;
		}

		foreach (pot.MstStageManagementData msmd in stage_data.Data) {

			bool first_lock = true;

		

			switch(connect_kind)	{
			case pot.StageConnectionKind.none:
				break;
            // With straight_load, an entry whose ReferenceMapID exceeds open_adv_map is closed.
            // For example, with open_adv_map 2 and IDs 1,2,3,4, the entries at index 2 and 3 close
            // and MapHide(2) is called.
            case pot.StageConnectionKind.straight_load:
                if (msmd.ReferenceMapID > open_adv_map)
                {
                    first_lock = false;
                }
				break;
			}

			MapSelectCrystal cap = MapSelectCrystal.show(mapCaptionPrefab, msmd, MapSelectCrystal.eShowMode.map, true, first_lock);
			// Caption i sits on base point i of the dot layout, so the chosen layout needs a point
			// for each entry.
			cap.transform.parent = this.map_dot_set.getBasePoint(index);
			cap.transform.localPosition = Vector3.zero;
			cap.Button.Id = index;


			// Only open captions get the tap callback, which wraps taped_event and so needs it to
			// be non-null. A closed caption instead hides the dot layout from the first closed
			// index.
			if(first_lock)	{
				cap.Button.onTapedEvent = new Control.Event(taped_event.Invoke);
			}
            else
            {
                if (lockID > index)
                {
                    lockID = index;
                    this.map_dot_set.MapHide(lockID);
                }
            }
			this.map_caption_list.Add(cap);
			objs.Add(cap.gameObject);

			pos.x += x;

            ++index;
		}

        // Selection runs after every caption is in the list, because buttonSelect reads the list
        // to clamp the index.
        buttonSelect(map_indent);
	}

    /// <summary>
    /// Precondition: indent must be a valid index into both the caption list and stage_data.Data.
    /// </summary>
    public void ChangeMapStatus(int indent)
    {
        MapIndent = indent;
        buttonSelectReset();
        map_caption_list[indent].ButtonStateChange(MapSelectButton.eState.clear);
        
        // Stamina and the wave count come from the master map data for the entry's MapId, not from
        // the stage entry itself.
        pot.MstMapData mmd = pot.MstData.LibraryQuestStage.getMap(stage_data.Data[indent].MapId);

        map_name.sprite = findMapName(stage_data.Data[indent]);
        stamina.setValue(mmd.Stamina);
        wave.setValue(mmd.MapSelectEncountNum);
    }

    public void buttonSelect(int indent)
    {

        if (map_caption_list == null)
            return;

        //! いったんすべてのボタンを通常状態
        buttonSelectReset();

        // A negative index becomes 0, and an index at or past NewMapButtonNumber snaps to it. For
        // example, with three unlocked captions a request for 5 selects 2.
        int a = indent;
        if (a < 0)
            a = 0;
        if (a >= NewMapButtonNumber)
        {
            Debug.Log("channjige" + NewMapButtonNumber);

            map_caption_list[NewMapButtonNumber].ButtonStateChange(MapSelectButton.eState.clear);
            ChangeMapStatus(NewMapButtonNumber); 
        }
        else
        {
            map_caption_list[a].ButtonStateChange(MapSelectButton.eState.clear);
            ChangeMapStatus(a);
        }
       
    }

    /// <summary>
    /// Clears the selection on every caption. ChangeMapStatus calls this before marking its own
    /// choice.
    /// </summary>
    public void buttonSelectReset()
    {
        foreach (var cap in MapCaptionList)
        {
            cap.selectReset();
        }
    }

    /// <summary>
    /// Loads the title sprite from the quest bundle and returns null when that bundle is not
    /// available.
    /// </summary>
    public static Sprite findTitle(pot.MstStageManagementData mmd)
    {
        string spriteName = string.Format(mmd.ResStageName);

        var bundle = RuntimeData.GetBundle("quest");
        if (bundle != null)
        {
            return bundle.Load(spriteName, typeof(Sprite)) as Sprite;
        }
        return null;

    }

    /// <summary>
    /// Unlike findTitle and findMapName, this loads from the mapSelect bundle without checking it
    /// for null.
    /// </summary>
    public static Sprite findBack(pot.MstStageManagementData mmd)
    {
        string spriteName = string.Format(mmd.ResStageframeName);
        return RuntimeData.GetBundle("mapSelect").Load(spriteName, typeof(Sprite)) as Sprite;
    }

    public static Sprite findMapName(pot.MstStageManagementData msmd)
    {

        string spriteName = string.Format(msmd.ResMapName);
        var bundle = RuntimeData.GetBundle("quest");
        if (bundle != null)
        {
            return bundle.Load(spriteName, typeof(Sprite)) as Sprite;
        }
        return null;
    }
}
