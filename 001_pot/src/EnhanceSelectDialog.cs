/*
 * Shows a row of material-card slots for enhancing a base unit, with the experience gained and the
 * coins it costs. CreateDialog runs Init, which sets the mode, numbers the card buttons and hooks
 * their taps. Later SetUnitList calls rebuild the card prefabs and unit_list, then recalculate
 * both totals through InfoUpdate. Cond decides which one of the placeholder text, enhance button
 * or OK button is visible. Taps are passed out through the public delegates.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnhanceSelectDialog : MonoBehaviour {

	public enum eCond {
		empty,
		enhance,
		ok,
	}

	[SerializeField]
	private List<TextButton>	card_button= null;

	[SerializeField]
	private TextButton			ok_button= null;

	[SerializeField]
	private TextButton			enhance_button= null;

	[SerializeField]
	private GameObject			puppetTextParent= null;

	[SerializeField]
	private Transform			cardPrefabParent= null;

	[SerializeField]
	private headerNum			acquisition_exp= null;

	[SerializeField]
	private headerNum			spend_coin= null;

	[SerializeField]
	private GameObject			cardPrefab= null;

	/// <summary>
	/// Indexed in step with card_button, so it needs at least as many entries as there are card
	/// buttons.
	/// </summary>
	[SerializeField]
	private List<GameObject>	number= null;

	//------------------------------

	private pot.UsrUnitData		base_unit= null;

	private List<CardPrefab>	cardPrefab_list= new List<CardPrefab>();

	/// <summary>
	/// One entry per slot in slot order, with null for an empty slot, so indices stay aligned with
	/// card_button and number.
	/// </summary>
	private List<pot.UsrUnitData>	unit_list= new List<pot.UsrUnitData>();
	public List<pot.UsrUnitData> UnitList {
		get {
			return unit_list;
		}
	}

	private eCond	_cond= eCond.empty;
	public eCond Cond {
		get {
			return _cond;
		}
		// Hides all three elements first and then shows only the one for the new mode, so two of
		// them are never visible together.
		set {
			_cond= value;
			ok_button.gameObject.SetActive( false );
			enhance_button.gameObject.SetActive( false );
			puppetTextParent.SetActive( false );
			switch ( _cond ) {
			case eCond.empty:
				puppetTextParent.SetActive( true );
				break;
			case eCond.enhance:
				enhance_button.gameObject.SetActive( true );
				break;
			case eCond.ok:
				ok_button.gameObject.SetActive( true );
				break;
			}
		}
	}

	//------------------------------

	public int SpendCoin {
		// Reads back the number last drawn by spend_coin, so it reflects the latest InfoUpdate; 0
		// when no display is assigned.
		get {
			if ( spend_coin == null ) {
				return 0;
			}
			return spend_coin.value;
		}
	}

	public static EnhanceSelectDialog CreateDialog( GameObject prefab, eCond cond ) {

		GameObject dlg_obj= Instantiate( prefab ) as GameObject;;
		EnhanceSelectDialog dlg= dlg_obj.GetComponent<EnhanceSelectDialog>();
		dlg.Init( cond );

		return dlg;
	}

	//------------------------------

	public void Init( eCond cond ) {

		Cond= cond;

		// Ids start at 1 and only non-null buttons consume one, so buttons [A, null, B] get Ids 1
		// and 2.
		int i= 1;
		foreach ( TextButton button in card_button ) {
			if ( button == null ) {
				continue;
			}
			button.onTapedEvent= new Control.Event( onTapedCardButton );
			button.Id= i;
			++i;
		}

		ok_button.onTapedEvent= new Control.Event( onTapedOkButton );
		enhance_button.onTapedEvent= new Control.Event( onTapedEnhanceButton );

		// 追加コインの計算
		InfoUpdate();
	}

	//------------------------------

	public void Reset() {
		CardPrefabListClear();
	}

	//------------------------------
	// カードをセットします

	public void SetUnitList( List<pot.UsrUnitData> value, pot.UsrUnitData base_unit ) {

        // Keeps a new UsrUnitData built from the given base rather than the caller's instance; a
        // null base makes InfoUpdate show zeros.
        if ( base_unit != null ) {
            this.base_unit= new pot.UsrUnitData( base_unit );
        } else {
            this.base_unit= null;
        }

        // 情報をクリアする
        CardPrefabListClear();

		int i= 0;
		foreach ( pot.UsrUnitData data in value ) {
            
            // ボタンの数まで
			if ( card_button.Count <= i ) {
				break;
			}

            // データがなければ空枠にする
			if ( data == null ) {
				// An empty slot still takes an index and a unit_list entry, so later cards stay
				// under their own buttons.
				unit_list.Add( null );
				number[i].SetActive( false );
				++i;
				continue;
			}
            
            // データより、カードプレハブを作る
			CardPrefab card= CardPrefab.show( cardPrefab, data );
			card.transform.parent= cardPrefabParent;
			Vector3 pos= card_button[i].transform.localPosition;
			// After CardButtonUp, each card sits one z unit further out than its button's
			// position.
			if ( control_card_button == true ) {
				pos.z+= 1;
			}
			card.transform.localPosition= pos;
			GameObjectCommon.ChildLayerUnifyAll( card.gameObject, gameObject.layer );
			cardPrefab_list.Add( card );
			unit_list.Add( data );
			number[i].SetActive( true );

			++i;
		}

		// enhance_button状態にする
		if ( Cond != eCond.ok ) {
			if ( unit_list.Count > 0 ) {
				Cond = eCond.enhance;
			} else {
				Cond = eCond.empty;
			}
		}

		// 追加コインの計算
		InfoUpdate();
	}

    // 情報の更新
	public void InfoUpdate() {

        // ベースカードが有効でなければ
		if ( base_unit == null ) {
			acquisition_exp.setValue(0);
			spend_coin.setValue(0);
            return;
		}

        // 取得経験値
		int exp = 0;
        // 使用コイン
		int coin = 0;

		// Exp is the sum of each material's value against the base; coin is then derived once from
		// the base and that total.
		foreach (pot.UsrUnitData data in unit_list) {
            
            if ( data == null ) {
                continue;
            }

            // 素材カードの経験値を足す
			int ret_exp= StatusCalculate.EnhaceFoodExp( base_unit, data );
			exp += ret_exp;
		}
        // 使用するコイン
		coin = StatusCalculate.EnhanceCoin( base_unit, exp );

        // 表示
		acquisition_exp.setValue( exp );
		spend_coin.setValue( coin );
	}
	//------------------------------

	private void CardPrefabListClear() {

        // 素材カード情報を削除
		foreach ( CardPrefab prefab in cardPrefab_list ) {
            
            if ( prefab == null ) {
                continue;
            }
            
            Destroy( prefab.gameObject );
        }
        
        // 数表示を消す
        foreach ( GameObject num in number ) {
            
            if ( num == null ) {
                continue;
            }
            
            num.SetActive( false );
        }
		cardPrefab_list.Clear();

		unit_list.Clear();

		// unit_list was just cleared, so unless the mode is ok this always ends on empty.
		if ( Cond != eCond.ok ) {
			if ( unit_list.Count > 0 ) {
				Cond = eCond.enhance;
			} else {
				Cond = eCond.empty;
			}
		}
	}

	//------------------------------
	
	private bool control_card_button= false;
	/// <summary>
	/// Only cards placed after this call get the extra z offset, so it has to run before
	/// SetUnitList to affect them.
	/// </summary>
	public void CardButtonUp() {

		control_card_button= true;

		foreach( TextButton button in card_button ) {
			
			if ( button == null ) {
				continue;
			}
			
			Vector3 pos= button.transform.localPosition;
			if ( cardPrefabParent != null ) {
				pos.z= cardPrefabParent.localPosition.z-1;
			}
			button.transform.localPosition= pos;
		}
	}

	//------------------------------

	private void onTapedCardButton( Control sender, int id, int status ) {
        // Like the OK and enhance handlers below, forwards the tap unchanged when a listener is
        // set and drops it otherwise.
        if ( onCardTaped != null ) {
            onCardTaped( sender, id, status );
        }
	}	
	public Control.Event onCardTaped;

	//------------------------------
	
	private void onTapedOkButton( Control sender, int id, int status ) {
        if ( onOkTaped != null ) {
            onOkTaped( sender, id, status );
        }
	}	
	public Control.Event onOkTaped;

	//------------------------------
	
	private void onTapedEnhanceButton( Control sender, int id, int status ) {
		if ( onEnhanceTaped != null ) {
			onEnhanceTaped( sender, id, status );
		}
		
	}	
	public Control.Event onEnhanceTaped;

	//------------------------------
	
	public void Show() {
		gameObject.SetActive( true );
	}

	//------------------------------
	
	public void Hide() {
		gameObject.SetActive( false );
	}
}
