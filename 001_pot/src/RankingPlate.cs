/*
 * Builds one row of a ranking list. A static show call instantiates the prefab, takes its
 * RankingPlate component and fills it through the matching Init overload. Each Init writes the
 * rank and value text and creates a friend plate from frinedPlatePrefab through
 * FriendPlate.showRankingPlate. It then parents that plate under friend_parent at the local origin
 * and copies this object's layer onto the plate and its children, so the nested plate renders with
 * the row.
 */
using UnityEngine;

public class RankingPlate : MonoBehaviour
{
    [SerializeField]
    private GameObject frinedPlatePrefab;
    [SerializeField]
    private Transform friend_parent;
    [SerializeField]
    private TextMesh ranking_number;
    [SerializeField]
    private TextMesh ranking_value;


    /// <summary>
    /// 表示する
    /// </summary>
    /// 
    public static RankingPlate show(
        GameObject prefab,
        pot.UsrFriendStatus friend_data,
        int ranking_number, 
        string ranking_value)
    {       
        // The prefab must carry a RankingPlate component, or the Init call below has nothing to
        // run on; the caller owns the returned instance and its placement.
        var ranking_plate_go = GameObject.Instantiate(prefab) as GameObject; 
        var ranking_plate = ranking_plate_go.GetComponent<RankingPlate>();     
        ranking_plate.Init (friend_data, ranking_number, ranking_value);

        return ranking_plate;
    }
    public static RankingPlate show(
        GameObject prefab,
        pot.UsrRankingInfo friend_data)
    {
        var ranking_plate_go = GameObject.Instantiate(prefab) as GameObject;
        var ranking_plate = ranking_plate_go.GetComponent<RankingPlate>();
        ranking_plate.Init(friend_data);

        return ranking_plate;
    }

    public void Init(pot.UsrFriendStatus friend_data,int ranking_number, string ranking_value)
    {
        this.ranking_number.text = ranking_number.ToString();
        this.ranking_value.text = ranking_value;

        var plate = FriendPlate.showRankingPlate(frinedPlatePrefab, friend_data);

        // Assigning transform.parent keeps the world position, so localPosition is reset right
        // after to centre the plate on friend_parent.
        plate.transform.parent = friend_parent;
        plate.transform.localPosition = Vector3.zero;

        GameObjectCommon.ChildLayerUnifyAll(plate.gameObject, this.gameObject.layer);
    }
    public void Init(pot.UsrRankingInfo rakingInfo)
    {
        // A Ranking of 0 is shown as a fixed label instead of a number; any other value, e.g. 3,
        // is printed as "3".
        this.ranking_number.text = rakingInfo.Ranking == 0 ? "不参加" : rakingInfo.Ranking.ToString();
        this.ranking_value.text = rakingInfo.Value.ToString();

        var plate = FriendPlate.showRankingPlate(frinedPlatePrefab, rakingInfo);

        plate.transform.parent = friend_parent;
        plate.transform.localPosition = Vector3.zero;

        GameObjectCommon.ChildLayerUnifyAll(plate.gameObject, this.gameObject.layer);
    }
}
