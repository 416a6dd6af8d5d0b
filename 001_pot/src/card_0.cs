/*
 * One slot of a party line-up. init fills it from deckData.Units[index]; friend_init fills it from
 * a given unit and turns off favourites. Both show the card prefab and sprite when there is a
 * unit, otherwise the not-selected art. Both then attach touch handlers to the card and the remove
 * button. A tap opens the party set scene for this deck and card (not during the tutorial); a hold
 * opens the status view; the remove button raises cardRemoveEvent with the slot index.
 */
using UnityEngine;

using pot;

public class card_0 : Control {

	[SerializeField]Control					card;
	[SerializeField]CardPrefab				cardPrefab;
	[SerializeField]Control					btnRemove;

	[SerializeField]Sprite					notSelectedSprite;	// 未選択用のカード画像
	[SerializeField]Sprite					removeSprite;		// OFF状態ボタン
	[SerializeField]Sprite					notRemoveSprite;	// ON状態ボタン

	[SerializeField] GameObject				cardPrefabObject;

	//------------------------------

	CARD_CHANGE_EVENT		_cardChangeEvent;
	/// <summary>
	/// Invoked by the remove button without a null check, so it must be set before that button can
	/// be tapped.
	/// </summary>
	CARD_CHANGE_EVENT		_cardRemoveEvent;
	public Control.Event	onCardChangeEvent;

	UsrDeckData				deckData;
	int						index;

	UsrUnitData				unitData;

	public delegate void CARD_CHANGE_EVENT( Control sender, int deck_num, int index, long card_id);

	public CARD_CHANGE_EVENT cardChangeEvent {
		get { return _cardChangeEvent; }
		set { _cardChangeEvent = value; }
	}

	public CARD_CHANGE_EVENT cardRemoveEvent {
		get { return _cardRemoveEvent; }
		set { _cardRemoveEvent = value; }
	}

	public int CardId{
		// Ignored when no card control is assigned.
		set{ if( card == null ){ return; } card.Id = value; }
	}

	public UsrUnitData UnitData{
		get{ return unitData; }
	}

	// 編成にキャラをセットする
	public void init(UsrDeckData deckData, int index ) {
		this.deckData = deckData;
		this.index = index;
		// A null unit here marks an empty slot and takes the not-selected branch below.
		this.unitData = deckData.Units[index];
		// Own deck units allow the favourite option in the hold status view; friend_init turns it
		// off.
		favorite_button = true;

		if ( UnitData != null ){
			// Uses the assigned prefab if there is one. Otherwise it builds one from
			// cardPrefabObject and stores it, so later init calls reuse it.
			if( cardPrefab != null ){
				cardPrefab.gameObject.SetActive ( true );
				cardPrefab.ColliderHit = false;
				cardPrefab.Init ( unitData );

			}else if( cardPrefabObject != null ){

				CardPrefab inst = CardPrefab.show( cardPrefabObject, unitData );
				inst.transform.parent = this.transform;
				inst.transform.localPosition = Vector3.zero;
				inst.ColliderHit = false;
				cardPrefab = inst;

			}

      // Card art is looked up by the master unit id.
      card.gameObject.GetComponent<SpriteRenderer>().sprite = RuntimeData.GetCardSprite( UnitData.MstUnitData.Id ).Sprite;
			if( removeSprite != null ){
				btnRemove.gameObject.GetComponent<SpriteRenderer>().sprite= removeSprite;
			}

		}else{	// 未選択時に、画像差し替え
			if( cardPrefab != null ){
        cardPrefab.gameObject.SetActive ( false );
			}

			// The not-selected remove sprite is applied only when a not-selected card sprite
			// exists; otherwise the card sprite is cleared.
			if( notSelectedSprite != null ){
				card.gameObject.GetComponent<SpriteRenderer>().sprite = notSelectedSprite;
				if( notRemoveSprite != null ){
					btnRemove.gameObject.GetComponent<SpriteRenderer>().sprite= notRemoveSprite;
				}
			}else{
				card.gameObject.GetComponent<SpriteRenderer>().sprite = null;
			}
		}

		// Handlers are assigned, not added, so calling init again does not stack them.
		card.onTapedEvent = new Control.Event( card_onTaped );
		card.onHoldedEvent = new Control.Event( card_onHolded );
		card.controlOnMoved = new Control.controlTouchEvent(onMoved);
		card.controlOnPressed = new Control.controlTouchEvent(onPressed);
		card.controlOnReleased = new Control.controlTouchEvent(onReleased);

		btnRemove.onTapedEvent = new Control.Event( btnRemove_onTaped );
		btnRemove.controlOnMoved = new Control.controlTouchEvent(onMoved);
		btnRemove.controlOnPressed = new Control.controlTouchEvent(onPressed);
		btnRemove.controlOnReleased = new Control.controlTouchEvent(onReleased);
	}

