using UnityEngine;

/// <summary>
/// The tips shown while a battle loads: a title and a sentence; its OK asks for another tip.
/// </summary>
public class TipsDialog : CommonDialog {
	[SerializeField]
	private TextMesh	value_title;

	public TextMesh ValueTitle {
		get { return value_title; }
	}

	public static TipsDialog show( GameObject prefab, string title, string text ) {
		GameObject obj		= Instantiate( prefab ) as GameObject;
		TipsDialog dialog	= obj.GetComponent<TipsDialog>();
		dialog.value_title.text	= title;
		dialog.ValueText.text	= text;
		return dialog;
	}
}
