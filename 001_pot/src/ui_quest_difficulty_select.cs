/*
 * Shows the quest difficulty choice: three buttons whose taps all reach onTaped, where ids 1 to 3
 * pick the quest sheet of the same number and fade to ui_quest. Each button is labelled with the
 * player's advance on that sheet. In the tutorial, onInit enters phase step1, which opens the
 * newtutorial_4_2 overlay and links it through static fields. From then on, the public
 * Tutorial4_ChangeStep methods move the phase and onUpdate steps the overlay each frame. Only the
 * beginner tap at sub-step 4 is let through, and Tutorial4_FunctionStep4 then removes the overlay.
 */
using UnityEngine;

public class ui_quest_difficulty_select : ui_template
{
	[SerializeField] private DifficultyButton beginner;
	[SerializeField] private DifficultyButton intermediate;
	[SerializeField] private DifficultyButton advanced;


	/// <summary>
	/// Set on entering step1 and cleared once the step4 tap is handled; while false, onUpdate runs
	/// no tutorial phases.
	/// </summary>
	bool isTutorial_4;
	Tutorial4Phase tutorialStep4;
	/// <summary>
	/// Seconds spent in phase step2, reset to zero by Tutorial4_ChangeStep2.
	/// </summary>
	float tutorial_wait = 0.0f;

	/// <summary>
	/// Static so it can be reached from outside; this class only reads it, and step1 waits each
	/// frame until it is set.
	/// </summary>
	public static newtutorial_4_2 tutorial_scene = null;

	//チュートリアル
	public enum Tutorial4Phase
	{
		/// <summary>
		/// Ordinals matter: the setter stores (int)value as TutorialSubStep, so step4 is the
		/// sub-step 4 that onTaped checks.
		/// </summary>
		_none = 0,
		step1,
		step2,
		step3,
		step4,
		step5,
	};




	public override void dispose()
	{
		base.dispose();
	}

	protected override bool onLoad()
	{
		return base.onLoad();
	}

	protected override bool onInit()
	{
		this.root.telopBar.Text
			= pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Quest).Sentence;

		this.commonButtons.show(global::commonButtons.eState.quest_stage);

		// All three buttons share one handler, which tells them apart only by the tap's id; ids
		// other than 1 to 3 do nothing.
		beginner.Button.onTapedEvent = new Control.Event(onTaped);
		intermediate.Button.onTapedEvent = new Control.Event(onTaped);
		advanced.Button.onTapedEvent = new Control.Event(onTaped);

		// Sheets 1, 2 and 3 match the tap ids 1, 2 and 3 that onTaped maps to the same sheets.
		beginner.StageAdvText = StageAdvText(1);
		intermediate.StageAdvText = StageAdvText(2);
		advanced.StageAdvText = StageAdvText(3);

		this.shortcutBar.show();

		SceneBase.BGM("62_Stage_Select");

		if (pot.UsrData.LocalSettings.isTutorial)
		{
			TutorialStep4 = Tutorial4Phase.step1;
		}

