/*
 * Shows one reward entry as a card plus a caption. show instantiates the prefab and calls Init,
 * which builds an AcquireCard from acquireCardPrefab and turns its button off. Init then seats the
 * card at the origin of card_parent with unit scale and the bar's layer, and writes the caption
 * produced by getItemText. getItemText maps an item's kind and amount to a display string and can
 * also be called on its own.
 */
using UnityEngine;

public class RewardRankingBar : MonoBehaviour
{
    [SerializeField]
    private TextMesh text;
    [SerializeField]
    private GameObject acquireCardPrefab;
    [SerializeField]
    private Transform card_parent;


    /// <summary>
    /// 表示する
    /// </summary>
    /// 
    public static RewardRankingBar show(
        GameObject prefab,
        pot.UsrItemContainer item)
    {
        var ranking_plate_go = GameObject.Instantiate(prefab) as GameObject;
        var reward_plate = ranking_plate_go.GetComponent<RewardRankingBar>();
        reward_plate.Init(item);

        return reward_plate;
    }

    public void Init(pot.UsrItemContainer item)
    {
        // A null item leaves the bar as the prefab made it: no card is created and the caption
        // keeps its prefab text.
        if(item == null)
        {
            return;
        }

        var plate = AcquireCard.show(acquireCardPrefab, item, null);
        if (plate != null)
        {
            // The card is display only inside this bar, so its button input is disabled.
            plate.ButtonEntable = false;
            plate.transform.parent = card_parent;
            plate.transform.localPosition = Vector3.zero;
            plate.transform.localScale = Vector3.one;

            GameObjectCommon.ChildLayerUnifyAll(plate.gameObject, this.gameObject.layer);
        }

        text.text = getItemText(item);
    }

    /// <summary>
    /// Returns a fixed message for a null item, for a unit-type item without unitData, and for any
    /// kind not listed. Otherwise it formats the amount, e.g. a coin item with itemAmount 50 yields
    /// the coin label, 50 and a counter suffix.
    /// </summary>
    public static string getItemText(pot.UsrItemContainer item)
    {
        if(item == null)
        {
            return "アイテムデータnullです";
        }

        switch(item.itemKind)
        {
            case pot.ItemKind.coin:
                return string.Format("コイン {0}枚", item.itemAmount);
            case pot.ItemKind.gacha_ticket:
                return string.Format("レアチケット {0}枚", item.itemAmount);
            case pot.ItemKind.gacha_point:
                return string.Format("ガチャポイント {0}", item.itemAmount);
            case pot.ItemKind.stone:
                return string.Format("聖魂石 {0}個", item.itemAmount);
            case pot.ItemKind.cc_material:
                return string.Format("{0} {1}個", pot.GetValueEnum.GetCcMaterialName(item.CcMaterialType), item.itemAmount);
            // All unit and spirit kinds share one format: the rarity name, the unit name from
            // master data, then the level.
            case pot.ItemKind.unit:
            case pot.ItemKind.spirit_N:
            case pot.ItemKind.spirit_R:
            case pot.ItemKind.spirit_HR:
            case pot.ItemKind.spirit_SR:
            case pot.ItemKind.spirit_SP:
                if(item.unitData == null)
                {
                    return "ユニットデータなし";
                }
                return string.Format("{0} {1} Lv{2}", pot.GetValueEnum.GetRarityName(item.unitData.Rarity), item.unitData.MstUnitData.Name, 
                                                      item.unitData.Level);
            default:
                return "うまくよみとれません";
        }
    }
}
