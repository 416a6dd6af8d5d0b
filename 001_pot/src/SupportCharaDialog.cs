using UnityEngine;

/// <summary>
/// The support character's word on a map that the player has not played yet, before the quest
/// starts: the character as the screen draws it, and the map's explanation. OK starts the quest.
/// </summary>
public class SupportCharaDialog : CommonDialog {

	[SerializeField]
	private SupportChara support_chara;

	public static SupportCharaDialog show(GameObject prefab, CharaSprite chara, string text) {
		GameObject obj = GameObject.Instantiate(prefab) as GameObject;
		SupportCharaDialog dlg = obj.GetComponent<SupportCharaDialog>();
		CharaSprite sprite = dlg.support_chara.SupportCharaSprite;
		sprite.sprite = chara.sprite;
		sprite.ResSprite = chara.ResSprite;
		sprite.AnimId = chara.AnimId;
		dlg.text_label.text = text;
		return dlg;
	}
}
