/*
 * Shows a deck's units in five card slots and passes OK and reset taps to handlers set by its
 * owner. init or the DeckUnitData setter fills a list padded with nulls to five entries, and
 * update pushes each entry into its card. cardSelectDialog_CardEvent writes a chosen unit into
 * both the deck and that list.
 */
using UnityEngine;
using System.Collections.Generic;

public class card_multiple_bar : Control {

    [SerializeField]
    MultipleCard[] card;
    [SerializeField]
    Control[] buttons;

	public cardSelectDialog.MultipleTapedEvent onMultipleTapedEvent;
	public cardSelectDialog.ResetTapedEvent   onResetTapedEvent;

    pot.UsrDeckData deck;
	List<pot.UsrUnitData> deck_unit_data = new List<pot.UsrUnitData>();

    public Control[] Buttons 
    { 
        set
        {
            buttons = value;
        }
        get
        {
            return buttons;
        }
    }

    public List<pot.UsrUnitData> DeckUnitData
    {
        set
        {
            deck_unit_data = value;

            // Pads to five so update can read slots 0 to 4 without a range error; a longer list
            // keeps its extra entries, which update never reads.
            for( int i = deck_unit_data.Count; i < 5; i++ )
            {
                deck_unit_data.Add( null );
            }

            update();
        }

        get
        {
            return deck_unit_data;
        }
    }


    public void init( int deckNum )
    {
        deck = pot.UsrData.Deck.Data[deckNum];
        if( deck != null )
        {
			// Units are appended to whatever the list already holds, so slot order follows the
			// deck's Units order.
			foreach( pot.UsrUnitData item in pot.UsrData.Deck.Data[ deckNum ].Units ) 
		    {
                deck_unit_data.Add( item );
            }
        }

        for( int i = deck_unit_data.Count; i < 5; i++ )
        {
            deck_unit_data.Add( null );
        }

        update();
    }

    void update()
    {
        for( int i = 0; i < 5; i++ )
        {
            card[i].init( deck_unit_data[i] );
        }
    }

	void card_onTaped( Control sender, int id, int status )
	{
		
	}
    void card_onChange( Control sender, int deck_id, int index, long card_id )
    {
    }

	public void cardSelectDialog_CardEvent( long idCard, unitBoxCard objCard, int index )
	{
        pot.UsrUnitData unit = pot.UsrData.GetUnit( idCard );
        // index must be within 0 to 4 for the local list; the deck and the shown slot are both
        // updated so they stay in step.
        deck.setUnit( index, unit );
        deck_unit_data[ index ] = unit;
        update();
	}


	void card_onOkButton( Control sender, int id, int status )
	{
		if( onMultipleTapedEvent != null )
		{
			onMultipleTapedEvent();
		}
	}

	void card_onResetButton( Control sender, int id, int status )
	{
		if( onResetTapedEvent != null )
		{
			onResetTapedEvent();
		}
	}

    // Use this for initialization
    void Start()
    {
        // Button order matters: element 0 acts as OK and element 1 as reset.
        buttons[ 0 ].onTapedEvent = card_onOkButton;
        buttons[ 1 ].onTapedEvent = card_onResetButton;
    }
}
