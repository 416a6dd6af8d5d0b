/*
 * Shows one friend's matching card: level, name, leader unit sprite, time left and record text.
 * Holding the unit card opens a status view. Init(UsrFriendStatus) fills all of this and keeps the
 * leader unit for UnitCard_onHolded, while Init(int) only writes the level label.
 */
using UnityEngine;
using System;

public class MatchingSelectBox : MonoBehaviour
{
	//シーン遷移ボタン
	[SerializeField]
	private Control button = null;
	public Control Button{
		get{ return button; }
		set{ button = value; }
	}
	
	//ユニットカード
	[SerializeField]
	private SpriteRenderer unitCardLabel = null;
	
	//LVを表示
	[SerializeField]
	private TextMesh levelLabel = null;
	
	//残り期限
	[SerializeField]
	private TextMesh timeRemainingLabel = null;
	
	//勝敗回数
	[SerializeField]
	private TextMesh total_record = null;
	
	//防衛マップ名
	[SerializeField]
	private TextMesh defence_map_name = null;
	
	//ネームラベル
	[SerializeField]
	private TextMesh nameLabel = null;

	//リーダーキャラの情報
	private pot.UsrUnitData friendLeader = null;
	public pot.UsrUnitData FriendLeaderData{
		get{ return friendLeader; }
		set{ friendLeader = value;}
	}
	
	//ユニットカードボタン
	[SerializeField]
	private Control unitCardButton = null;
	public Control UnitCardButton{
		get{ return unitCardButton; }
		set{ unitCardButton = value;}
	}
	
	//初期化
	public void Init(int num)
	{
		levelLabel.text = string.Format("Lv:{0}",num);
	}
	
	void Start()
	{	
	}
	
	void Update()
	{
	}

	internal void Init(pot.UsrFriendStatus f)
	{
		friendLeader = f.Unit;
		
		levelLabel.text = string.Format("Lv:{0}",f.Rank);
		nameLabel.text = f.PlayerName;
		unitCardLabel.sprite = RuntimeData.GetCardSprite(f.Unit.MstID).Sprite;
		//残り時間
		TimeSpan dt = ui_root.instance.GetNowTime() - f.LastLogin;
		TimeSpan del_time = new TimeSpan(24,0,0);
		// Remaining time is 24 hours minus the time since last login; for example, a login 90
		// minutes ago leaves 22h30m, shown as 22 hours.
		dt = del_time - dt;
		if( dt.Days >= 3 )
		{
			timeRemainingLabel.text = string.Format("あと{0}日以上",3);
		}
		else if( dt.Days >= 1 )
		{
			timeRemainingLabel.text = string.Format("あと{0}日",dt.Days);
		}
		else if( dt.Hours >= 1 )
		{
			timeRemainingLabel.text = string.Format("あと{0}時間",dt.Hours);
		}
		else
		{
			// Under one hour shows minutes. A login more than 24 hours ago gives a negative span,
			// which also lands here.
			timeRemainingLabel.text = string.Format("あと{0}分",dt.Minutes);
		}
		
		// These labels and the card button are optional and are skipped when unassigned.
		if( total_record != null )
		{
			total_record.text = ReplaceText(pot.MstData.LibraryTextData["fi-5"]);
		}
		if( defence_map_name != null )
		{
			defence_map_name.text = ReplaceText(pot.MstData.LibraryTextData["fi-7"]);
		}
		if( unitCardButton != null )
		{
			unitCardButton.onHoldedEvent = new Control.Event(UnitCard_onHolded);
		}
	}
	public void UnitCard_onHolded(Control sender, int id, int status){
		dollstatus.show(friendLeader, true);
	}
	
	public string ReplaceText(string str){
		// Fills the three template tokens with fixed values: 11 wins, 5 losses and a fixed map
		// name.
		str = str.Replace("{対戦防衛勝利数}",string.Format("{0}",11));//勝利数
		str = str.Replace("{対戦防衛敗北数}",string.Format("{0}",5));//敗北数
		str = str.Replace("{マップ名}","森の妖精");//マップ名
		return str;
	}
}