	bool favorite_button = true;
	public void friend_init( UsrUnitData unit, int index ){
		this.index = index;
		this.unitData = unit;
		favorite_button = false;

		if ( unit != null ) {
			if( cardPrefab != null ){
				cardPrefab.gameObject.SetActive( true );
				cardPrefab.Init( unitData );
			}

      card.gameObject.GetComponent<SpriteRenderer>().sprite = RuntimeData.GetCardSprite(unit.MstUnitData.Id).Sprite;
			if( removeSprite != null ){
				btnRemove.gameObject.GetComponent<SpriteRenderer>().sprite= removeSprite;
			}

		}else{	// 未選択時に、画像差し替え

			if( cardPrefab != null ){
				cardPrefab.gameObject.SetActive( false );
			}

			if( notSelectedSprite != null ){
				card.gameObject.GetComponent<SpriteRenderer>().sprite = notSelectedSprite;
				if( notRemoveSprite != null ){
					btnRemove.gameObject.GetComponent<SpriteRenderer>().sprite= notRemoveSprite;
				}
			}else{
				card.gameObject.GetComponent<SpriteRenderer>().sprite = null;
			}
		}

		card.onTapedEvent = new Control.Event( card_onTaped );
		card.onHoldedEvent = new Control.Event( card_onHolded );
		card.controlOnMoved = new Control.controlTouchEvent(onMoved);
		card.controlOnPressed = new Control.controlTouchEvent(onPressed);
		card.controlOnReleased = new Control.controlTouchEvent(onReleased);

		btnRemove.onTapedEvent = new Control.Event( btnRemove_onTaped );
		btnRemove.controlOnMoved = new Control.controlTouchEvent(onMoved);
		btnRemove.controlOnPressed = new Control.controlTouchEvent(onPressed);
		btnRemove.controlOnReleased = new Control.controlTouchEvent(onReleased);
	}


	// 編成を編集する
	void card_onTaped( Control sender,int id, int status ){
		// The static fields on ui_party_set carry the deck, card and this scene's root name across
		// the fade.
		if( !UsrData.LocalSettings.isTutorial ){
			ui_party_set._edit_party = deckData.DeckID;
			ui_party_set.card_Id = card.Id;
			ui_root.instance.fadeToEnd ( "ui_party_set", true );
			ui_party_set.partySetSceneName = base.gameObject.transform.root.name;
		}
	}

	void card_onHolded( Control sender ,int id, int status ){
		Debug.Log( "card_onHolded" );
		if( unitData != null ){
			dollstatus.show( UnitData, favorite_button );
		}
		// Touch state is reset after the hold opens the status view.
		sceneBase.controlReset();
	}
	
	void btnRemove_onTaped( Control sender,int id, int status ){
		// Passes this slot's index; the deck number and card id are sent as 0.
		_cardRemoveEvent( this, 0, index, 0 );
	}

	public void friendStateOff(){
		// Hides the state indicator on the card prefab.
		cardPrefab.stateShow.gameObject.SetActive( false );
	}
}
