/*
 * Shows a dialog with a title, a body and an optional over-count line, and opens and closes it
 * through an Animator integer named state. A static show creates the instance. Start then hooks
 * every button and sets open_in, and ShowEnd, Close and CloseEnd step the state to stay, close_out
 * and end. A tapped button stores its id as the result and starts close-out. Callers poll isEnd
 * and result, then call destroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class DollSurplusDialog : MonoBehaviour
{
	public enum TextType
	{
		summon		,
		summon_over	,
		quest		,
		quest_over	,
	}
	
	public enum eResult{
		_none_	,
		extension  ,
		dollbox  ,
	}
	
	public enum eStatus
	{
		_none		,
		open_in	,
		stay		,
		close_out	,
		end			,
	}
	
	eStatus status;
	
	public Animator animator;
	
	[SerializeField]
	public TextMesh	Doll_Surplus_title;
	
	[SerializeField]
	public TextMesh	Doll_Surplus_OverText;
	
	[SerializeField]
	public TextMesh	Doll_Surplus_text;
	
	[SerializeField]
	List<TextButton>	buttons = new List<TextButton>();
	
	eResult _result;
	
	public eStatus AnimeState
	{
		get { return status; }
		set
		{
			// Returning on an unchanged value keeps the animator from being re-triggered, and
			// because status starts as _none, setting _none first does nothing.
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
				// end writes 0 like _none, so the animator returns to its idle value while isEnd
				// reports true.
				case eStatus.end:
					animator.SetInteger("state" , 0);
					break;
					
			}
		}
	}
	
	public void Show() 		{ AnimeState = eStatus.open_in; }
	public void ShowEnd() 	{ AnimeState = eStatus.stay; }
	public void Close() 	{ AnimeState = eStatus.close_out; }
	public void CloseEnd() 	{ AnimeState = eStatus.end; }

	public static DollSurplusDialog show(GameObject prefab)
	{
		GameObject obj = Instantiate(prefab , Vector3.zero , Quaternion.identity) as GameObject;
        DollSurplusDialog dlg = obj.GetComponent<DollSurplusDialog>();
		
		return dlg;
	}
	
	public static DollSurplusDialog show(GameObject prefab , TextType type , int above)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
        DollSurplusDialog dlg = obj.GetComponent<DollSurplusDialog>();
		
		dlg.Doll_Surplus_title.text = pot.MstData.LibraryTextData["dt2301t"];
		dlg.Doll_Surplus_text.text = pot.MstData.LibraryTextData["dt2302"];
		
		// Only the two summon types touch the over line: summon clears it and summon_over formats
		// above into it, so above 5 is placed into the dt2301 text. Quest types leave the prefab
		// text as it is.
		switch(type)
		{
			case TextType.summon:
				dlg.Doll_Surplus_OverText.text = null;
				break;
			case TextType.summon_over:
				dlg.Doll_Surplus_OverText.text = string.Format(pot.MstData.LibraryTextData["dt2301"] , above);
				break;
		}
		
		return dlg;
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
		// Button ids map by enum order, so id 1 gives extension and id 2 gives dollbox.
		_result = (eResult)id;
		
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
