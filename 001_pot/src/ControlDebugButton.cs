using UnityEngine;
using pot;

/// <summary>
/// The battle's debug buttons, each handing its touch to the battle's handler of the same name
/// (MainUpdate.…_onDebugButton): time scale, cost, crystal hp, the long press of fast forward,
/// the hand, the warning area, the camera, items, orbs and the whole view. The hand button moves
/// a slot at each press, PosCnt slots in all.
/// </summary>
public class ControlDebugButton : MonoBehaviour {
	[SerializeField] private TextButton	show;
	[SerializeField] private TextButton	slow;
	[SerializeField] private TextButton	hiSpeed;
	[SerializeField] private TextButton	cost;
	[SerializeField] private TextButton	hp;
	[SerializeField] private TextButton	fastForwarding;
	[SerializeField] private TextButton	unitHandCard;
	[SerializeField] private TextButton	area;
	[SerializeField] private TextButton	effect;
	[SerializeField] private TextButton	contract;
	[SerializeField] private TextButton	expand;
	[SerializeField] private TextButton	defenceMax;
	[SerializeField] private TextButton	enhanceDoll;
	[SerializeField] private TextButton	itemAdd;
	[SerializeField] private TextButton	orbAdd;
	[SerializeField] private TextButton	orbAllDelete;
	[SerializeField] private TextButton	handReset;
	[SerializeField] private TextButton	allView;

	//	アイテム追加ボタンで追加するアイテム
	[SerializeField] private ItemKind			item_kind	= ItemKind.holy_water;
	//	オーブ追加ボタンで追加する属性
	[SerializeField] private CharaAttributeKind	orb_att		= CharaAttributeKind.Fire;
	//	手札ボタンの段数と1段の幅
	[SerializeField] private int				pos_cnt		= 3;
	[SerializeField] private Vector3			pos_step	= new Vector3( 1f, 0f, 0f );
	private Vector3	hand_base_pos;

	public ItemKind ItemKind {
		get { return item_kind; }
	}

	public CharaAttributeKind OrbAtt {
		get { return orb_att; }
	}

	public int PosCnt {
		get { return pos_cnt; }
	}

	private TextButton[] Buttons {
		get {
			return new TextButton[] { slow, hiSpeed, cost, hp, fastForwarding, unitHandCard, area, effect, contract,
				expand, defenceMax, enhanceDoll, itemAdd, orbAdd, orbAllDelete, handReset, allView };
		}
	}

	public void Init() {
		MainUpdate main				= MainUpdate.Instance;
		hand_base_pos				= unitHandCard.transform.localPosition;
		show.onTapedEvent			= main.show_onDebugButton;
		slow.onTapedEvent			= main.slow_onDebugButton;
		hiSpeed.onTapedEvent		= main.hiSpeed_onDebugButton;
		cost.onTapedEvent			= main.cost_onDebugButton;
		hp.onTapedEvent				= main.hp_onDebugButton;
		defenceMax.onTapedEvent		= ( sender, id, status ) => main.defenceMax_onDebugButton();
		fastForwarding.controlOnPressed	= main.fastForwarding_onDebugButton;
		unitHandCard.controlOnTaped	= main.unitHandCard_onDebugButton;
		area.controlOnTaped			= main.area_onDebugButton;
		effect.controlOnTaped		= main.effect_onDebugButton;
		contract.controlOnTaped		= main.contract_onDebugButton;
		expand.controlOnTaped		= main.expand_onDebugButton;
		enhanceDoll.controlOnTaped	= main.enhanceDoll_onDebugButton;
		itemAdd.controlOnTaped		= main.itemAdd_onDebugButton;
		orbAdd.controlOnTaped		= main.orbAdd_onDebugButton;
		orbAllDelete.controlOnTaped	= main.orbAllDelete_onDebugButton;
		handReset.controlOnTaped	= main.handReset_onDebugButton;
		allView.controlOnTaped		= main.allView_onDebugButton;
		ButtonShow( MainUpdate.debug_button_show );
	}

	/// <summary>
	/// The local position of the hand button at its slot.
	/// </summary>
	public Vector3 ButtonPos( int slot ) {
		return hand_base_pos + pos_step * slot;
	}

	/// <summary>
	/// Shows or hides every debug button but the one that shows them.
	/// </summary>
	public void ButtonShow( bool flag ) {
		foreach( TextButton button in Buttons ) {
			button.gameObject.SetActive( flag );
		}
	}

	public void ButtonCollision( bool flag ) {
		foreach( TextButton button in Buttons ) {
			button.GetComponent<BoxCollider2D>().enabled	= flag;
		}
	}
}
