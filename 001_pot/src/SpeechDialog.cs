using UnityEngine;

/// <summary>
/// A speech balloon of the princess. Shown with stay, it stands at once without its opening
/// animation (the map select keeps one and changes its text); otherwise it opens like any dialog.
/// The small triangle tells that more is to come.
/// </summary>
public class SpeechDialog : CommonDialog {

	[SerializeField]
	private GameObject sankaku;

	private bool stay_start = false;

	public static SpeechDialog showPrincess(GameObject prefab, string text, bool stay, bool next) {
		GameObject obj = GameObject.Instantiate(prefab) as GameObject;
		SpeechDialog dlg = obj.GetComponent<SpeechDialog>();
		dlg.stay_start = stay;
		dlg.TextChange(text, next);
		return dlg;
	}

	protected override void onStart() {
		if (stay_start) {
			AnimeState = eStatus.stay;
		}
	}

	public void TextChange(string text, bool next) {
		text_label.text = text;
		sankaku.SetActive(next);
	}
}
