/*
 * Sets a common dialog's label to one of three receipt messages, chosen by mode.
 */
using UnityEngine;

public class MailReciptDialog : CommonDialog
{
	public enum eMode
	{
		_none_ ,
		all_recipt  ,
		new_recipt  ,
		no_recipt  ,
	}

	eMode _type;
	
	public static MailReciptDialog show(GameObject prefab , eMode type , int get_present = 1)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
        MailReciptDialog dlg = obj.GetComponent<MailReciptDialog>();
		
		switch(type)
		{
			case eMode.all_recipt:
				// get_present defaults to 1 and is formatted into the dt1204 text; _none_ leaves
				// the prefab label unchanged.
				dlg.text_label.text = string.Format(pot.MstData.LibraryTextData["dt1204"] , get_present);
				break;
			case eMode.new_recipt:
				dlg.text_label.text = pot.MstData.LibraryTextData["dt1201"];
				break;
			case eMode.no_recipt:
				dlg.text_label.text = pot.MstData.LibraryTextData["dt1202"];
				break;
		}
		
		return dlg;
	}
}