		return true;
	}

	public override void onBackTaped()
	{
		// スプライトを全て破棄する
		RuntimeData.unloadCardSpriteAll();

		// テクスチャ破棄
		Resources.UnloadUnusedAssets();

		base.onBackTaped();
	}

	void onTaped(Control sender, int id, int status)
	{
		// During the tutorial, every tap is dropped except id 1 at tutorial step 4, sub-step 4;
		// that tap sets isTutorialTap for Tutorial4_FunctionStep4 and falls through to open sheet
		// 1.
		if (isTutorial_4)
		{
			if (id == 1 && pot.UsrData.LocalSettings.TutorialStep == 4 && pot.UsrData.LocalSettings.TutorialSubStep == 4)
			{
				this.root.isTutorialTap = true;
			}
			else
			{
				return;
			}
		}


		switch (id)
		{
			case 1:
				ui_quest.setOpenSheet(1);
				fadeToEnd("ui_quest");
				break;
			case 2:
				ui_quest.setOpenSheet(2);
				fadeToEnd("ui_quest");
				break;
			case 3:
				ui_quest.setOpenSheet(3);
				fadeToEnd("ui_quest");
				break;
		}
	}

	protected override bool onUpdate()
	{
		//チュートリアルアップデート
		if (isTutorial_4)
		{
			TutorialUpdate_4();
		}

		// お知らせがループから切り替わったときには即時に更新
		if (this.root.telopBar.LoopChange)
		{
			this.root.telopBar.Text
				= pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Quest).Sentence;
		}

		if (pot.UsrData.LocalSettings.isTutorial)
		{
			// Done every frame, not once, so the back button stays hidden for the whole tutorial.
			this.commonButtons.backButton.gameObject.SetActive(false);
		}

		return base.onUpdate();
	}

	string StageAdvText(int sheet_id)
	{
		int stage_number = pot.UsrData.Status.QuestAdvance.GetAdvanceStageNumber(sheet_id);
		int advetrue_number = pot.UsrData.Status.QuestAdvance.GetAdvanceMapNumber(sheet_id);
		return string.Format("ステージ　{0}-{1}", stage_number, advetrue_number);
	}

	/// <summary>チュートリアル用の処理</summary>
	Tutorial4Phase TutorialStep4
	{
		set
		{
			tutorialStep4 = value;
			switch (tutorialStep4)
			{
				case Tutorial4Phase.step1: // チュートリアル開始
					isTutorial_4 = true;
					// Only the beginner's tap of step 4 counts, not the battle menu's that led here.
					this.root.isTutorialTap = false;

					// シーン削除前に親オブジェクトをこのシーンに変更
					newtutorial_4_2.ui_quest_difficulty_select = this;

					this.root.showMenu("newtutorial_4_2");
					break;
				case Tutorial4Phase.step2:
					tutorial_scene.Step2Init();
					break;
				case Tutorial4Phase.step3:
					tutorial_scene.Step3Init();
					break;
				case Tutorial4Phase.step4:
					tutorial_scene.Step4Init();
					break;
				case Tutorial4Phase.step5:
					tutorial_scene.Step5Init();
					break;
			}

			// Written after the per-step work as the enum ordinal, e.g. step4 is stored as 4.
			pot.UsrData.LocalSettings.TutorialSubStep = (int)value;
		}
	}

	/// <summary>チュートリアル用の処理</summary>
	void TutorialUpdate_4()
	{
		// The overlay is stepped before the phase function runs, and only once it has registered
		// itself in tutorial_scene.
		if (tutorialStep4 != Tutorial4Phase._none)
		{
			if (tutorial_scene != null)
			{
				tutorial_scene.doUpdate();
			}
		}

		switch (tutorialStep4)
		{
			// 初期化待ち
			case Tutorial4Phase._none:
				break;
			case Tutorial4Phase.step1:
				Tutorial4_FunctionStep1();
				break;
			case Tutorial4Phase.step2:
				Tutorial4_FunctionStep2();
				break;
			case Tutorial4Phase.step3:
				Tutorial4_FunctionStep3();
				break;
			case Tutorial4Phase.step4:
				Tutorial4_FunctionStep4();
				break;
			case Tutorial4Phase.step5:
				Tutorial4_FunctionStep5();
				break;
		}
	}

	//各Step毎に必要な情報を記載

	void Tutorial4_FunctionStep1()
	{
		// Calls StepAdd every frame the overlay exists; the phase itself only moves when a
		// Tutorial4_ChangeStep method is called.
		if (tutorial_scene != null)
		{
			tutorial_scene.StepAdd();
		}
	}

	void Tutorial4_FunctionStep2()
	{
		// At 60 fps each frame adds about 0.0167, so StepAdd starts after roughly 12 frames and
		// repeats each frame until the phase changes.
		if (tutorial_wait < 0.2f)
		{
			tutorial_wait += Time.deltaTime;
		}
		else
		{
			tutorial_scene.StepAdd();
		}
	}

	void Tutorial4_FunctionStep3()
	{
	}

	void Tutorial4_FunctionStep4()
	{
		// Consumes the flag set by onTaped, which has already started the fade to ui_quest, then
		// stops tutorial updates and removes the overlay.
		if (this.root.isTutorialTap)
		{
			this.root.isTutorialTap = false;

			isTutorial_4 = false;
			tutorial_scene.SelfDestroy();


		}
	}

	void Tutorial4_FunctionStep5()
	{
	}

	/// <summary>各場面から濃くfunction作成時は同一関数に飛ばし、変更のみ切り替える</summary>
	public void Tutorial4_FunctionChangeStep(newtutorial_4_2.TutorialPhase step)
	{
		switch (step)
		{
			case newtutorial_4_2.TutorialPhase.step1:
				Tutorial4_ChangeStep1();
				break;
			case newtutorial_4_2.TutorialPhase.step2:
				Tutorial4_ChangeStep2();
				break;
			case newtutorial_4_2.TutorialPhase.step3:
				Tutorial4_ChangeStep3();
				break;
			case newtutorial_4_2.TutorialPhase.step4:
				Tutorial4_ChangeStep4();
				break;
			case newtutorial_4_2.TutorialPhase.step5:
				Tutorial4_ChangeStep5();
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Empty because onInit sets step1 itself.
	/// </summary>
	public void Tutorial4_ChangeStep1()
	{
	}

	public void Tutorial4_ChangeStep2()
	{
		TutorialStep4 = Tutorial4Phase.step2;
		// Reset after the setter so the 0.2 s wait in step2 starts from zero.
		tutorial_wait = 0.0f;
	}

	public void Tutorial4_ChangeStep3()
	{
		TutorialStep4 = Tutorial4Phase.step3;
	}

	public void Tutorial4_ChangeStep4()
	{
		TutorialStep4 = Tutorial4Phase.step4;

	}

	public void Tutorial4_ChangeStep5()
	{
		TutorialStep4 = Tutorial4Phase.step5;
	}
}
