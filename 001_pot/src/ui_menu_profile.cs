using UnityEngine;
using pot;

/// <summary>
/// プロフィール画面.
/// </summary>
public class ui_menu_profile: ui_template
{
	/// <summary>
	/// Player情報パネル.
	/// </summary>
	[SerializeField]
	private ProfilePlate profile_plate;
	
	/// <summary>
	/// ProfileMessageパネル.
	/// </summary>
	[SerializeField]
	private ProfileInfo profile_info;
	
	/// <summary>
	/// Set Leader Unit.
	/// </summary>
	private UsrUnitData leader_unit;
	
	/// <summary>
	/// ロードプラセスのオーバーライドメソッド.
	/// </summary>
	/// <returns><c>true</c> if this instance on load the specified dt; otherwise, <c>false</c>.</returns>
	protected override bool onLoad()
	{
		//!現在のデッキに登録されている先頭ユニットのデータを取得.
		leader_unit = UsrData.Deck.GetDeck(UsrData.currentDeck.DeckID).Units[0];
	
		// With no leader the load is skipped; Init below then leaves the leader fields unset.
		if (leader_unit == null) {
			return true;
		}
		
		RuntimeData.requestLoadCard(leader_unit.MstUnitData);
		
		StartCoroutine(RuntimeData.loadResource());
		return true;
	}
	
	/// <summary>
	/// ロード プラセスの間のオーバーライドメソッド.
	/// </summary>
	/// <returns><c>true</c> if this instance on loading the specified dt; otherwise, <c>false</c>.</returns>
	protected override bool onLoading()
	{
		return !RuntimeData.isLoading;
	}
	
	
	/// <summary>
	/// インスタンス生成されるときのメソッド.
	/// </summary>
	/// <returns><c>true</c>, if init was oned, <c>false</c> otherwise.</returns>
	protected override bool onInit()
	{
		root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Menu).Sentence;

		//!BGM再生.
		BGM("09_Select");
		
		//!Player情報を表示
		Init();
		
		//!メッセージパネルを表示.
		profile_info.Init();
		
		return base.onInit();
	}

	/// <summary>
	/// 初期化メソッド
	/// </summary>
	private void Init()
	{
		//! Player名
		profile_plate.player_name.text = UsrData.Status.PlayerName;
		//! Player ID
		profile_plate.player_id.text = string.Format("{0}", UsrData.Status.PlayerID);	
		//! Rank
		profile_plate.rank.text = string.Format("{0}", UsrData.Status.Rank);
		if (leader_unit != null) {
			//! Cost
			profile_plate.cost.text = string.Format("{0}", leader_unit.Cost);
			//! Unit Card
			profile_plate.unit_card.sprite = RuntimeData.GetCardSprite(leader_unit.MstUnitData.Id).Sprite;
		}

	}
	
	/// <summary>
	/// FrameUpdate.
	/// </summary>
	protected override bool onUpdate()
	{
		if (root.telopBar.LoopChange) {
			root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Menu).Sentence;
		}
		return base.onUpdate();
	}
}
