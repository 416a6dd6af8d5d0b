using UnityEngine;
using pot;

/// <summary>
/// The party screen (scene "ui_dollmenu_party"): one quest party at a time (doll_party_0), the
/// arrows turn to the previous or next party and the page marks show which one is shown; the
/// shown party becomes the player's quest party. The parties go to the server when the screen
/// is left. While a select dialog of the party is open, the arrows and marks are hidden
/// (onPagesShow). In the third tutorial it shows the tutorial's party and hosts newtutorial_3_4.
/// </summary>
public class ui_dollmenu_party : ui_template
{
	/// <summary>
	/// The quest parties' deck ids run from FIRST_DECK up to the multiplayer parties' first one.
	/// </summary>
	const int FIRST_DECK = 1;
	const int MULTI_DECK = 7;

	public delegate void onObjectShow(bool value);

	[SerializeField]
	private doll_party_0 party;

	[SerializeField]
	private pages pageMark;

	[SerializeField]
	private CtrlButton leftButton;

	[SerializeField]
	private CtrlButton rightButton;

	public newtutorial_3_4 tutorial_scene_3_4;

	private int deck_id;

	private bool isTutorial_3_4;
	private newtutorial_3_4.TutorialPhase tutorialStep = newtutorial_3_4.TutorialPhase.step101;
	private float tutorial_wait;

	protected override bool onLoad()
	{
		foreach (UsrDeckData deck in UsrData.Deck.Data)
		{
			foreach (UsrUnitData unit in deck.Units)
			{
				if (unit != null)
				{
					RuntimeData.requestLoadCard(unit.MstUnitData);
				}
			}
		}
		// The tutorial's party is made of dolls that the player doesn't own; their cards come
		// from the card bundle.
		RuntimeData.requestLoadBundle("card");
		StartCoroutine(RuntimeData.loadResource());
		return true;
	}

	protected override bool onLoading()
	{
		return !RuntimeData.isLoading;
	}

	protected override bool onInit()
	{
		title = global::commonButtons.eState.doll_party;
		BGM("08_Doll");

		// The third tutorial's party is deck 0, which doll_party_0 makes for the tutorial.
		isTutorial_3_4 = UsrData.LocalSettings.isTutorial && UsrData.LocalSettings.TutorialStep == 3;
		if (isTutorial_3_4)
		{
			UsrData.LocalSettings.TutorialStep2 = 4;
			deck_id = 0;
		}
		else
		{
			deck_id = UsrData.Status.DeckID;
		}

		party.onPagesShow = PagesShow;
		party.init(deck_id, !isTutorial_3_4);

		pageMark.init(MULTI_DECK - FIRST_DECK);
		if (!isTutorial_3_4)
		{
			pageMark.page = deck_id - FIRST_DECK;
		}
		leftButton.onTapedEvent = delegate(Control sender, int a, int b) {
			ChangeDeck(-1);
		};
		rightButton.onTapedEvent = delegate(Control sender, int a, int b) {
			ChangeDeck(1);
		};

		if (isTutorial_3_4)
		{
			// The menu's tap that opened this screen is spent; step 105 waits for the next one.
			root.isTutorialTap = false;
			PagesShow(false);
			newtutorial_3_4.ui_dollmenu_party = this;
			root.showMenu("newtutorial_3_4");
		}
		return base.onInit();
	}

	protected override bool onUpdate()
	{
		if (isTutorial_3_4)
		{
			TutorialUpdate_3_4();
		}
		return base.onUpdate();
	}

	/// <summary>
	/// Back from a status screen: the open select dialog shows the dolls' changes.
	/// </summary>
	public override bool onFocus(bool value)
	{
		if (value)
		{
			party.SelectDialogConversionChk();
		}
		return base.onFocus(value);
	}

	public override void onBackTaped()
	{
		// The tutorial leads on by itself.
		if (isTutorial_3_4)
		{
			return;
		}
		base.onBackTaped();
	}

	public override void dispose()
	{
		if (isTutorial_3_4)
		{
			if (tutorial_scene_3_4 != null)
			{
				tutorial_scene_3_4.SelfDestroy();
			}
			root.isTutorialTap = false;
		}
		else
		{
			UsrData.kickServerData();
		}
		base.dispose();
	}

	/// <summary>
	/// Turns to the previous (-1) or next (1) quest party, round.
	/// </summary>
	private void ChangeDeck(int step)
	{
		int count = MULTI_DECK - FIRST_DECK;
		deck_id = FIRST_DECK + (deck_id - FIRST_DECK + step + count) % count;
		UsrData.Status.DeckID = deck_id;
		party.init(deck_id, true);
		pageMark.page = deck_id - FIRST_DECK;
	}

	private void PagesShow(bool value)
	{
		pageMark.gameObject.SetActive(value);
		leftButton.gameObject.SetActive(value);
		rightButton.gameObject.SetActive(value);
	}

	#region Tutorial
	/// <summary>
	/// The tutorial's steps, as newtutorial_3_4 moves them on: 101 and 106 go on at once, 102
	/// after half a second, 103, 104 and 107 on a tap of its text, 105 on the tap of the doll
	/// menu's shortcut and 108 on the tap of the enhance menu, which leaves for the enhance
	/// screen and its tutorial.
	/// </summary>
	private void TutorialUpdate_3_4()
	{
		if (tutorial_scene_3_4 == null)
		{
			return;
		}
		tutorial_scene_3_4.doUpdate();

		switch (tutorialStep)
		{
		case newtutorial_3_4.TutorialPhase.step101:
		case newtutorial_3_4.TutorialPhase.step106:
			tutorial_scene_3_4.StepAdd();
			break;
		case newtutorial_3_4.TutorialPhase.step102:
			if (tutorial_wait >= 0.5f)
			{
				tutorial_scene_3_4.StepAdd();
			}
			else
			{
				tutorial_wait += Time.deltaTime;
			}
			break;
		case newtutorial_3_4.TutorialPhase.step105:
			if (root.isTutorialTap)
			{
				root.isTutorialTap = false;
				tutorial_scene_3_4.StepAdd();
			}
			break;
		}
	}

	public void Tutorial3_4_FunctionChangeStep(newtutorial_3_4.TutorialPhase step)
	{
		tutorialStep = step;
		tutorial_wait = 0f;
		switch (step)
		{
		case newtutorial_3_4.TutorialPhase.step102: tutorial_scene_3_4.Step102Init(); break;
		case newtutorial_3_4.TutorialPhase.step103: tutorial_scene_3_4.Step103Init(); break;
		case newtutorial_3_4.TutorialPhase.step104: tutorial_scene_3_4.Step104Init(); break;
		case newtutorial_3_4.TutorialPhase.step105: tutorial_scene_3_4.Step105Init(); break;
		case newtutorial_3_4.TutorialPhase.step106: tutorial_scene_3_4.Step106Init(); break;
		case newtutorial_3_4.TutorialPhase.step107: tutorial_scene_3_4.Step107Init(); break;
		case newtutorial_3_4.TutorialPhase.step108:
			tutorial_scene_3_4.Step108Init();
			// The enhance screen that the next tap opens runs the tutorial's next part.
			UsrData.LocalSettings.TutorialStep2 = 5;
			break;
		}
		UsrData.LocalSettings.TutorialSubStep = (int)step;
	}
	#endregion
}
