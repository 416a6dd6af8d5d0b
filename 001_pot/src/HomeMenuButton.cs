using UnityEngine;

public class HomeMenuButton : CtrlButton {
	[SerializeField]
	public string nextSceneName = "ui_title";

	#region public

	#endregion



	#region Private
	private float abs(float value)
	{
		if(value < 0) return -value;
		return value;
	}
	#endregion

	void Start () {
		// A tap leads to the scene that the button names; back returns home.
		onTapedEvent = delegate(Control sender, int id, int status) {
			ui_root.instance.fadeToEnd(nextSceneName, true);
		};
	}
	
	// Update is called once per frame
	void Update () {

		// Scale shrinks linearly with horizontal distance from 0: full size at x=0, 0.8 at
		// |x|>=24, e.g. x=12 gives 0.9.
		float weight = Mathf.Clamp (Mathf.Abs (gameObject.transform.localPosition.x) / 24f, 0.0f, 1f);
		float baseWeight = 1.0f * (1f - weight) + (1f * .8f) * weight;
		gameObject.transform.localScale = new Vector3 (baseWeight, baseWeight, baseWeight);

	}
	
}
