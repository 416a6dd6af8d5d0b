using UnityEngine;

/// <summary>
/// A card of the battle's hand: a doll of the party (charaData, cardNumber its slot). Pressing it
/// takes its doll up (MainCardScreen.onCardSelect) while the card takes touches, its doll is not
/// on the map and the map has room. It is grayed while the cost is short of the doll's.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class BattleCardPrefab : Control {
	[SerializeField]
	private SpriteRenderer	card_sprite;
	[SerializeField]
	private TextMesh		cost_text;
	[SerializeField]
	private GameObject		used_mark;

	public int				cardNumber;
	public CharaParameter	charaData;
	//	タッチを受け付けるか
	public bool				hit	= true;
	private bool			used;
	private MainCardScreen	screen;

	public long CardUnitId {
		get { return charaData.usrUnit != null ? charaData.usrUnit.UnitID : cardNumber; }
	}

	/// <summary>
	/// Its doll stands on the map.
	/// </summary>
	public bool Used {
		get { return used; }
		set {
			used	= value;
			used_mark.SetActive( value );
		}
	}

	public void Init( MainCardScreen screen, int card_number, CharaParameter cp ) {
		this.screen		= screen;
		cardNumber		= card_number;
		charaData		= cp;
		gameObject.name	= string.Format( "card_{0}", card_number );
		ResCardSprite sprite	= RuntimeData.GetCardSprite( cp.mstUnit.Id );
		card_sprite.sprite	= sprite != null ? sprite.Sprite : null;
		Used			= false;
		doUpdateShow( int.MaxValue );
	}

	/// <summary>
	/// The card shows its cost, grayed while the cost (cost_value) is short of it.
	/// </summary>
	public void doUpdateShow( int cost_value ) {
		cost_text.text	= charaData.cost.ToString();
		bool gray		= cost_value < charaData.cost;
		if( Grayed != gray ) {
			Grayed	= gray;
		}
	}

	public override void onPressed( Control sender, Vector2 pos, Vector2 dif ) {
		base.onPressed( sender, pos, dif );
		if( hit && !used && !screen.SortieFull ) {
			Selected	= true;
			screen.CardSelect( this );
		}
	}
}
