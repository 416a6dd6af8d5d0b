/*
 * Modal dialog created from a prefab by static helpers that set the message and, optionally, the
 * button labels. Start subscribes to every button's tap and starts the opening animation. A tap
 * stores the button's id as the result and plays the closing animation. Update moves status along
 * as the animator reaches named clips, and callers poll isEnd, read result, then call destroy.
 */
using UnityEngine;

public class dialog : MonoBehaviour {
	[SerializeField]
	private TextMesh textMesh;
	
	[SerializeField]
	private TextButton[] buttons;
	
	private eStatus status;
	private int _result;

	/// <summary>
	/// showOk, showOkCancel and showYesNo have identical bodies: each sets only the message, and
	/// the button labels come from the prefab.
	/// </summary>
	public static dialog showOk(GameObject prefab, string text){
		GameObject go = (GameObject)GameObject.Instantiate(prefab);
		dialog b = go.GetComponent<dialog>();
		b.text = text;
		return b;
	}

	public static dialog showOkCancel(GameObject prefab, string text){
		GameObject go = (GameObject)GameObject.Instantiate(prefab);
		dialog b = go.GetComponent<dialog>();
		b.text = text;

		return b;
	}

	public static dialog showYesNo(GameObject prefab, string text){
		GameObject go = (GameObject)GameObject.Instantiate(prefab);
		dialog b = go.GetComponent<dialog>();
		b.text = text;

		return b;
	}

	public static dialog show(GameObject prefab, string text, string btn_text_1){
		GameObject go = (GameObject)GameObject.Instantiate(prefab);
		dialog b = go.GetComponent<dialog>();
		b.text = text;
		// The prefab must have at least as many buttons as labels passed.
		b.buttons[0].Text = btn_text_1;
		return b;
	}

	public static dialog show(GameObject prefab, string text, string btn_text_1, string btn_text_2){
		GameObject go = (GameObject)GameObject.Instantiate(prefab);
		dialog b = go.GetComponent<dialog>();
		b.text = text;
		b.buttons[0].Text = btn_text_1;
		b.buttons[1].Text = btn_text_2;
		return b;
	}

	private string dialog_state = "dialog_none";
	/// <summary>
	/// Write-only. Assigning true resets status to none and replays the opening animation, and
	/// Update moves status to open_in once "dialog_show" is current. Assigning false does nothing.
	/// </summary>
	public bool Restart{
		set{
			if(value){
				dialog_state = "dialog_none";
				status = eStatus.none;
				GetComponent<Animator>().SetInteger("state",(int)eStatus.open_in);
			}
		}
	}

	public void destroy(){
		GameObject.Destroy(gameObject);
	}

	public bool isEnd{
		get{
			return (status == eStatus.end);
		}
	}

	public int result{
		get{
			return _result;
		}
	}
	
	public string text{
		get{ 
			return this.textMesh.text; 
		}
		set{
			this.textMesh.text = value;
		}
	}
	
	/// <summary>
	/// The id of the tapped button becomes the result. The int parameter shadows the status field,
	/// which is why this.status is used.
	/// </summary>
	private void onTapedEvent(Control sender, int id, int status){
		_result = id;
		this.status = eStatus.close_out;
		GetComponent<Animator>().SetInteger("state",(int)this.status);
	}
	
	// Use this for initialization
	void Start () {
		foreach(TextButton b in buttons){
			b.onTapedEvent += onTapedEvent;
		}

		GetComponent<Animator>().SetInteger("state",(int)eStatus.open_in);
		this.status = eStatus.open_in;
	}
	
	// Update is called once per frame
	void Update () {
		Animator anim = GetComponent<Animator>();
        
		if(anim.GetCurrentAnimationClipState(0).Length > 0){
			string clip_name = anim.GetCurrentAnimationClipState(0)[0].clip.name;			
			// The clip names checked here must match the animator's clips, or status never
			// advances. open_in waits for "dialog_stay", and close_out waits for "dialog_none"
			// before reporting end.
			switch(status){
			case eStatus.open_in:
				if("dialog_stay" == clip_name){
					status = eStatus.stay;
				}
				break;
			
			case eStatus.stay:
				break;
			
			case eStatus.close_out:
				if("dialog_none" == clip_name){
					status = eStatus.end;
				}
				break;
			
			case eStatus.none:
			case eStatus.end:
				if("dialog_show" == clip_name){
					status = eStatus.open_in;
				}
				break;
			}
		}
	}
	
	public enum eStatus{
		none,
		open_in,
		stay, 
		close_out,
		end,
	}
	
	public enum eResult{
		_none_ = 0,
		ok,
		cansel,
		yes,
		no,
		ignore,
		retry,
	}
}
