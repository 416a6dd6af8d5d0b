using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class InvitationCodeDialog : CommonDialog
{
	[SerializeField]
	private TextButton input_button;

	[SerializeField]
	private TextMesh input_value;
	
	[SerializeField]
	private TextMesh code_label;
	
	private string inputtedStr = string.Empty;
	
	private TouchScreenKeyboard keyboard;
	
	private TextValue text_value_type;
	
	private KeyboardTextPhase phase;
	
	public string InputtedStr
	{
		get
		{
			return inputtedStr;
		}
	}
	
	public enum KeyboardTextPhase
	{
		close,
		input,
	}
	
	public enum TextValue
    {
		code = 0,
    }
	
	public void textBox_onTaped( Control sender, int id, int status )
	{                
        keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default ,false,false);
        phase = KeyboardTextPhase.input;
		text_value_type = (TextValue)id;
		Debug.Log("テキストボックスをタップ");
	}

	public static InvitationCodeDialog createDialog( GameObject prefab )
	{
		GameObject prtDialog = Instantiate(
		prefab, Vector3.zero, Quaternion.identity ) as GameObject;
		InvitationCodeDialog dlg = prtDialog.GetComponent<InvitationCodeDialog>();
		dlg.input_button.onTapedEvent	= dlg.textBox_onTaped;

		return dlg;
	}
	
	void Update () 
	{
        switch (phase)
        {
			case KeyboardTextPhase.close:
				break;
			case KeyboardTextPhase.input:
				{
					TextPrint( input_value );
					break;
				}
        }
	}
	
	public void KeyBoardTextCheck(ref string str)
	{
	}
	
	public void TextPrint( TextMesh textMesh)
	{
		if(keyboard != null && keyboard.done)
		{
			inputtedStr = keyboard.text;
            textMesh.text = inputtedStr;
			phase = KeyboardTextPhase.close;
		}
	}
}
