/*
 * Check box on a text button: each tap flips the flag, and the flag picks which of two sprites is
 * shown.
 */
using UnityEngine;

public class Checkbox : TextButton {

	bool m_checked;
	[SerializeField]Sprite	spriteChecked;
	[SerializeField]Sprite	spriteNone;

	public bool isChecked{
		get{ return m_checked; }
		set{

			m_checked = value;
			if( value ){
				text_image.sprite = spriteChecked;
			}else{
				text_image.sprite = spriteNone;
			}
		}
	}

	public override void onTaped (Control sender, Vector2 pos, Vector2 dif) {
		// The flag and sprite are flipped before the base tap handler runs, so that handler sees
		// the new state.
		isChecked = !isChecked;
		base.onTaped (sender, pos, dif);
	}
}
