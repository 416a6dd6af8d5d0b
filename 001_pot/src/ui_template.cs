/*
 * A minimal SceneBase screen: onInit enables the root, initialises the header bar and shows the
 * common buttons for the serialized title state, and onUpdate only returns true each frame.
 */
using pot;
using UnityEngine;
using Calrivio;

public class ui_template :  SceneBase {
    [SerializeField] protected commonButtons.eState    title = commonButtons.eState.result_clear;

	protected override bool onStart() {
		return true;
	}

	protected override bool onInit() {
		root.enableAll();
		headerBar.onInit();
		commonButtons.show(title);
		return	true;
	}

	protected override bool onUpdate() {
		
		return	true;
	}

	private void shortcutBar_onSelect(object sender, string value) {
		fadeToEnd(value);
	}

}
