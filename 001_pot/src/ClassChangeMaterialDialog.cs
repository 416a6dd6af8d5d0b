/*
 * Shows the class-change materials and coin cost for a rarity and attribute. One card is placed on
 * each button slot, and a card is greyed out when the player owns too few of that material. OK
 * taps reach onOkTaped only when every shown material is owned in the needed amount. Init must run
 * once to hook the OK button. InfoUpdate can be called again because it first destroys the
 * previous cards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClassChangeMaterialDialog : MonoBehaviour
{
	[SerializeField]
	List<TextButton> card_button;

	[SerializeField]
	TextButton ok_button;

    [SerializeField]
    Transform cardPrefabParent;

    [SerializeField]
    headerNum spend_coin;

	[SerializeField]
	GameObject cardPrefab;


	/// <summary>
	/// This is recalculated by each InfoUpdate. It starts true and is cleared by any material the
	/// player cannot cover.
	/// </summary>
	bool	material_need = false;



	List<CcMaterialCard> card_list = new List<CcMaterialCard>();

	public Control.Event onOkTaped;

	public bool MaterialNeed {
		get {
			return material_need;
		}
	}

    /// <summary>
    /// Returns 0 when no coin display is wired, instead of reading a missing object.
    /// </summary>
    public int SpendCoin{
        get{
            if(spend_coin == null){
                return 0;}
            return spend_coin.value;
        }
    }
	
	public ClassChangeMaterialDialog show(GameObject prefab , pot.RarityKind rarity , pot.CharaAttributeKind attribute) {
		
		GameObject obj	= Instantiate(prefab) as GameObject;
		ClassChangeMaterialDialog dialog	= obj.GetComponent<ClassChangeMaterialDialog>();
		dialog.Init();
		dialog.InfoUpdate(rarity,attribute);

		return	dialog;
	}

	public void Init() {
		
		ok_button.onTapedEvent	+= this.onTapedOkButton;
    
	}

    public void InfoUpdate(pot.RarityKind rarity , pot.CharaAttributeKind attribute)
    {
		CardListClear();
		material_need =true;
        List<pot.MstClassChangeMaterialData> mat_data_list = pot.MstData.LibraryClassChangeMaterialData.GetAll(rarity,attribute);
        pot.MstClassChangeCoinData money = pot.MstData.LibraryClassChangeCoinData.Get(rarity);

        spend_coin.setValue(money.Coin);        
		
        // i counts placed cards, not list entries, so skipped entries leave no gap between slots.
        // With entries A (amount 0), B and C and two buttons, B goes to slot 0 and C goes to slot
        // 1. The loop stops once every slot is used.
        int i = 0;
        foreach(pot.MstClassChangeMaterialData data in mat_data_list)
        {
            if( card_button.Count <= i ) {
				break;
			}
		
            if( data == null || data.Amount<=0 ) {
				continue;
			}

			CcMaterialCard card = CcMaterialCard.show(cardPrefab , data);

            card.transform.parent = cardPrefabParent;

            // Each button's local position is copied onto the card parented under
            // cardPrefabParent, so the buttons serve as layout anchors.
            Vector3 localPos = card_button[i].transform.localPosition ;
            card.transform.localPosition = localPos;       

            GameObjectCommon.ChildLayerUnifyAll(card.gameObject, this.gameObject.layer);

            pot.UsrCcMaterialData user_CM = pot.UsrData.CcMaterial.Get(data.MaterialKind);

			// A card is greyed and material_need is cleared when the material is not owned at all
			// or when Amount exceeds the owned count. Needing 3 and owning exactly 3 passes.
			if(user_CM != null) {
				//所持数と必要数を比較
				if(data.Amount > user_CM.Num) {
				    card.CardColor( new Color(0.5f,0.5f,0.5f,1));
					material_need = false;
				}
			}
			else {
				card.CardColor( new Color(0.5f,0.5f,0.5f,1) );
				material_need = false;
			}
			card_list.Add(card);
            
            i++;
        }
    }

	void CardListClear()	{
		foreach(CcMaterialCard card in card_list) {
			if( card == null ) {
				continue;
			}
			UnityEngine.Object.Destroy(card.gameObject);
		}
		card_list.Clear();
	}

	/// <summary>
	/// Taps are dropped while any material is short. Otherwise the sender, id and status are
	/// forwarded unchanged.
	/// </summary>
	void onTapedOkButton(Control sender, int id, int status) {
		if(!material_need) {
			return;
		}
		
		if(onOkTaped != null) {
			onOkTaped(sender, id, status);
		}
    }
    	public void Show()
	{
		gameObject.SetActive( true );
	}

	public void Hide()
	{
		gameObject.SetActive( false );
	}

}
