/*
 * Shows a telop for an acquired item. Static helpers turn a container or unit entry into a
 * TelopKind or a rarity. show instantiates the prefab and calls Init, and Init picks the sprite by
 * kind, sets the text and passes the rarity to the label. A typical chain is GetRarity, then
 * ToRarityGetTelopKind, then show.
 */
using UnityEngine;

/// <summary>
/// ガチャ完了演出に使用。
/// </summary>
public class AcquireTelop : CommonDialog {
	#region Enum
	/// <summary>種類</summary>
	public enum TelopKind {
		/// <summary>
		/// _none_ is value 0 and has no sprite. Each later kind indexes res_sprite offset by one,
		/// so reordering or inserting members shifts which sprite is shown.
		/// </summary>
		_none_,
		
		coin,
		gachaticket,
		stone,
        powerbooster,
        
        none_doll,
        
        holy_water,
        sc_full,
        smokeball,
        vigorous,
        
        N_doll,
        HN_doll,
        R_doll,
        HR_doll,
        SR_doll,
        SSR_doll,
        L_doll,
        
        wood_box,
        bronze_box,
        silver_box,
        gold_box,
	}
	#endregion
	
	
	/// <summary>
	/// Sprites are in TelopKind order starting at coin, so res_sprite[0] is coin's sprite. The
	/// array needs an entry for every kind that is shown.
	/// </summary>
	[SerializeField]
	private Sprite[] res_sprite;
	
	[SerializeField]
    private DollRarityLabel rarity_label;

    /// <summary>
    /// Only the container kind is used. A null item, _none_ or an unlisted container gives _none_,
    /// and Init then assigns no sprite.
    /// </summary>
    public static AcquireTelop.TelopKind GetTelopKind(pot.UsrItemContainer item) {
        if(item == null) {
            return TelopKind._none_;
        }
         switch(item.containerKind) {
            case pot.ContainerKind._none_:
                return AcquireTelop.TelopKind._none_;
            case pot.ContainerKind.wood:
                return AcquireTelop.TelopKind.wood_box;
            case pot.ContainerKind.bronze:
                return AcquireTelop.TelopKind.bronze_box;
            case pot.ContainerKind.silver:
                return AcquireTelop.TelopKind.silver_box;
            case pot.ContainerKind.gold:
                return AcquireTelop.TelopKind.gold_box;
            default:
                return AcquireTelop.TelopKind._none_;
        }
    
    }
    
    /// <summary>
    /// For unit and spirit item kinds the rarity is read from the unit's master data, so unitData
    /// and its MstUnitData must be set for those items. Every other kind, and a null item, gives
    /// _none_.
    /// </summary>
    public static pot.RarityKind GetRarity(pot.UsrItemContainer item) {
        if(item == null) {
            return pot.RarityKind._none_;
        }
        switch(item.itemKind) {
            case pot.ItemKind.unit:
            case pot.ItemKind.spirit_N:
            case pot.ItemKind.spirit_R:
            case pot.ItemKind.spirit_HR:
            case pot.ItemKind.spirit_SR:
            case pot.ItemKind.spirit_SP:
                return item.unitData.MstUnitData.Rarity;
            default:
                return pot.RarityKind._none_;
        
        }
    }
    
    public static TelopKind ToRarityGetTelopKind(pot.RarityKind rarity) {
        switch(rarity) {
            case pot.RarityKind.N:
                return TelopKind.N_doll;
            case pot.RarityKind.HN:
                return TelopKind.HN_doll;
            case pot.RarityKind.R:
                return TelopKind.R_doll;
            case pot.RarityKind.HR:
                return TelopKind.HR_doll;
            case pot.RarityKind.SR:
                return TelopKind.SR_doll;
            case pot.RarityKind.SSR:
                return TelopKind.SSR_doll;
            case pot.RarityKind.L:
                return TelopKind.L_doll;
        }
    
        // Any rarity not listed above, including _none_, falls back to none_doll.
        return TelopKind.none_doll;
    }
    
    /// <summary>
	/// 生成
	/// prefabからこのスクリプトをアタッチしたオブジェクトを生成
	/// 親は明示されていない場合、present_nodel?
	/// パラメータには生成後の描画優先度なども含む。
	/// </summary>
	/// <param name="prefab"></param>
	/// <param name="kind"></param>
	/// <returns></returns>
	public static AcquireTelop show(GameObject prefab, Vector3 pos, TelopKind kind,pot.RarityKind rarity = pot.RarityKind._none_) {
		
		GameObject dlg_object = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
		AcquireTelop dlg = dlg_object.GetComponent<AcquireTelop>();
		dlg.Init(kind,rarity,string.Empty);
		return dlg;
	}
	
	public static AcquireTelop show(GameObject prefab, Vector3 pos, string str) {
        
        GameObject dlg_object = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        AcquireTelop dlg = dlg_object.GetComponent<AcquireTelop>();
        // Kind _none_ gives index -1 in Init, so the prefab's sprite is left as it is and only the
        // text is shown.
        dlg.Init(AcquireTelop.TelopKind._none_,pot.RarityKind._none_,str);
        return dlg;
    }
    
	/// <summary>
	/// 表示内容の設定
	/// </summary>
	/// <param name="kind"></param>
	public void Init(AcquireTelop.TelopKind kind,pot.RarityKind rarity, string str) {
		if(VauleSprite != null) {
			// Example: coin is 1, so it uses res_sprite[0]; gold_box is 20, so it uses
			// res_sprite[19].
			if((int)kind - 1 >= 0)
				VauleSprite.sprite = res_sprite[(int)kind - 1];
		}
		if(ValueText != null) {
			ValueText.text = str;
		}
        
        // The label keeps the passed rarity only for none_doll. For every other kind, including
        // N_doll through L_doll, the rarity is reset to _none_ before it reaches the label.
        if(kind != TelopKind.none_doll) {
            rarity = pot.RarityKind._none_;
        }
	
        if(rarity_label != null) {
            rarity_label.setValue(rarity);
        }
	}
}
