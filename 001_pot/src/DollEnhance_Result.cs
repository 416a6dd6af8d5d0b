using UnityEngine;
using pot;

/// <summary>
/// The result of an enhancement (scene "ui_enhance_result"): the enhance screen's base doll as it
/// went in and as it came out, in the result dialog. Its first button enhances the same doll
/// again (the enhance screen reopens on it), the second goes back to the enhance screen from the
/// start; the materials are gone either way. In the tutorial it hosts newtutorial_3_6, whose steps
/// end the third tutorial and lead home.
/// </summary>
public class DollEnhance_Result : ui_template
{
	[SerializeField]
	private GameObject dollResultDialogPrefab;

	public newtutorial_3_6 tutorial_scene_3_6;

	private UsrUnitData before;
	private UsrUnitData unit;
	private DollResultDialog result_dialog;

	private bool isTutorial_3;
	private newtutorial_3_6.TutorialPhase tutorialStep = newtutorial_3_6.TutorialPhase.step1;
	private float tutorial_wait;

	protected override bool onLoad()
	{
		// The player's doll came back from the server anew; the tutorial's was enhanced in place.
		before = ui_dollmenu_enhance.temp_BaseUnit;
		unit = UsrData.LocalSettings.isTutorial ? before : UsrData.GetUnit(before.UnitID);
		RuntimeData.requestLoadCard(unit.MstUnitData);
		StartCoroutine(RuntimeData.loadResource());
		return true;
	}

	protected override bool onLoading()
	{
		return !RuntimeData.isLoading;
	}

	protected override bool onInit()
	{
		title = global::commonButtons.eState.doll_strengthen;
		BGM("08_Doll");

		result_dialog = DollResultDialog.show(dollResultDialogPrefab, before != unit ? before : null, unit);
		result_dialog.transform.parent = transform;

		if (UsrData.LocalSettings.isTutorial)
		{
			isTutorial_3 = true;
			newtutorial_3_6.DollEnhance_Result = this;
			root.showMenu("newtutorial_3_6");
		}
		return base.onInit();
	}

	protected override bool onUpdate()
	{
		if (isTutorial_3)
		{
			TutorialUpdate_3();
		}
		else if (result_dialog != null && result_dialog.isEnd)
		{
			bool again = (result_dialog.result == DollResultDialog.eResult.ok);
			result_dialog.destroy();
			result_dialog = null;

			ui_dollmenu_enhance.temp_MateUnit = null;
			if (again)
			{
				RuntimeData.OkStlengthenRepeat(unit.UnitID);
				ui_dollmenu_enhance.temp_BaseUnit = unit;
				ui_dollmenu_enhance.init_phase = ui_dollmenu_enhance.ePhase.stay_change;
			}
			else
			{
				RuntimeData.NotStlengthenRepeat();
				ui_dollmenu_enhance.temp_BaseUnit = null;
			}
			fadeToBack();
		}
		return base.onUpdate();
	}

	public override void onBackTaped()
	{
		// The tutorial leads on by itself.
		if (isTutorial_3)
		{
			return;
		}
		base.onBackTaped();
	}

	#region Tutorial
	/// <summary>
	/// The tutorial's steps, as newtutorial_3_6 moves them on: 1 and 3 go on at once, 2 after half
	/// a second, 4 to 6 on a tap of its text, and 7 ends the third tutorial.
	/// </summary>
	private void TutorialUpdate_3()
	{
		if (tutorial_scene_3_6 == null)
		{
			return;
		}
		tutorial_scene_3_6.doUpdate();

		switch (tutorialStep)
		{
		case newtutorial_3_6.TutorialPhase.step1:
		case newtutorial_3_6.TutorialPhase.step3:
			tutorial_scene_3_6.StepAdd();
			break;
		case newtutorial_3_6.TutorialPhase.step2:
			if (tutorial_wait >= 0.5f)
			{
				tutorial_scene_3_6.StepAdd();
			}
			else
			{
				tutorial_wait += Time.deltaTime;
			}
			break;
		case newtutorial_3_6.TutorialPhase.step7:
			isTutorial_3 = false;
			tutorial_scene_3_6.SelfDestroy();
			UsrData.tutolialStep(4, 7);
			UsrData.LocalSettings.TutorialStep2 = 1;
			root.fadeToEnd("ui_home", false);
			break;
		}
	}

	public void Tutorial3_FunctionChangeStep(newtutorial_3_6.TutorialPhase step)
	{
		tutorialStep = step;
		tutorial_wait = 0f;
		switch (step)
		{
		case newtutorial_3_6.TutorialPhase.step2: tutorial_scene_3_6.Step2Init(); break;
		case newtutorial_3_6.TutorialPhase.step3: tutorial_scene_3_6.Step3Init(); break;
		case newtutorial_3_6.TutorialPhase.step4: tutorial_scene_3_6.Step4Init(); break;
		case newtutorial_3_6.TutorialPhase.step5: tutorial_scene_3_6.Step5Init(); break;
		case newtutorial_3_6.TutorialPhase.step6: tutorial_scene_3_6.Step6Init(); break;
		case newtutorial_3_6.TutorialPhase.step7: tutorial_scene_3_6.Step7Init(); break;
		}
		UsrData.LocalSettings.TutorialSubStep = (int)step;
	}
	#endregion
}
