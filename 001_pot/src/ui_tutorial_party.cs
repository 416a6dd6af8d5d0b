/// <summary>
/// The steps of the party tutorial and the event that hands them on: the party screen
/// (doll_party_0) and the card select dialogs raise step5 when the select dialog opens, step6
/// when a card is picked in it and step7 when the card is set in the party.
/// </summary>
public class ui_tutorial_party
{
	public enum TutorialPhase
	{
		_none,
		step1,
		step2,
		step3,
		step4,
		step5,
		step6,
		step7,
	}

	public delegate void TutorialEvent(TutorialPhase phase);
}
