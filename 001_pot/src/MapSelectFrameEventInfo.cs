/*
 * Shows or hides the event-period label and sets its text on the attached TextMesh.
 */
using UnityEngine;

//! マップ選択画面 イベント日時
public class MapSelectFrameEventInfo : MonoBehaviour {

	[SerializeField]
	private TextMesh textMesh;

	public void show(string text)	{
		gameObject.SetActive(true);
		Text = text;
	}
	public void hide()	{
		gameObject.SetActive(false);
	}

	public string Text {
		get { return this.textMesh.text; }
		set { this.textMesh.text = value; }
	}
}
