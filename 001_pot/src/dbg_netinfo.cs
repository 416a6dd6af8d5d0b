/*
 * Debug scene with a button, console text and scroll pane; onInit only gives the button an empty
 * tap handler before deferring to the base.
 */
using UnityEngine;
using System.Collections;


public class dbg_netinfo : SceneBase
{
	[SerializeField]
	private CtrlButton		button;

	[SerializeField]
	private TextMesh		console;

	[SerializeField]
	private ScrollPane		scroll;

	private Hashtable		headers = new Hashtable();

	protected override bool onInit()
	{
		button.onTapedEvent = (Control c, int i, int n) =>
		{
		};

		return base.onInit();
	}

	protected override bool onLoad()
	{
		return base.onLoad();
	}
}
