using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class DataMigrationDialog : CommonDialog
{
	[SerializeField]
	private TextButton usrId_button;
	[SerializeField]
	private TextButton code_button;

	[SerializeField]
	private TextMesh usrId_value;
	[SerializeField]
	private TextMesh code_value;
	
	[SerializeField]
	private TextMesh usrId_label;
	[SerializeField]
	private TextMesh code_label;
	
	[SerializeField]
	private Canvas canvas;
	
	[SerializeField]
	private UnityEngine.UI.InputField inputPlayerID;
	
	[SerializeField]
	private UnityEngine.UI.InputField inputCode;
	
	private string inputtedStr = string.Empty;
	
	private TouchScreenKeyboard keyboard;
	
	private KeyboardTextPhase phase;
	
	public enum KeyboardTextPhase
	{
		close,
		input,
	}
	
	private TextValue text_value_type = TextValue.usrId;
    public enum TextValue
    {
		usrId	= 3,
		code	= 4,
    }
	
	public string PlayerID
	{
		get
		{
			return usrId_value.text;
		}
	}
	
	public string Code
	{
		get
		{
			return code_value.text;
		}
	}
	
	public void textBox_onTaped( Control sender, int id, int status )
	{                
        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.NumberPad,false,false);
        phase = KeyboardTextPhase.input;
		text_value_type = (TextValue)id;
		Debug.Log("テキストボックスをタップ");
	}

	public static DataMigrationDialog createDialog( GameObject prefab )
	{
		GameObject prtDialog = Instantiate(prefab)as GameObject;
		DataMigrationDialog dlg = prtDialog.GetComponent<DataMigrationDialog>();
		
		dlg.usrId_button.onTapedEvent	= dlg.textBox_onTaped;
		dlg.code_button.onTapedEvent	= dlg.textBox_onTaped;

		if( dlg.usrId_value != null )
		{
			dlg.usrId_value.text = pot.Env.PlayerID.ToString();
		}
		if( dlg.code_label != null )
		{
			dlg.code_label.text = string.Empty;
		}
		
		if( dlg.title_label != null )
		{
			dlg.title_label.text				= pot.MstData.LibraryTextData["dt4801t"];
		}
		if( dlg.usrId_label != null )
		{
			dlg.usrId_label.text				= pot.MstData.LibraryTextData["dt4801"];
		}
		if( dlg.code_label != null )
		{
			dlg.code_label.text					= pot.MstData.LibraryTextData["dt4802"];
		}
		
		return dlg;
	}
	
	protected override void onStart()
	{
		canvas.gameObject.SetActive( false );
	}
	
	void Update () 
	{
        switch (phase)
        {
			case KeyboardTextPhase.close:
				break;
			case KeyboardTextPhase.input:
				{
					switch( text_value_type )
					{
						case TextValue.usrId:
							TextPrint( ref usrId_value );
							break;
						
						case TextValue.code:
							TextPrint( ref code_value );
							break;
					}
					break;
				}
        }
	}
	
	public void KeyBoardTextCheck(ref string str)
	{
		//数値を入力させる場合：
		string numText = string.Empty;
		foreach(char c in str)
		{
			if(c >= '0' && c <= '9')
			{
				numText += c;
			}
		}
		str = numText;
	}
	
	
	public void TextPrint(ref TextMesh textMesh)
	{
		if(keyboard != null)
		{
			string text = keyboard.text;
			KeyBoardTextCheck( ref text );
			keyboard.text = text;
		}
		
		if(keyboard != null && keyboard.done)
		{
			inputtedStr = keyboard.text;
            textMesh.text = inputtedStr;
			phase = KeyboardTextPhase.close;
		}
	}
}
