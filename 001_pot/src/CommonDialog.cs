/*
 * Provides the shared dialog base: static show overloads instantiate a prefab and optionally fill
 * its text or sprite. Start gives child renderers SpriteAlpha components, subscribes to each
 * button's tap and opens the dialog. AnimeState writes the phase to the Animator and toggles
 * button alpha control. A tap stores the button id as result and starts closing. Subclasses extend
 * it through onStart and by overriding ShowEnd or onTapedEvent.
 */
using UnityEngine;
using System.Collections.Generic;
using pot;

public class CommonDialog : MonoBehaviour {

	public enum eStatus{
		_none = 0,
		open_in,
		stay,
		close_out,
		end,
	};
	
	protected eStatus _status;
	public eStatus AnimeState{
		get{
			return _status;
		}
		set{
			// Once the dialog has reached end, end_re blocks every further change. Repeats are
			// ignored, and stay_invalid can block stay.
			if(_status == eStatus.end && end_re){
				return;
			}
			if(_status == value){
				return;
			}
			if(stay_invalid && value == eStatus.stay){
				return;
			}
			
			_status = value;
			
			// Any speed change made for the previous phase is undone on each transition.
			if(animator != null && animator.speed != 1.0f){
				animator.speed = 1.0f;
			}
			
			// In stay the button alphas are reset and switched off; in every other phase they
			// regain alpha control. Null entries are skipped.
			if(_status == eStatus.stay)
			{
				foreach(var obj in buttons_spriteAlpha)
				{
					if(obj == null)
					{
						continue;
					}
					obj.resetColor();
					obj.enabled = false;
					obj.AlphaControl = false;
				}
			}
			else
			{
				foreach(var obj in buttons_spriteAlpha)
				{
					if(obj == null)
					{
						continue;
					}
					obj.enabled = true;
					obj.AlphaControl = true;
				}
			}
			
			// Without an animator, the state and button changes still apply, but no parameter is
			// written.
			if(animator == null)
			{
				return;
			}
			switch(_status){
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

	[SerializeField]
	private TextMesh value_text;
	public TextMesh ValueText{
		get{
			return value_text;
		}
		set{
			value_text = value;
		}
	}
	
	[SerializeField]
	private SpriteRenderer value_sprite;
	public SpriteRenderer VauleSprite{
		get{
			return value_sprite;
		}
		set{
			value_sprite = value;
		}
	}
	
	[SerializeField]
	private CardPrefab unit_card;
	public CardPrefab UnitCard{
		get{
			return unit_card;
		}
		set{
			unit_card = value;
		}
	}
	
	[SerializeField]
	protected Sprite gyaedSprite;
	[SerializeField]
	public TextMesh title_label;
	[SerializeField]
	public TextMesh text_label;
	[SerializeField]
	public TextMesh other_label;
	
	private bool is_move = false;
	public bool isMove{
		get{
			return is_move;
		}
		set{
			is_move = value;
		}
	}
	
	
	public void Show(){
		AnimeState = eStatus.open_in;
	}
	
	public virtual void ShowEnd(){
		AnimeState = eStatus.stay;
	}
	
	public void Close(){
		AnimeState = eStatus.close_out;
	}
	
	public void CloseEnd(){
		AnimeState = eStatus.end;
	}
	
	
	public static CommonDialog show(GameObject prefab){
        GameObject obj = GameObject.Instantiate(prefab) as GameObject;
        CommonDialog dlg = obj.GetComponent<CommonDialog>();
        
        return dlg;
    }
	
	public static CommonDialog show(GameObject prefab, string str){
        GameObject obj = GameObject.Instantiate(prefab) as GameObject;
        CommonDialog dlg = obj.GetComponent<CommonDialog>();
        if(dlg.ValueText != null){
        	dlg.ValueText.text = str;
        }
        return dlg;
    }
	
	public static CommonDialog show(GameObject prefab, Sprite sprite){
        GameObject obj = GameObject.Instantiate(prefab) as GameObject;
        CommonDialog dlg = obj.GetComponent<CommonDialog>();
        if(dlg.VauleSprite != null){
        	dlg.VauleSprite.sprite = sprite;
        }
        return dlg;
    }
	
	public void destroy(){
        GameObject.Destroy(gameObject);
    }
    
    public bool isEnd
    {
        get { return _status == eStatus.end; }
    }
    
    public bool isStay
    {
        get { return _status == eStatus.stay; }
    }
    
    /// <summary>
    /// Several names share a value, so ok equals button01 and cansel, button02 and back are all 2.
    /// noButton (100) is the id that onTapedEvent ignores.
    /// </summary>
    public enum eResult
    {
        _none_ = 0,
        ok        			= 1,
        button01					= 1,
        cansel    		= 2,
        button02			= 2,
        back							= 2,
        yes       		= 3,
        button03			= 3,
        no        		= 4,
        button04			= 4,
        ignore    		= 5,
        button05			= 5,
        retry     		= 6,
        button06			= 6,
        noButton			= 100,
    };
    
    protected      eResult _result;
    public eResult result
    {
        get { return _result; }
        set { _result = value; }
    }
    
    [SerializeField] 
    protected List<TextButton> buttons = new List<TextButton>();
    protected List<SpriteAlpha> buttons_spriteAlpha = new List<SpriteAlpha>();
    /// <summary>
    /// Once set, any change after end is rejected.
    /// </summary>
    protected bool end_re = false;//抜けた際の非活性フラグ
    /// <summary>
    /// When set, requests to enter stay are dropped.
    /// </summary>
    protected bool stay_invalid = false;

    protected virtual void onTapedEvent(Control sender ,int id ,int status) {
        // Taps are ignored during tutorial step 5 before sub-step 29, leaving the dialog open.
        if (UsrData.LocalSettings.isTutorial &&
            UsrData.LocalSettings.TutorialStep == 5 &&
            UsrData.LocalSettings.TutorialSubStep < 29)
            return;
        if (id == 100)
            return;
        _result = (eResult)id;
		AnimeState = eStatus.close_out;
    }
    
    private void Start()
    {
        // This runs before the buttons are gathered so the SpriteAlpha components it adds can be
        // found. A button without one adds null, which the setter skips.
        ChildUnifyChk (gameObject);  //! パーツそれぞれにSpriteAlpha付加
        
        foreach (var b in buttons) {
            SpriteAlpha spa = b.GetComponent<SpriteAlpha>();
            buttons_spriteAlpha.Add(spa);
            b.onTapedEvent += onTapedEvent;
        }
        
		// Set only after buttons_spriteAlpha is filled, so the setter's loop sees every button.
		AnimeState = eStatus.open_in;
        onStart();
    }
    protected virtual void onStart() {
    }

    /// <summary>
    /// Walks all descendants of obj, but not obj itself, recursing to any depth. It adds and
    /// initialises a SpriteAlpha where a SpriteRenderer is present, or where a TextMesh is present
    /// and no SpriteAlpha exists yet.
    /// </summary>
    static public void ChildUnifyChk(GameObject obj) {
        int childCount = obj.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child =  obj.transform.GetChild(i);
            if ( (child.GetComponent<SpriteRenderer>() != null) ||
                 ((child.GetComponent<TextMesh>() != null) && (child.gameObject.GetComponent<SpriteAlpha>() == null)) ){
                child.gameObject.AddComponent<SpriteAlpha>();
                child.gameObject.GetComponent<SpriteAlpha>().Init();
            }

            int childChildCount = child.childCount;
            if (childChildCount >= 1)
            {
                ChildUnifyChk(child.gameObject);
            }
        }
    }
    
    private void Update()
    {
        if (is_move) {
            Transform transform = gameObject.transform;
            Vector3 pos = transform.localPosition;
            // Rises one unit per frame, so the speed depends on the frame rate.
            pos.y += 1.0f;
            gameObject.transform.localPosition = pos;
        }
    }
}
