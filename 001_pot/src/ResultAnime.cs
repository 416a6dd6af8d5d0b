/*
 * Plays a result animation through open, stay and close phases by writing each phase to the
 * Animator "state" integer. The show overloads can set the animator speed and fill the stamina and
 * friend texts before Start runs. Start subscribes to the buttons, adds SpriteAlpha to the
 * children and opens the animation unless a state is already set.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultAnime : MonoBehaviour {

	public enum eStatus{
		_none = 0,
		open_in,
		stay,
		close_out,
		end,
	};
	
	private eStatus status;
	public eStatus AnimeState{
		get{
			return status;
		}
		set{
			if(status == value){
				return;
			}
			
			status = value;
			
			// Unlike QuestStartAnime, this setter leaves animator.speed alone, so a speed passed
			// to show lasts through every phase.
			switch(status){
			case eStatus._none:
				animator.SetInteger("state", 0);
				break;
			case eStatus.open_in:
				animator.SetInteger("state", 1);
				break;
			case eStatus.stay:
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
	
	public void Show(){
		AnimeState = eStatus.open_in;
	}
	
	public void ShowEnd(){
		AnimeState = eStatus.stay;
	}
	
	public void Close(){
		AnimeState = eStatus.close_out;
	}
	
	public void CloseEnd(){
		AnimeState = eStatus.end;
	}
	
	public static ResultAnime show(GameObject prefab){
        GameObject obj = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        ResultAnime dlg = obj.GetComponent<ResultAnime>();
        
        return dlg;
    }
    
    /// <summary>
    /// E.g. speed 2 plays every phase twice as fast, and 0.5 at half speed.
    /// </summary>
    public static ResultAnime show(GameObject prefab, float speed){
        GameObject obj = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        ResultAnime dlg = obj.GetComponent<ResultAnime>();
        dlg.animator.speed = speed;
        return dlg;
    }
    
	[SerializeField]
	private TextMesh stamina_text;
	[SerializeField]
	private TextMesh friend_text;
    
    /// <summary>
    /// This overload instantiates without the zero position and rotation that the other two pass,
    /// so the copy uses the prefab's own transform.
    /// </summary>
    public static ResultAnime show(GameObject prefab, float speed, string stamina, string friend){
		GameObject obj = GameObject.Instantiate(prefab) as GameObject;
		ResultAnime dlg = obj.GetComponent<ResultAnime>();
		dlg.animator.speed = speed;
		dlg.UpdateText(stamina, friend);
        return dlg;
    }
    
    /// <summary>
    /// Both text fields must be assigned before this is called.
    /// </summary>
    public void UpdateText(string stamina, string friend){
    	stamina_text.text = stamina;
    	friend_text.text = friend;
    }
	
	public void destroy(){
        GameObject.Destroy(gameObject);
    }
    
    /// <summary>
    /// Returns true from close_out onward, before the closing animation finishes.
    /// </summary>
    public bool isEnd
    {
        get {
            if(status == eStatus.end){ return true; }
            if(status == eStatus.close_out){ return true; }
            return false;
        }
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
    
    [SerializeField] 
    private List<TextButton> buttons = new List<TextButton>();
    
    /// <summary>
    /// A tap records the id and begins closing. Every button shares this handler.
    /// </summary>
    void onTapedEvent(Control sender ,int id ,int status) {
        _result = (eResult)id;
		AnimeState = eStatus.close_out;
    }
    
    private void Start()
    {
        foreach (var b in buttons) {
            b.onTapedEvent += onTapedEvent;
        }
        
        // Runs before opening so the child renderers have SpriteAlpha components in place.
        CommonDialog.ChildUnifyChk(gameObject);
		if(AnimeState == eStatus._none){
			AnimeState = eStatus.open_in;
		}
    }
    
}
