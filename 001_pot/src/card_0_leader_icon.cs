/*
 * Leader icon control whose drag handling simply defers to Control.
 */
using UnityEngine;

public class card_0_leader_icon : Control {
	public override void onMoved (Control sender, Vector2 pos, Vector2 dif) {
		// 引っ張っているのは card_0 のため
		base.onMoved (sender, pos, dif);
	}
}
