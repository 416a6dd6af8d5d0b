/*
 * Lists the rewards for one ranking band. Init sets the band text, then creates a RewardRankingBar
 * for each non-null item, parents it under reward_parent, gives it this box's layer and stacks the
 * bars downward in list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardRankingBox : MonoBehaviour
{
    [SerializeField]
    private GameObject rewardRankingBarPrefab;
    [SerializeField]
    private Transform reward_parent;
    [SerializeField]
    private TextMesh ranking_text;


    /// <summary>
    /// 表示する
    /// </summary>
    /// 
    public static RewardRankingBox show(
        GameObject prefab,
        List<pot.UsrItemContainer> item,
        string ranking_text)
    {
        var ranking_plate_go = GameObject.Instantiate(prefab) as GameObject;
        var reward_box = ranking_plate_go.GetComponent<RewardRankingBox>();
        reward_box.Init(item, ranking_text);

        return reward_box;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init(List<pot.UsrItemContainer> item, string ranking_text)
    {
        // A null list returns before the band text is set, so the box keeps its prefab text and
        // shows no bars.
        if(item == null)
        {
            return;
        }


        this.ranking_text.text = ranking_text;

        float Ydistance = -3;//報酬の間の距離
        Vector3 vi = new Vector3(0, 0, 0);
        List<RewardRankingBar> reward_boxs = new List<RewardRankingBar>();



        foreach (var content in item)
        {
            if (content == null)
            {
                continue;
            }
            var plate = RewardRankingBar.show(rewardRankingBarPrefab, content);

            plate.transform.parent = reward_parent;
            plate.transform.localPosition = vi;

            GameObjectCommon.ChildLayerUnifyAll(plate.gameObject, this.gameObject.layer);

            // Each bar sits 3 units below the previous one, e.g. y = 0, -3, -6 for three items;
            // skipped null entries take no slot.
            vi.y += Ydistance;

            reward_boxs.Add(plate);
        }
    }
}
