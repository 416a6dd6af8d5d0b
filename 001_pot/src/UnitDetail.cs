/*
 * Shows one unit's card and stats in a panel, or a placeholder when no unit is set. SetUnitData
 * stores the unit and redraws through showUpdate, which replaces the previous card prefab and
 * fills the five stat displays; assigning UnitData alone does not redraw. Tapping the detail
 * button or holding the card opens the status view through dollstatus.show, passing
 * favorite_button, which Init turns on and FriendInit turns off.
 */
using UnityEngine;

using pot;

public class UnitDetail : MonoBehaviour {

	[SerializeField]
	private GameObject          battleCardPrefab= null;
    
	[SerializeField]
	private TextButton          detail_button= null;

	[SerializeField]
	private Transform           dpParent= null;

	[SerializeField]
	private SpriteRenderer      notDp= null;

	[SerializeField]
	private headerNum           textHp= null;

	[SerializeField]
	private headerNum           textAttack= null;

	[SerializeField]
	private headerNum           textDefence= null;

	[SerializeField]
	private headerNum           textMagicDefence= null;

	[SerializeField]
	private headerNum           textRange= null;


	[SerializeField]
	private Control				unitCardButton= null;

	//----------

	private CardPrefab          card_prefab= null;
	private bool				favorite_button= true;

	public UsrUnitData          UnitData {
		set {
			_unit_data= value;
		}
		get {
			return _unit_data;
		}
	}
	private UsrUnitData         _unit_data= null;

	/// <summary>
	/// These setters only write a display, skipping when it is unassigned; they leave UnitData
	/// untouched and the next showUpdate overwrites them.
	/// </summary>
	public int AttackText {
		set{
			if ( textAttack == null ) {
				return;
			}
			textAttack.setValue( value );
		}
	}
	public int DefenceText {
		set{
			if ( textDefence == null ) {
				return;
			}
			textDefence.setValue( value );
		}
	}

	public int MagicDefenceText {
		set{
			if ( textMagicDefence == null ) {
				return;
			}
			textMagicDefence.setValue( value );
		}
	}

	public int RangeText {
		set{
			if ( textRange == null ) {
				return;
			}
			textRange.setValue( value );
		}
	}

	
    //------------------------------
	
	public bool DetailButton {
		set {
			if ( detail_button != null ) {
				detail_button.gameObject.SetActive( value );
			}
		}
	}

	//------------------------------------------------------------------------------
	// システム
	//------------------------------------------------------------------------------
	void Start()
	{
		// detail_button must be assigned here, while unitCardButton is optional.
		detail_button.onTapedEvent = onDetailButtonTaped;
		if ( unitCardButton != null ) {
			unitCardButton.onHoldedEvent = this.UnitCard_onHolded;
		}
	}

	/// <summary>
	/// Both reset the favorite flag and then redraw with whatever UnitData currently holds.
	/// </summary>
	public void Init() {
		favorite_button= true;	
		showUpdate();
	}

	public void FriendInit() {
		favorite_button= false;	
		showUpdate();
	}

	//-----------------------------
	
	public void SetUnitData( UsrUnitData unit ) {
		UnitData = unit;
		showUpdate();
	}
	
	//-----------------------------
	
	public void showUpdate() {
		
		// もしＵＩのインスタンスがあったら削除する
		if( card_prefab != null ){
			Destroy( card_prefab.gameObject );
		}
		
		// No unit: the placeholder is shown and the detail button and all five stat displays are
		// hidden.
		if( UnitData==null ){
			// ユニットがいなかったらnotDpを表示
            notDp.enabled= true;
            
            detail_button.gameObject.SetActive( false );
            
            textHp.gameObject.SetActive(false);
            textAttack.gameObject.SetActive(false);
            textDefence.gameObject.SetActive(false);
            textMagicDefence.gameObject.SetActive(false);
			textRange.gameObject.SetActive(false);
		} else {
			// ユニットがいたら詳細ボタンとカードとステータスを表示
			notDp.enabled= false;
			
            detail_button.gameObject.SetActive( true );

            // カード
			card_prefab = CardPrefab.show( battleCardPrefab, UnitData );
			card_prefab.transform.parent = dpParent;
			card_prefab.transform.localPosition = Vector3.zero;
			GameObjectCommon.ChildLayerUnifyAll( card_prefab.gameObject, gameObject.layer );

            // ステータス表示
            textHp.gameObject.SetActive(true);
            textAttack.gameObject.SetActive(true);
            textDefence.gameObject.SetActive(true);
            textMagicDefence.gameObject.SetActive(true);
			textRange.gameObject.SetActive(true);

            textHp.setValue( UnitData.Ability.Hp );
            textAttack.setValue( UnitData.Ability.Attack );
            textDefence.setValue( UnitData.Ability.Defence );
			textMagicDefence.setValue( UnitData.Ability.MagicDefence );
			// Range is shown as AttackRange times 100, truncated to an int, so 1.25 becomes 125.
			textRange.setValue( (int)(UnitData.MstUnitData.AttackRange * 100) );


        }


	}
	
	void onDetailButtonTaped( Control sender, int id, int status )
	{
		if( UnitData!=null ){
			// The detail button and holding the card both use
			// favorite_button, which FriendInit turns off.
			dollstatus.show( UnitData, favorite_button );
		}
	}

	public void UnitCard_onHolded( Control sender, int id, int status ){
		if( UnitData!=null ){
			dollstatus.show( UnitData, favorite_button );
		}
	}
}
