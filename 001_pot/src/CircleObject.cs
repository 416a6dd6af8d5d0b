/*
 * Plays a circle animation through open, stay and close phases by writing each eStatus to the
 * Animator integer "state", and destroys itself once closing ends. CircleCreate clamps the range
 * to the map, derives a scale, instantiates through show and parents the circle. StayEnd closes
 * only circles that do not loop.
 */
using UnityEngine;
using Calrivio;

public class CircleObject : MonoBehaviour {

	public enum eStatus{
		_none = 0,
		open_in,
		stay,
		close_out,
		end,
	};
	
	private eStatus status;
	/// <summary>
	/// Assigning the current value again does nothing, so the trigger is never resent; end writes
	/// 0, as _none does.
	/// </summary>
	public eStatus AnimeState{
		get{
			return status;
		}
		set{
			if(status == value){
				return;
			}
			
			status = value;
			
			switch(status){
			case eStatus._none:
				animator.SetInteger("state", 0);
				break;
			case eStatus.open_in:
				animator.SetInteger("state", 1);
				break;
			case eStatus.stay:
				// Restores normal speed, undoing the division by radius in show.
				animator.speed = 1.0f;
				animator.SetInteger("state", 2);
				break;
			case eStatus.close_out:
				animator.SetInteger("state", 3);
				break;
			case eStatus.end:
				animator.SetInteger("state", 0);
				break;
			default:
				break;
			}
		}
	}
	public Animator animator;
	[SerializeField] private Transform frame;
	/// <summary>
	/// While true, StayEnd keeps the circle in stay until Close is called.
	/// </summary>
	private bool roop_anime = true;
	
	public void Show(){
		AnimeState = eStatus.open_in;
	}
	
	public void ShowEnd(){
		AnimeState = eStatus.stay;
	}
	
	public void StayEnd(){
		if (!roop_anime){
			AnimeState = eStatus.close_out;
		}
	}
	
	public void Close(){
		AnimeState = eStatus.close_out;
	}
	
	public void CloseEnd(){
		AnimeState = eStatus.end;
		
		destroy();
	}
	
	/// <summary>
	/// Scales the frame up and the animator speed down by the same factor; e.g. radius 2 on speed 1
	/// doubles the frame and halves the speed.
	/// </summary>
	public static CircleObject show(GameObject prefab, float radius, bool roop = true){
        GameObject obj = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        CircleObject dlg = obj.GetComponent<CircleObject>();
        dlg.frame.localScale *= radius;
        dlg.animator.speed /= radius;
        dlg.roop_anime = roop;
        return dlg;
    }

    /// <summary>
    /// Caps range at the larger map side; e.g. width 8, height 5, range 12 gives 8, and range 4 is
    /// returned unchanged.
    /// </summary>
    public static float CircleRangeCheck(ResMap map_data, float range) {
        if (map_data.Attribute.Width > map_data.Attribute.Height)
        {
            if (range > map_data.Attribute.Width)
            {
                range = map_data.Attribute.Width;
            }
        }
        else
        {
            if (range > map_data.Attribute.Height)
            {
                range = map_data.Attribute.Height;
            }
        }
        return range;
    }

    public static CircleObject CircleCreate(GameObject prefab, float range, bool roop, Transform parent, ResMap map_data) {
        range = CircleRangeCheck(map_data, range);
        float scale = 1.1f;
        // E.g. range 6 gives 1.1 * 2 = 2.2 as the frame scale.
        scale *= range / 3.0f;
        CircleObject circle = CircleObject.show(prefab, scale, roop);
        circle.gameObject.transform.parent = parent;

        Vector3 localPos = circle.gameObject.transform.localPosition;
        localPos.x = 0;
        localPos.y = 0.75f;
        localPos.z = -10.0f;
				
		// The root scale is reset after parenting so it follows the parent; the size from show
		// stays on frame.
		circle.gameObject.transform.localScale = Vector3.one;
        circle.gameObject.transform.localPosition = localPos;
        return circle;
    }

	public void destroy(){
        GameObject.Destroy(gameObject);
    }
    
    public bool isEnd
    {
        get { return status == eStatus.end; }
    }
    
    public enum eResult
    {
        _none_ = 0,
        ok        = 1,
        cansel    = 2,
        yes       = 3,
        no        = 4,
        ignore    = 5,
        retry     = 6,
    };
    
    private      eResult _result;
    public eResult result
    {
        get { return _result; }
    }
    
    void onTapedEvent(Control sender ,int id ,int status) {
        _result = (eResult)id;
		AnimeState = eStatus.close_out;
    }
    
    private void Start()
    {
    	AnimeState = eStatus.open_in;
    	// Adds SpriteAlpha to child renderers. The open_in above is ignored if Show already set
    	// it.
    	CommonDialog.ChildUnifyChk(gameObject);
    }
}
