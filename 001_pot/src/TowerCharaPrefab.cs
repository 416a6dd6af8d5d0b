using UnityEngine;
using pot;

/// <summary>
/// A doll of the player on the battle map. The finger can take it up (hold) to put it elsewhere
/// or withdraw it; its battle window shows its range while it is open; its skill can be used
/// (isSkillUsages) when it has one. Made with new and setCardCharaParameter, it stands for the
/// doll of a card that the finger has taken.
/// </summary>
public class TowerCharaPrefab : BaseCharaPrefab {
	private CircleObject	range_circle;

	public void setCardCharaParameter( CharaParameter cp ) {
		base_data.charaParameter	= cp;
	}

	public void Init( MainBattleChara main, CharaParameter cp ) {
		base.Init( main, cp, false );
	}

	/// <summary>
	/// The doll's id in the party (its unit's id).
	/// </summary>
	public long SerialId {
		get { return CharaPara.usrUnit != null ? CharaPara.usrUnit.UnitID : CharaPara.unit_number; }
	}

	public bool isSkillUsages {
		get { return Skill != null; }
	}

	public bool isDead {
		get { return !isAlive || CharaPara.Hp <= 0; }
	}

	public bool canPickup {
		get { return canPosChange; }
	}

	/// <summary>
	/// The finger may take the doll up now.
	/// </summary>
	public bool isHoldChk() {
		return canPickup && !hold_flag;
	}

	public bool isHoldFlag() {
		return hold_flag;
	}

	public void setHoldFlag( bool flag ) {
		hold_flag	= flag;
		charaSprite.GetComponent<SpriteRenderer>().color	= flag ? new Color( 1f, 1f, 1f, 0.5f ) : Color.white;
	}

	public void BattleWindowShowEvent() {
		BattleWindowHideEvent();
		range_circle	= main.RangeCircleCreate( this );
	}

	public void BattleWindowHideEvent() {
		if( range_circle != null ) {
			range_circle.destroy();
			range_circle	= null;
		}
	}
}
