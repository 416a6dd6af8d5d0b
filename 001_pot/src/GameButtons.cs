using UnityEngine;

/// <summary>
/// The battle's own buttons: fast forward, pause, and the hand button that strengthens the units
/// of the hand. The battle sets what fast forward and pause do; Init gives the hand button its
/// work.
/// </summary>
public class GameButtons : MonoBehaviour {
	public delegate void HandCardEvent();

	public TextButton	fastForwarding;
	public TextButton	pause;
	[SerializeField]
	private TextButton	handCard;
	private HandCardEvent	onHandCard;

	public void Init( HandCardEvent hand_card ) {
		onHandCard				= hand_card;
		handCard.onTapedEvent	= handCard_onTaped;
	}

	private void handCard_onTaped( Control sender, int id, int status ) {
		if( onHandCard != null ) {
			onHandCard();
		}
	}

	/// <summary>
	/// Off, the buttons take no touch.
	/// </summary>
	public void ButtonCollision( bool flag ) {
		foreach( TextButton button in new TextButton[] { fastForwarding, pause, handCard } ) {
			button.GetComponent<BoxCollider2D>().enabled	= flag;
		}
	}
}
