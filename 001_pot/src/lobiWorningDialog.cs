using UnityEngine;

/// <summary>
/// A warning about Lobi's recording and posting (a CommonDialog): the title and the text that the
/// caller gives, closed by its button.
/// </summary>
public class lobiWorningDialog : CommonDialog
{
	public static lobiWorningDialog show(GameObject prefab, string title, string text)
	{
		GameObject obj = GameObject.Instantiate(prefab) as GameObject;
		lobiWorningDialog dlg = obj.GetComponent<lobiWorningDialog>();
		dlg.title_label.text = title;
		dlg.text_label.text = text;
		return dlg;
	}
}
