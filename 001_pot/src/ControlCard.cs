using System.Collections.Generic;

/// <summary>
/// The cards of the battle's hand as the battle drives them: which take touches, how they show
/// the cost, the card that the finger took, and the debug work on the hand's dolls.
/// </summary>
public class ControlCard {
	private MainCardScreen	screen;

	public ControlCard( MainCardScreen screen ) {
		this.screen	= screen;
	}

	public void SetCardHit( bool flag ) {
		foreach( BattleCardPrefab card in screen.CardList ) {
			card.hit	= flag;
		}
	}

	/// <summary>
	/// The card at that place of the hand (counting the cards there are) takes touches or not.
	/// </summary>
	public void SetSingleCardHit( bool flag, int index ) {
		if( index >= 0 && index < screen.CardList.Count ) {
			screen.CardList[index].hit	= flag;
		}
	}

	public void Single_doUpdate() {
		foreach( BattleCardPrefab card in screen.CardList ) {
			card.doUpdateShow( screen.contorlCost.CostValue );
		}
	}

	/// <summary>
	/// The finger let go: no card stays taken.
	/// </summary>
	public void ReleaseFunc() {
		foreach( BattleCardPrefab card in screen.CardList ) {
			card.Selected	= false;
		}
	}

	/// <summary>
	/// The dolls of the hand (not on the map) rise a level.
	/// </summary>
	public void UnitPowerUp() {
		foreach( BattleCardPrefab card in screen.CardList ) {
			CharaParameter cp	= card.charaData;
			if( card.Used || cp.level >= cp.mstUnit.MaxLevel ) {
				continue;
			}
			CharaParameter up	= new CharaParameter( cp.mstUnit, cp.level + 1 );
			cp.level		= up.level;
			cp.maxHp		= up.maxHp;
			cp.attack		= up.attack;
			cp.defence		= up.defence;
			cp.magicDefence	= up.magicDefence;
			cp.Hp			= cp.maxHp;
		}
	}

	/// <summary>
	/// Every doll of the hand has its shield full.
	/// </summary>
	public void BlockMax() {
		foreach( BattleCardPrefab card in screen.CardList ) {
			TowerExclusiveParameter para	= card.charaData.towerExclusivePara;
			if( para != null ) {
				para.shieldMax	= card.charaData.defence;
				para.shield		= para.shieldMax;
			}
		}
	}

	/// <summary>
	/// Every card of the hand can be used again.
	/// </summary>
	public void HandReset() {
		foreach( BattleCardPrefab card in screen.CardList ) {
			card.Used	= false;
			card.hit	= true;
		}
	}
}
