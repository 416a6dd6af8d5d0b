using UnityEngine;

/// <summary>
/// What the player takes up to put on the battle map: a doll from a card, a doll from the map, or
/// an item. The taken thing follows the finger (controlHoldChara) and is handed to onRelease when
/// the finger lets go.
/// </summary>
public class MainHold : MonoBehaviour {
	public delegate void ReleaseEvent( HoldCharaPrefab hcp );
	public ReleaseEvent		onRelease;

	[SerializeField]
	private GameObject		holdCharaPrefab;
	private ControlHoldChara	control_hold_chara;
	private float			chara_scale	= 1f;

	public ControlHoldChara controlHoldChara {
		get { return control_hold_chara; }
	}

	public float CharaScale {
		set { chara_scale = value; }
	}

	public void Init() {
		control_hold_chara	= new ControlHoldChara( this );
	}

	private HoldCharaPrefab create( ObjectHoldKind kind, CharaParameter cp ) {
		GameObject obj		= Instantiate( holdCharaPrefab ) as GameObject;
		obj.SetActive( true );
		obj.transform.parent	= transform;
		obj.transform.localScale	= Vector3.one * chara_scale;
		HoldCharaPrefab hcp	= obj.GetComponent<HoldCharaPrefab>();
		hcp.Init( kind, cp );
		return hcp;
	}

	/// <summary>
	/// A doll on the map is taken up.
	/// </summary>
	public void Add( TowerCharaPrefab tcp, ObjectHoldKind kind ) {
		HoldCharaPrefab hcp	= create( kind, tcp.getCharaParameter() );
		hcp.holdCharaPrefab	= tcp;
		tcp.setHoldFlag( true );
		control_hold_chara.Add( hcp );
	}

	/// <summary>
	/// The doll of a card is taken up.
	/// </summary>
	public void CardAdd( TowerCharaPrefab tcp, BattleCardPrefab card, ObjectHoldKind kind ) {
		HoldCharaPrefab hcp	= create( kind, tcp.getCharaParameter() );
		hcp.card			= card;
		control_hold_chara.Add( hcp );
	}

	public void ItemAdd( ItemObj io ) {
		HoldCharaPrefab hcp	= create( ObjectHoldKind.ItemCreate, null );
		hcp.item			= io;
		control_hold_chara.Add( hcp );
	}

	public CharaParameter HoldCharaData() {
		HoldCharaPrefab hcp	= control_hold_chara.NowHoldChara;
		return hcp != null ? hcp.charaParameter : null;
	}

	public int HoldCharaCost() {
		CharaParameter cp	= HoldCharaData();
		return cp != null ? cp.cost : 0;
	}

	public bool isHoldCharaChk() {
		return control_hold_chara.HoldCharaCount > 0;
	}

	/// <summary>
	/// What is held stops following the finger, to be let go where it is.
	/// </summary>
	public void Del() {
		control_hold_chara.Drop();
	}

	public void GameRefresh() {
		control_hold_chara.HoldCharaPrefabDel();
	}
}
