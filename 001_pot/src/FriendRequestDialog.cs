/*
 * Builds a friend-request dialog that shows the friend's unit card and name, and the player's
 * friend points. A FriendPlate made from a prefab is placed under friend_plate_pos. The point node
 * is hidden after setup.
 */
using UnityEngine;
using pot;

public class FriendRequestDialog : CommonDialog {
	
    [SerializeField]
    private TextMesh friend_point;
    
    [SerializeField]
    private TextMesh friend_name;
    
    [SerializeField]
    private GameObject friend_plate_prefab;

    [SerializeField]
    private Transform friend_plate_pos;

    [SerializeField]
    private GameObject point_node;

    public bool PointNode
    {
        set
        {
            if (point_node == null) return;
            point_node.SetActive(value);
        }
    }

    private UsrFriendStatus friendData;

    public static FriendRequestDialog show(GameObject prefab, UsrFriendStatus friend, bool multiBattle=false){
        GameObject obj = GameObject.Instantiate(prefab) as GameObject;
        FriendRequestDialog dlg = obj.GetComponent<FriendRequestDialog>();
        dlg.friendData = friend;
        dlg.UnitCard.Init(friend.Unit);

        if(dlg.friend_point != null)
        {
			// Shows current friend points against the fixed figure 10000, e.g. "350/10000".
			dlg.friend_point.text = string.Format("{0}/{1}", UsrData.Status.FriendPoint, 10000);
        }
		
		if(dlg.friend_name != null){
        	dlg.friend_name.text = friend.PlayerName;
        }

        if (dlg != null)
        {
            dlg.Init(friend);
            dlg.PointNode = false;
        }
        return dlg;
    }

    public void Init(UsrFriendStatus friend)
    {
        // If the prefab or the created plate is missing, no plate is added.
        if (friend_plate_prefab == null) return;
        FriendPlate plate = FriendPlate.showHelper(friend_plate_prefab, friend);
        if (plate == null) return;
        plate.transform.parent = friend_plate_pos;
        // The plate is centred on its anchor with a local z of -1.
        plate.transform.localPosition = new Vector3(0, 0, -1f);
    }

}
