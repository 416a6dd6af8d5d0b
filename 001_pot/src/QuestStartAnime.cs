/*
 * Plays a standalone banner animation through open, stay and close phases, writing each phase to
 * the Animator "state" integer and resetting its speed to 1. CloseEnd marks the banner ended and
 * destroys it. A button tap records the id as result and starts closing. isEnd reports true as
 * soon as closing begins.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestStartAnime : MonoBehaviour {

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
			
			// Resets the speed on every change, so any speed set elsewhere lasts only until the
			// next phase change.
			if(animator.speed != 1.0f){
				animator.speed = 1.0f;
			}
			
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
		GameObject.Destroy(gameObject);
	}
	
	
	public static QuestStartAnime show(GameObject prefab){
        GameObject obj = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        QuestStartAnime dlg = obj.GetComponent<QuestStartAnime>();
        return dlg;
    }
	
	/// <summary>
	/// Presetting the state here makes Start skip its open_in, because Start opens only from _none.
	/// </summary>
	public static QuestStartAnime show(GameObject prefab, eStatus s){
        GameObject obj = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        QuestStartAnime dlg = obj.GetComponent<QuestStartAnime>();
		dlg.AnimeState = s;
        return dlg;
    }
	
	public void destroy(){
        GameObject.Destroy(gameObject);
    }
	
	/// <summary>
	/// Already true during close_out, so callers can proceed while the closing animation still
	/// plays.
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
	
	void onTapedEvent(Control sender ,int id ,int status) {
        // The button id is cast directly to eResult.
        _result = (eResult)id;
		AnimeState = eStatus.close_out;
    }
	
	private void Start()
    {
        foreach (var b in buttons) {
            b.onTapedEvent += onTapedEvent;
        }
		// Keeps any state preset through show instead of forcing the opening animation.
		if(AnimeState == eStatus._none){
			AnimeState = eStatus.open_in;
		}
    }
	
}
