/*
 * Confirms a summon in a dialog that opens and closes through an Animator integer named state.
 * Each show stores the new instance in the static _dlg, and hide acts on that instance. The
 * detailed show sets the warning and over-unit count and, in tutorial mode, disables the first
 * button's collider. A tapped button sets the result from its id and starts close-out, and callers
 * poll isEnd and result.
 */
using UnityEngine;
using System.Collections.Generic;

public class SummonDialog : MonoBehaviour
{
	public enum PointTypes
	{
		free = 0,
		point = 1,
		stone = 2,
		ticket = 3,
	}
	
	public enum eResult{
		_none_	,
		no  ,
		yes  ,
		buy  ,
	}
	
	public enum eStatus
	{
		_none		,
		open_in	,
		stay		,
		close_out	,
		end			,
	}
	
	[SerializeField]
	public TextMesh			Summon_text;

	eStatus status;
	
	public Animator animator;

	static SummonDialog _dlg;
	eResult _result;

	[SerializeField]
	private SpriteRenderer continuity_text;
	[SerializeField]
	private SpriteRenderer warning;
	[SerializeField]
	private List<Sprite> continuity = new List<Sprite>();
	
	[SerializeField]
	private TextMesh			overUnit;
	
	[SerializeField]
	List<TextButton>	buttons = new List<TextButton>();
	
	public eStatus AnimeState
	{
		get { return status; }
		set
		{
			// Unchanged values return early, so repeated taps during close-out do not restart it.
			if(status == value)
				return;
			
			status = value;
			
			if(animator.speed != 1.0f)
				animator.speed = 1.0f;
			
			switch(status)
			{
				case eStatus._none:
					animator.SetInteger("state" , 0);
					break;
				case eStatus.open_in:
					animator.SetInteger("state" , 1);
					break;
				case eStatus.stay:
					animator.SetInteger("state" , 2);
					break;
				case eStatus.close_out:
					animator.SetInteger("state" , 3);
					break;
				case eStatus.end:
					animator.SetInteger("state" , 0);
					break;
					
			}
		}
	}
	
	public void Show() 		{ AnimeState = eStatus.open_in; }
	public void ShowEnd() 	{ AnimeState = eStatus.stay; }
	public void Close() 	{ AnimeState = eStatus.close_out; }
	public void CloseEnd()
    {
		AnimeState = eStatus.end; status = eStatus.end;
    }
	
	public static SummonDialog show(GameObject prefab)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
        SummonDialog dlg = obj.GetComponent<SummonDialog>();
		
		_dlg = dlg;
		
		return dlg;
	}
	
	public static SummonDialog show(GameObject prefab , PointTypes point_type , int unit_price , int amount , int total_price , int havePoint = 0 , bool warningFlag = false)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
        SummonDialog dlg = obj.GetComponent<SummonDialog>();

        _dlg = dlg;

		// With no continuity sprites the dialog returns before the tutorial, warning and count
		// setup.
		if (dlg.continuity.Count < 1)
			return dlg;
		//No button inactive
		if (pot.UsrData.LocalSettings.isTutorial)
		{
			dlg.buttons[0].gameObject.GetComponent<BoxCollider2D>().enabled = false;
		}

		if(dlg.warning != null)
			dlg.warning.enabled = warningFlag;
		
		if(dlg.overUnit != null)
		{
			dlg.overUnit.renderer.enabled = warningFlag;
			
			// The count shows amount only when the warning is on; otherwise it is hidden and its
			// text is left as it is.
			if(warningFlag)
				dlg.overUnit.text = amount.ToString();
		}
		
		return dlg;
	}
	
	public void hide()
	{
		// Acts on the last dialog created by show, which may not be this instance.
		_dlg._result = eResult.no;
        _dlg.AnimeState = eStatus.close_out;
	}
	
	public void destroy()
	{
		Object.Destroy(this.gameObject);
	}
	
	///////////////////////////////////////
	public bool isEnd { get{ return status == eStatus.end;} }
	
	public eResult result
	{
		get{ return _result;}
	}
	
	///////////////////////////////////////
    private void onTapedEvent(Control sender, int id, int status)
    {
		// Ids map by enum order: 1 is no, 2 is yes and 3 is buy.
		_result = (eResult)id;

		status = 4;
		AnimeState = eStatus.close_out;
    }
	
	void Start()
    {
		foreach(TextButton button in buttons)
		{
			button.onTapedEvent += onTapedEvent;
		}
		CommonDialog.ChildUnifyChk(gameObject);
		AnimeState = eStatus.open_in;
	}
}
