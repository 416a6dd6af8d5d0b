/*
 * Fills the battle record text meshes from text library entries fi-14 to fi-18 and shows the card
 * of the current deck's first unit. ReplaceText substitutes each count token with a fixed number.
 */
using UnityEngine;

public class VS_RecordInfo : MonoBehaviour {
    [SerializeField]
    TextMesh total_record;
    [SerializeField]
    TextMesh attack_record;
    [SerializeField]
    TextMesh defence_record;
    [SerializeField]
    TextMesh week_attack_record;
    [SerializeField]
    TextMesh week_defence_record;
    [SerializeField]
    SpriteRenderer unit_card;

	// Use this for initialization
	
    public void Init(pot.UsrPlayerStatusData player){
        total_record.text = ReplaceText(pot.MstData.LibraryTextData["fi-14"]);
        attack_record.text = ReplaceText(pot.MstData.LibraryTextData["fi-15"]);
        defence_record.text = ReplaceText(pot.MstData.LibraryTextData["fi-16"]);
        week_attack_record.text = ReplaceText(pot.MstData.LibraryTextData["fi-17"]);
        week_defence_record.text = ReplaceText(pot.MstData.LibraryTextData["fi-18"]);

        // This reads Units[0], so the current deck needs at least one unit.
        unit_card.sprite = RuntimeData.GetCardSprite(pot.UsrData.currentDeck.Units[0].MstID).Sprite;
    }


    /// <summary>
    /// Each known token is replaced with a fixed number that does not depend on the player. For
    /// example, a template containing {対戦勝利数} yields 200. Text without tokens comes back unchanged.
    /// </summary>
    public string ReplaceText(string str){

        str = str.Replace("{対戦勝利数}",string.Format("{0}",200));
        str = str.Replace("{対戦敗北数}",string.Format("{0}",100));
        str = str.Replace("{対戦攻撃勝利数}",string.Format("{0}",150));
        str = str.Replace("{対戦攻撃敗北数}",string.Format("{0}",60));
        str = str.Replace("{対戦防衛勝利数}",string.Format("{0}",50));
        str = str.Replace("{対戦防衛敗北数}",string.Format("{0}",40));
        str = str.Replace("{今週の対戦攻撃勝利数}",string.Format("{0}",4));
        str = str.Replace("{今週の対戦攻撃敗北数}",string.Format("{0}",3));
        str = str.Replace("{今週の対戦防衛勝利数}",string.Format("{0}",3));
        str = str.Replace("{今週の対戦防衛敗北数}",string.Format("{0}",3));

        return str;
    }
}
