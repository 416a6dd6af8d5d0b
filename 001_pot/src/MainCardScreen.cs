using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The card screen of the battle: a card for each doll of the party (and the helper), the cost,
/// and which cards can be used: a card whose doll is on the map is used until the doll leaves it,
/// and none can be used while the map holds as many dolls as it may.
/// </summary>
public class MainCardScreen : MonoBehaviour {
	public delegate void CardSelectEvent( BattleCardPrefab card );
	public CardSelectEvent	onCardSelect;

	private const float	CARD_WIDTH	= 1.5f;

	[SerializeField]
	private GameObject		cardPrefab;
	[SerializeField]
	private ShowValueNumberPrefab	costNumber;
	private List<BattleCardPrefab>	card_list	= new List<BattleCardPrefab>();
	private ControlCost		control_cost;
	private ControlCard		control_card;
	private int				start_cost;
	private int				max_cost;
	private bool			sortie_full;

	public ControlCost contorlCost {
		get { return control_cost; }
	}

	public ControlCard contorlCard {
		get { return control_card; }
	}

	public List<BattleCardPrefab> CardList {
		get { return card_list; }
	}

	public bool SortieFull {
		get { return sortie_full; }
	}

	public void Init( List<CharaParameter> charas, int cost, int max_cost ) {
		start_cost		= cost;
		this.max_cost	= max_cost;
		foreach( BattleCardPrefab card in card_list ) {
			Destroy( card.gameObject );
		}
		card_list.Clear();
		for( int i = 0; i < charas.Count; i++ ) {
			if( charas[i] == null ) {
				continue;
			}
			GameObject obj	= Instantiate( cardPrefab ) as GameObject;
			obj.SetActive( true );
			obj.transform.parent		= transform;
			obj.transform.localPosition	= new Vector3( CARD_WIDTH * card_list.Count, 0f, 0f );
			BattleCardPrefab card	= obj.GetComponent<BattleCardPrefab>();
			card.Init( this, i, charas[i] );
			card_list.Add( card );
		}
		control_cost	= new ControlCost( cost, max_cost, costNumber );
		control_card	= new ControlCard( this );
	}

	public void CardSelect( BattleCardPrefab card ) {
		if( onCardSelect != null ) {
			onCardSelect( card );
		}
	}

	public void doUpdate() {
		control_card.Single_doUpdate();
	}

	public void SortieMaxCheck( bool full ) {
		sortie_full	= full;
	}

	public void CostCalculation( int add ) {
		control_cost.Add( add );
	}

	private BattleCardPrefab cardOf( BaseCharaPrefab bcp ) {
		return card_list.Find( c => c.charaData == bcp.getCharaParameter() );
	}

	/// <summary>
	/// The doll of the card now stands on the map.
	/// </summary>
	public void DollUsedActive( BaseCharaPrefab bcp ) {
		BattleCardPrefab card	= cardOf( bcp );
		if( card != null ) {
			card.Used	= true;
		}
	}

	/// <summary>
	/// The doll has left the map: its card can be used again.
	/// </summary>
	public void DollUsedDelete( BaseCharaPrefab bcp ) {
		BattleCardPrefab card	= cardOf( bcp );
		if( card != null ) {
			card.Used	= false;
		}
	}

	/// <summary>
	/// After a game over no doll stands on the map and no card is taken.
	/// </summary>
	public void CardReset() {
		control_card.HandReset();
		control_card.ReleaseFunc();
	}

	/// <summary>
	/// The battle continues after a game over: the cards and the cost start again.
	/// </summary>
	public void GameOverReset() {
		CardReset();
		control_cost	= new ControlCost( start_cost, max_cost, costNumber );
	}
}
