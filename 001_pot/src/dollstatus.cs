using UnityEngine;
using pot;

/// <summary>
/// The status screen of one doll (scene "ui_dollstatus"), which show opens over the current
/// screen. Back returns to that screen; a caller that sets onBackEvent after show gets the back
/// tap instead (once), to go on elsewhere. With favorite, the doll's favourite mark is shown.
/// </summary>
public class dollstatus : SceneBase
{
	const string SCENE_NAME = "ui_dollstatus";

	public static Control.Event onBackEvent;

	static UsrUnitData unit;
	static bool favorite;

	[SerializeField]
	private dollstatus_layout layout;

	[SerializeField]
	private GameObject favoriteMark;

	dollstatus()
	{
		isPopup = true;
	}

	public static void show(UsrUnitData unit_data, bool favorite_button)
	{
		unit = unit_data;
		favorite = favorite_button;
		onBackEvent = null;
		ui_root.instance.fadeToEnd(SCENE_NAME, false);
	}

	protected override bool onLoad()
	{
		RuntimeData.requestLoadCard(unit.MstUnitData, null);
		StartCoroutine(RuntimeData.loadResource());
		return true;
	}

	protected override bool onLoading()
	{
		return !RuntimeData.isLoading;
	}

	protected override bool onInit()
	{
		layout.init(unit);
		favoriteMark.SetActive(favorite && unit.Favorite);
		commonButtons.show(commonButtons.eState.doll);
		return true;
	}

	public override void onBackTaped()
	{
		if (onBackEvent != null)
		{
			Control.Event backEvent = onBackEvent;
			onBackEvent = null;
			backEvent(null, 0, 0);
			return;
		}
		base.onBackTaped();
	}
}
