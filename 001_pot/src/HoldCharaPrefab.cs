using UnityEngine;

/// <summary>
/// What the finger holds over the battle map: a doll taken from a card (TowerCreate), a doll taken
/// up from the map (TowerDelete, holdCharaPrefab is that doll), or an item (ItemCreate); it follows
/// the finger, and position is the point of the map under it (screenPosition the finger's point).
/// SelfCopy keeps what it holds after the object that the finger moved is gone.
/// </summary>
public class HoldCharaPrefab : MonoBehaviour {
	public ObjectHoldKind	charaHoldKind;
	public BaseCharaPrefab	holdCharaPrefab;
	public CharaParameter	charaParameter;
	public BattleCardPrefab	card;
	public ItemObj			item;
	public Vector3			position;
	public Vector2			screenPosition;
	[SerializeField]
	private CharaSprite		chara_sprite;

	public void Init( ObjectHoldKind kind, CharaParameter cp ) {
		charaHoldKind	= kind;
		charaParameter	= cp;
		if( cp != null ) {
			ResUnitSprite sprite	= RuntimeData.GetUnitSprite( cp.mstUnit.Id );
			chara_sprite.ResSprite	= sprite;
			chara_sprite.AnimId		= ResUnitSprite.EAnim.WALK_F_ANIM;
		}
	}

	public void doUpdateSprite() {
		chara_sprite.doUpdateSprite( Time.deltaTime );
	}

	public HoldCharaPrefab SelfCopy() {
		HoldCharaPrefab copy	= new HoldCharaPrefab();
		copy.charaHoldKind		= charaHoldKind;
		copy.holdCharaPrefab	= holdCharaPrefab;
		copy.charaParameter		= charaParameter;
		copy.card				= card;
		copy.item				= item;
		copy.position			= position;
		copy.screenPosition		= screenPosition;
		return copy;
	}
}
