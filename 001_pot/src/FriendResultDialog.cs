using UnityEngine;

/// <summary>
/// The notice that a friend request after a result can't be made: the player's own friend list is
/// full, or the other player's is. It closes on its button, and the screen then destroys it.
/// </summary>
public class FriendResultDialog : CommonDialog {

	public static FriendResultDialog show(GameObject prefab, string text) {
		GameObject obj = GameObject.Instantiate(prefab) as GameObject;
		FriendResultDialog dlg = obj.GetComponent<FriendResultDialog>();
		if (dlg.text_label != null) {
			dlg.text_label.text = text;
		}
		return dlg;
	}
}
