/*
 * Shows a text balloon built from a prefab and reports taps on its buttons. show instantiates the
 * prefab and sets the first text. The caller polls isTapedEnd, and while the text was not marked
 * last it feeds the next line through TextChange, which clears the flag again. Only a tap on last
 * text starts the close animation and sets DialogClose.
 */
using UnityEngine;

public class BalloonDialog : CommonDialog
{
	public bool DialogClose = false;
	private bool taped_end = false;
	public bool isTapedEnd{ get{return taped_end;} set{taped_end = value;} }

	bool last_text = true;

	//==========================================================================
	// 関数：
	//==========================================================================
	public static BalloonDialog show( GameObject prefab, string str, bool last=true )
	{
		GameObject go = GameObject.Instantiate(prefab,Vector3.zero,Quaternion.identity) as GameObject;
		BalloonDialog dialog = go.GetComponent<BalloonDialog>();

		//テロップのテキスト変更
		dialog.TextChange(str, last);

		return dialog;
	}



	//==========================================================================
	// フレームワーク関数：
	//==========================================================================

	//--------------------------------------------
	// Start
	//--------------------------------------------
	void Start () 
	{
		CommonDialog.ChildUnifyChk(gameObject);

		foreach( TextButton btn in buttons )
		{
			SpriteAlpha sa = btn.GetComponent<SpriteAlpha>();
			buttons_spriteAlpha.Add( sa );
			btn.onTapedEvent += onTapedEvent;
		}	
		AnimeState		= eStatus.open_in;

	}

	/// <summary>
	/// Id 100 is ignored entirely; any other id becomes the dialog result and marks the current
	/// text as tapped through.
	/// </summary>
	override protected void onTapedEvent( Control sender, int id, int status )
	{
		//全部優先
		if(id == 100)
		{
			return;
		}

		_result = (CommonDialog.eResult)id;

		if(last_text)
		{
			AnimeState = eStatus.close_out;
			DialogClose = true;
		}
		taped_end = true;
	}
	//--------------------------------------------
	// テロップのテキストを変更
	//--------------------------------------------
	public void TextChange(string str, bool last)
	{
		if( ValueText != null )
		{
			ValueText.text = str;
		}
		last_text = last;
		taped_end = false;
	}
}
