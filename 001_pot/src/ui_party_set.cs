using UnityEngine;
using pot;

/// <summary>
/// Sets one place of a party (scene "ui_party_set"): a party card (card_0) names the party, the
/// place and its own scene before it opens this one. The doll tapped in the box takes the place;
/// a doll that already stood elsewhere in the party swaps places with the one it replaces. The
/// party goes to the server, and the screen returns to the one that opened it.
/// </summary>
public class ui_party_set : ui_template
{
	/// <summary>
	/// The deck id of the party being set.
	/// </summary>
	public static int _edit_party;

	/// <summary>
	/// The place of the party being set.
	/// </summary>
	public static int card_Id;

	/// <summary>
	/// The scene (the name of its root) that opened this one; back returns to it through the
	/// scene stack, which ui_root keeps this scene out of.
	/// </summary>
	public static string partySetSceneName;

	[SerializeField]
	private unitBox unitBox;

	protected override bool onLoad()
	{
		foreach (UsrUnitData unit in UsrData.Unit.Data)
		{
			RuntimeData.requestLoadCard(unit.MstUnitData);
		}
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

		unitBox.onSelectCardEvent += card_onSelected;
		unitBox.showBox(unitBox.PartyLineCards, 0, UsrData.LocalSettings.UsrCardSortMode);
		return base.onInit();
	}

	private void card_onSelected(long idCard, unitBoxCard objCard)
	{
		UsrDeckData deck = UsrData.Deck.GetDeck(_edit_party);
		UsrUnitData unit = objCard.UnitData;
		for (int i = 0; i < deck.Units.Length; i++)
		{
			if (i != card_Id && deck.Units[i] == unit)
			{
				deck.setUnit(i, deck.Units[card_Id]);
			}
		}
		deck.setUnit(card_Id, unit);
		UsrData.kickServerData();

		fadeToBack();
	}
}
