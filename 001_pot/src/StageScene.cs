/*
 * Displays one stage-group tile: scene art and object art from the mapSelect bundle, two
 * stage-number displays, and a rock overlay shown for locked stages by Init and StageLock. The
 * property setters forward one id and one set of touch callbacks to both the tap control and the
 * text button. Each setter skips whichever of the two is unassigned, so either or both can receive
 * input.
 */
using UnityEngine;

/// <summary>
/// 孤島シーン
/// </summary>
public class StageScene : MonoBehaviour {

    #region インスペクタ
    [SerializeField]
    private SpriteRenderer scene;
    [SerializeField]
    private SpriteRenderer sceneObj;

    [SerializeField]
    private GameObject rock;

    [SerializeField]
    private headerNum stage_number;

	[SerializeField]
	private EnumValueLabel stage_number_midori;

    [SerializeField]
    private SupportChara support_chara;

    [SerializeField]
    private Control tap_control;

    [SerializeField]
    private TextButton text_button;
    #endregion

    /// <summary>
    /// Reads the id from tap_control only, even though the setter writes both, so the getter needs
    /// tap_control assigned.
    /// </summary>
    public int ButtonId
    {
        get { return tap_control.Id;}
        set{
            if (tap_control != null)
            {
                tap_control.Id = value;
            }
            if (text_button != null)
            {
                text_button.Id = value;
            }
        }
    }

    public
        Control.controlTouchEvent TapControlOnPressed
    {
        set
        {
            if (tap_control != null)
            {
                tap_control.controlOnPressed = value;
            }
            if (text_button != null)
            {
                text_button.controlOnPressed = value;
            }
        }
    }

    public
        Control.controlTouchEvent TapControlOnReleased
    {
        set
        {
            if (tap_control != null)
            {
                tap_control.controlOnReleased = value;
            }
            if (text_button != null)
            {
                text_button.controlOnReleased = value;
            }
        }
    }

    public
        Control.controlTouchEvent TapControlOnMoved
    {
        set
        {
            if (tap_control != null)
            {
                tap_control.controlOnMoved = value;
            }
            if (text_button != null)
            {
                text_button.controlOnMoved = value;
            }
        }
    }

    public
        Control.Event TapControlOnTapedEvent
    {
        set
        {
            if (tap_control != null)
            {
                tap_control.onTapedEvent = value;
            }
            if (text_button != null)
            {
                text_button.onTapedEvent = value;
            }
        }
    }

	pot.StageGroupData stage_group_data;

	/// <summary>
	/// True hides the tap control and the stage_number_midori display; false shows them.
	/// </summary>
	public bool TapAnime {
		set	{
			if(tap_control != null)	{
				tap_control.gameObject.SetActive(!value);
			}

			if(stage_number_midori != null)	{
				stage_number_midori.gameObject.SetActive(!value);
			}
		}
	}
    public static StageScene show(GameObject prefab, pot.StageGroupData stageGroupData, bool lockFlag, bool tap_anime)
    {
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        
        StageScene com = obj.GetComponent<StageScene>();
        com.Init(stageGroupData, lockFlag, tap_anime);
        
        return com;
    }

	public void Init(pot.StageGroupData stageGroupData, bool lockFlag, bool tap_anime) {
		
		TapAnime = tap_anime;
		
		this.stage_group_data = stageGroupData;

		// stage_number_midori gets the number minus one. For example, stage 3 sets 2 there and 3
		// on stage_number.
		stage_number_midori.setValue(stageGroupData.StageNumber-1);
		stage_number.setValue(stageGroupData.StageNumber);

		this.scene.sprite = findScene(stageGroupData);
		this.sceneObj.sprite = findSceneObj(stageGroupData);
		// A locked stage (lockFlag true) shows the rock. Here rock must be assigned, unlike in
		// StageLock.
		bool rockStatus = lockFlag;

        this.rock.SetActive(rockStatus);
	}

    /// <summary>
    /// Shows or hides the rock after Init and ignores the call when no rock is assigned.
    /// </summary>
    public bool StageLock 
    {
        set 
        {
            if (this.rock == null)
                return;
            this.rock.SetActive(value);
        }
    }


    /// <summary>
    /// Loads the sprite named by the stage group from the mapSelect bundle, which must be loaded;
    /// findScene does the same.
    /// </summary>
    private Sprite findSceneObj(pot.StageGroupData stage_group)
    {
        string spriteName = string.Format(stage_group.SceneobjName);
        return RuntimeData.GetBundle("mapSelect").Load(spriteName, typeof(Sprite)) as Sprite;
    }

    public static Sprite findScene(pot.StageGroupData stage_group) {

        string spriteName = string.Format(stage_group.SceneName);
        return RuntimeData.GetBundle("mapSelect").Load(spriteName, typeof(Sprite)) as Sprite;
    }
}
