/*
 * Instantiates a mode dialog and activates the DialogShowText whose list index equals the mode's
 * integer value.
 */
using UnityEngine;
using System.Collections.Generic;
using pot;

public class ModeDialog : CommonDialog {
	
	public enum eMode{
		_none_ = 0,
		change_day,
		box_limit,
        stamina_over,
	};

    [SerializeField] 
    protected List<DialogShowText> dialog_show_text = new List<DialogShowText>();

    public static ModeDialog show(GameObject prefab, eMode mode){
        GameObject obj = GameObject.Instantiate(prefab) as GameObject;
        ModeDialog dlg = obj.GetComponent<ModeDialog>();
        // E.g. box_limit is 2, so entry 2 is shown. Indexes at or past the end of the list return
        // null and nothing is activated.
        DialogShowText dst = dlg.GetDialogShowText((int)mode);
        if (dst != null)
        {
            dst.gameObject.SetActive(true);
        }
        return dlg;
    }

    public DialogShowText GetDialogShowText(int i)
    {
        if (dialog_show_text == null || dialog_show_text.Count <= i) return null;
        return dialog_show_text[i];
    }
}
