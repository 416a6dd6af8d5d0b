using UnityEngine;
using pot;

/// <summary>
/// The party check before a quest (scene "ui_quest_party_select"), after the quest and the helper
/// are chosen: the player's quest party (doll_party_0, whose eleventh card is the chosen helper)
/// and the start button. The start spends the map's stamina, sends the game that the quest screens
/// set up and goes on to the battle (scene "main"), which waits for the answer; without the
/// stamina it only tells so. In the tutorial the party is the tutorial's own, and the start sends
/// the tutorial battle of its step as the title does when it resumes one: the first battle
/// (map 99-1-1) after the first quest screen, the second (99-2-1) after the helper select.
/// </summary>
public class ui_quest_party_select : ui_template
{
	[SerializeField]
	private doll_party_0 party;

	[SerializeField]
	private TextButton start_button;

	private dialog message;

	protected override bool onLoad()
	{
		foreach (UsrUnitData unit in UsrData.Deck.GetDeck(UsrData.Status.DeckID).Units)
		{
			if (unit != null)
			{
				RuntimeData.requestLoadCard(unit.MstUnitData);
			}
		}
		if (UsrData.GameRequest.FriendID != 0)
		{
			RuntimeData.requestLoadCard(UsrData.FriendCanditate[UsrData.GameRequest.FriendID].Unit.MstUnitData);
		}
		// The map's names come from the quest bundle, the tutorial's dolls from the card bundle.
		RuntimeData.requestLoadBundle("quest");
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
		title = global::commonButtons.eState.quest_kakunin;
		bool tutorial = UsrData.LocalSettings.isTutorial;
		party.onPagesShow = delegate(bool value) {
			start_button.gameObject.SetActive(value);
		};
		party.init(tutorial ? 0 : UsrData.Status.DeckID, !tutorial);
		start_button.onTapedEvent = start_onTaped;
		return base.onInit();
	}

	protected override bool onUpdate()
	{
		if (message != null && message.isEnd)
		{
			message.destroy();
			message = null;
		}
		return base.onUpdate();
	}

	public override void onBackTaped()
	{
		if (UsrData.LocalSettings.isTutorial)
		{
			return;
		}
		base.onBackTaped();
	}

	private void start_onTaped(Control sender, int id, int status)
	{
		if (message != null)
		{
			return;
		}
		if (UsrData.LocalSettings.isTutorial)
		{
			// The helper chosen on the helper select goes with the tutorial's game.
			int battle = (UsrData.LocalSettings.TutorialStep < 4) ? 1 : 2;
			long friend = UsrData.GameRequest.FriendID;
			UsrData.tutolialStep(battle == 1 ? 2 : 5, 1);
			UsrData.createTutorialGame(MstData.CreateReferenceMapId(99, battle, 1), 99, 9900 + battle);
			UsrData.GameRequest.FriendID = friend;
		}
		else if (!UsrData.Status.consumeStamina(MstData.LibraryQuestStage.getMap(UsrData.GameRequest.MapID).Stamina))
		{
			message = dialog.showOk(root.dialogOk, "スタミナが足りません。");
			return;
		}
		UsrData.gameRequestSend();
		fadeToEnd("main");
	}
}
