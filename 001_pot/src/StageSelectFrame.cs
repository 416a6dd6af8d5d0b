/*
 * Builds a stage-selection panel. It loads the title and background for the stage ID, then lays
 * out one MapCaption per map entry in a row under map_select_origin. Whether each caption is open
 * comes from the player's stage-clear data, and the first caption is always open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


//! マップ選択画面
public class StageSelectFrame : MonoBehaviour {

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
	private TextButton button;
	public TextButton Button {
		get { return this.button; }
	}

	[SerializeField]
	private Transform map_select_origin;
	#endregion

    private pot.StageGroupData stage_data;
    public pot.StageGroupData StageData {
        get { return stage_data; }
    }

	public static StageSelectFrame show(GameObject prefab, pot.StageGroupData msd, int open_adv_map)
	{
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate (prefab, Vector3.zero, Quaternion.identity);
		StageSelectFrame com = obj.GetComponent<StageSelectFrame> ();
        com.Init(msd, open_adv_map);
		return com;
	}

    public virtual void Init(pot.StageGroupData msd, int open_adv_map)
	{
		this.stage_data = msd;

		float x = 15f;
		
		Vector3 pos = new Vector3(-x, 0, -0.01f);
		
		int mapIndex = 0;
		
		this.stage_name.sprite = findTitle(stage_data.StageID);
		this.back_sprite.sprite = findBack (stage_data.StageID);

		List<GameObject> objs = new List<GameObject>();

		pot.StageConnectionKind connect_kind = pot.StageConnectionKind.none;
		pot.MstStageInstituteData inst = pot.MstData.LibraryStageInstituteData.Get(stage_data.HeaderData.SheetId);
		if(inst != null)	{
			connect_kind = inst.ConnectionKind;
		}
		// This assignment replaces the kind looked up above, so the plural_select branch is the
		// one that runs.
		connect_kind = pot.StageConnectionKind.plural_select;//多分今回はここに入る

		foreach (pot.MstStageManagementData msmd in msd.Data)
        {

			bool first_lock = true;

			switch(connect_kind)	{
			case pot.StageConnectionKind.none:
				break;
			case pot.StageConnectionKind.straight_load:
                if (msmd.MapId > open_adv_map)
                {
					first_lock = false;
				}
				break;
			// An entry is open when its ReferenceMapID is opened in the stage-clear data, and it
			// stays open when there is no such data. The first entry is always open.
			case pot.StageConnectionKind.plural_select:
                if (pot.UsrData.StageClear != null)
                {
                    first_lock = pot.UsrData.StageClear.isOpened(msmd.ReferenceMapID);
                }
				if(mapIndex == 0)	{
					first_lock=true;	
				}
				break;
			}
			
            MapCaption cap = MapCaption.show(mapCaptionPrefab, msmd, MapCaption.eShowMode.stage, true, first_lock);
			cap.transform.parent = this.map_select_origin;
			// Captions step 15 units right from x = -15: indexes 0, 1 and 2 sit at -15, 0 and 15.
			cap.transform.localPosition = pos;

			objs.Add(cap.gameObject);

			pos.x += x;

            mapIndex++;
		}
		
	}

    void Start()
    {
    }

    /// <summary>
    /// Zero-pads the id to three digits, so 7 gives qstage_007. Returns null when the quest bundle
    /// is missing.
    /// </summary>
    public static Sprite findTitle(int id)
    {
        string name = string.Format( "qstage_{0}", id.ToString("000"));

		var bundle = RuntimeData.GetBundle("quest");
        
		if ( bundle != null ) {
			return bundle.Load( name, typeof(Sprite) ) as Sprite;
		}
        return null;
    }

    /// <summary>
    /// Uses a two-digit name, so 5 gives stageselect_bg05. If that sprite is absent, it falls back
    /// to stageselect_bg01 and loads again.
    /// </summary>
    public static Sprite findBack(int id)
    {
        string name = string.Format("stageselect_bg{0}",id.ToString("00"));

		if(RuntimeData.GetBundle("mapSelect").Load(name, typeof(Sprite)) == null)	{
			name = string.Format("stageselect_bg{0}",1.ToString("00"));	
		}
		
        return RuntimeData.GetBundle("mapSelect").Load(name, typeof(Sprite)) as Sprite;
    }
}
