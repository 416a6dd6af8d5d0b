/*
 * Shows a ranking-up dialog: the title sprite is chosen by ranking type and the number is set on a
 * headerNum.
 */
using UnityEngine;
using pot;

public class RankingUpDialog : CommonDialog {
    [SerializeField]
    private headerNum num;          //! とりあえずの数値

    [SerializeField]
    private Sprite[] title_sprites;     //! タイトル画像

    public static RankingUpDialog show(GameObject prefab, int ranking_type, int num){
        GameObject obj = GameObject.Instantiate(prefab) as GameObject;
        RankingUpDialog dlg = obj.GetComponent<RankingUpDialog>();
        dlg.Init(ranking_type, num);
        return dlg;
    }

    public void Init(int type, int num)
    {
        // type indexes title_sprites directly, so it must lie within the array.
        VauleSprite.sprite = this.title_sprites[type];
        this.num.setValue(num);
    }

}
