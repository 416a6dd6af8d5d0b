/*
 * Creates and wires a vertical list of matching boxes. create spawns one box per friend entry, and
 * MatchingListCreate spawns five index-labelled boxes. setScroll and setSelectTapedEvent attach
 * handlers only to boxes already in matching_select_list, so they must follow creation.
 * prefab_clear destroys all boxes and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

//MatchingListを生成してくれるクラス
public class MatchingList : MonoBehaviour
{	
	[SerializeField]
	private GameObject matchingPrefab = null;
	
	//生成位置の親
	private Transform create_transform = null;
	
	//リストの中の生成したやつ
	private List<MatchingSelectBox> matching_select_list = new List<MatchingSelectBox>();
	
	//リストの中の生成したやつの数
	public int MatchingNum{
		get{ return matching_select_list.Count; }
	}
	
	//仮作成したモノを有効化する
	public void MatchingListCreate()
	{
		//フレンドの数
		for(int i=0;i<5;++i)
		{
			FriendCreate(i);
		}
	}
	//作ったモノ全部消せ
	public void prefab_clear()
	{
		foreach(MatchingSelectBox m_s in matching_select_list)
		{
			Destroy(m_s.gameObject);
		}
		matching_select_list.Clear();	//	リストも当然初期化
	}
	
	//パフィーマの表示
	public void create(pot.UsrLibraryFriendStatus friens,Transform parent)
	{
		if( parent == null ) create_transform = this.transform;
		else create_transform = parent;
		
		int cnt =0;
		foreach(pot.UsrFriendStatus friend_loop in friens.Data)
		{
			Vector3 vec3;
			vec3 = new Vector3();
			vec3.x = -1f;
			// Rows are 11 units apart starting at y 15.5, giving 15.5, 4.5, -6.5 and so on. cnt
			// restarts on each call while older boxes stay listed, so a second create without
			// prefab_clear stacks onto the first rows.
			vec3.y = 15.5f + cnt * -11;
			GameObject data = GameObject.Instantiate(matchingPrefab,vec3,Quaternion.identity) as GameObject;
			GameObjectCommon.ObjectParent(create_transform.gameObject,data);
			data.layer = create_transform.gameObject.layer;
			GameObjectCommon.ChildLayerUnify(data ,create_transform.gameObject.layer);
			MatchingSelectBox m_s = data.GetComponent<MatchingSelectBox>();
			m_s.Init(friend_loop);
			matching_select_list.Add(m_s);
			cnt++;
		}
	}
	
	//Matching生成
	public void FriendCreate(int num)
	{
		Vector3 vec3;
		vec3 = new Vector3();
		// Rows start at y 0 and step down by 11, so MatchingListCreate fills y 0 to -44.
		vec3.y = num * -11;
		GameObject obj = GameObject.Instantiate(matchingPrefab,vec3,Quaternion.identity) as GameObject;
		GameObjectCommon.ObjectParent(this.gameObject,obj);
		obj.layer = this.gameObject.layer;
		GameObjectCommon.ChildLayerUnify(obj ,this.gameObject.layer);
		
		obj.GetComponent<FriendSelectBox>().Init(num);
		matching_select_list.Add(obj.GetComponent<MatchingSelectBox>());
	}
	
	//Matchingのスクロールイベント
	public void setScroll(Control c)
	{
		foreach(MatchingSelectBox m_s in matching_select_list)
		{
			// Each box button forwards move, press and release to c, so touches on any box reach
			// c's handlers.
			m_s.Button.controlOnMoved = new Control.controlTouchEvent(c.onMoved);
			m_s.Button.controlOnPressed = new Control.controlTouchEvent(c.onPressed);
			m_s.Button.controlOnReleased = new Control.controlTouchEvent(c.onReleased);
		}
	}
	
	//Matchingの選択決定イベント
	public void setSelectTapedEvent(Control.Event taped)
	{
		int cnt=0;
		foreach(MatchingSelectBox m_s in matching_select_list)
		{
			m_s.Button.onTapedEvent = taped;
			// Id is the box's index in the list, so the tapped handler can tell which box fired.
			m_s.Button.Id= cnt;
			cnt++;
		}
	}
	
	public void SelectTaped(int i)
	{
	}
	
}
