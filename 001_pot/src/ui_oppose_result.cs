/*
 * Presents the opponent battle result. onLoad applies the rewards to user status and queues card
 * and quest-bundle loads. onInit fills the info panel and the three reward chests. onUpdate drives
 * a two-level state machine: mainPhase runs init, treasure, win_reward, continuity_win, total_win,
 * helper, end, while step_phase tracks progress inside the treasure and helper phases. The
 * mainPhase setter resets step_phase to init, and the chest phases advance through ChestEndEvent,
 * which GetPresent calls when a chest finishes. The helper phase shows a friend dialog and awards
 * friend points before the scene fades out.
 */
using UnityEngine;

public class ui_oppose_result : SceneBase {

	public enum MainPhase {
		_none,
		init,
		win_reward,
		continuity_win,
		total_win,
		treasure,
		helper,
		end,
	};
	/// <summary>
	/// Assigning the current value does nothing; a real change resets step_phase to init, so the
	/// next phase's sub-steps start from the beginning.
	/// </summary>
	public MainPhase mainPhase{
		get{ return( main_phase ); }
		set{
			if( main_phase == value ){
				return;
			}
			main_phase	= value;
			step_phase	= StepPhase.init;
		}
	}
	
	/// <summary>
	/// One step enum is shared by DirectTreasure and DirectHelper; it is read against whichever
	/// mainPhase is current.
	/// </summary>
	public enum StepPhase {
		_none,
		init,
		treasure_main,
		acquire_chestOpen,
		acquire_chestOpenWait,
		acquire_chestHide,
		acquire_chestHideWait,
		acquire_unitShow,
		acquire_unitShowWait,
		acquire_main,
		helper_main,
		next,
		end,
	};

	public GameObject friendDialog;
	public GameObject friendApplyDialog;

	[SerializeField]
	private GetPresent win_reward;

	[SerializeField]
	private GetPresent continuity_win_reward;

	[SerializeField]
	private GetPresent total_win_reward;
	
	[SerializeField]
	private ui_oppose_result_Info Info;

	MainPhase main_phase = MainPhase.init;
	StepPhase step_phase = StepPhase.init;
	
	/// <summary>
	/// Looked up from FriendCanditate by GameSettings.FriendID, once in onLoad and again in onInit.
	/// </summary>
	pot.UsrFriendStatus				friend;
	pot.UsrPlayerStatusData			result_player_status;
	ResultAnime						result_anime;
	CommonDialog					common_dialog;
	
	//------------------------------------------------------------------
	public override void dispose(){
		// Card sprites are unloaded first, so that UnloadUnusedAssets can also free the assets
		// they held.
		RuntimeData.unloadCardSpriteAll();
		Resources.UnloadUnusedAssets();
		base.dispose();
	}

	//------------------------------------------------------------------
	protected override bool onStart(){
		// With no GameResult yet, a quest game with fixed arguments is created and requested and
		// then a result is sent, inside a block marked as test code; onStart then returns true
		// without calling the base.
		if( pot.UsrData.GameResult==null ){
			// テスト用 ブロック開始
			pot.UsrData.createQuestGame( 1, 1, 102 );
			pot.UsrData.gameRequestSend();
			// テスト用 ブロック終了
			
			pot.UsrData.gameResultSend( 1000, new int[0], new int[0], 0, 0, false );
		}
		
		return( true );
	}

	//------------------------------------------------------------------
	protected override bool onLoad(){
		friend	= pot.UsrData.FriendCanditate[pot.UsrData.GameSettings.FriendID];
		// Each reward list is applied to user status here, so this onLoad both grants the items
		// and queues their unit cards into the same load batch.
		ResultAppend(pot.UsrData.OpposeResult.WinItems.Data);
		ResultAppend(pot.UsrData.OpposeResult.ContinuityWinItems.Data);
		ResultAppend(pot.UsrData.OpposeResult.TotalWinItems.Data);

		
		// カードリソース取得リクエスト
		RuntimeData.requestLoadCard( pot.MstData.GetUnit(friend.Unit.MstID) );
		
		// findTitle in onInit reads sprites from this quest bundle and returns null when the
		// bundle is not available.
		RuntimeData.requestLoadBundle( "quest" );
		
		StartCoroutine( RuntimeData.loadResource() );
		return( true );
	}
	
	protected override bool onLoading(){
		return( RuntimeData.isLoading==false );
	}

	//------------------------------------------------------------------
	protected override bool onInit(){
		pot.UsrOpposeResult opposeResult = pot.UsrData.OpposeResult;
		
		BGM( "63_クエスト結果" );
		
		root.enableAll();
		headerBar.onInit();
		headerBar.show();
		commonButtons.showTitleOnly( commonButtons.eState.result_get );
		telopBar.hide();
		shortcutBar.hide();
		root.backgroundSprite.gameObject.SetActive(true);
		
		// リザルト初期設定
		Time.timeScale	= 1;

		// GP always starts at 0, left-anchored; the win counts place their suffix sprites through
		// the Info helpers.
		Info.gp_text.setValue(0, headerNum.Anchor.left );
		Info.ContinuityWinSetValue( opposeResult.ContinuityWinCnt );
		Info.TotalWinSetValue( opposeResult.TotalWinCnt );
		
		win_reward.Init( opposeResult.WinItems.Data );
		// All three chests report to the same ChestEndEvent, which uses the current main_phase to
		// tell which chest finished.
		win_reward.onEndEvent = ChestEndEvent;
		
		continuity_win_reward.Init( opposeResult.ContinuityWinItems.Data );
		continuity_win_reward.onEndEvent = ChestEndEvent;
		
		total_win_reward.Init( opposeResult.TotalWinItems.Data );
		total_win_reward.onEndEvent = ChestEndEvent;

		Info.map_name.sprite = findTitle( opposeResult.MapID );
		

		friend = pot.UsrData.FriendCanditate[ pot.UsrData.GameSettings.FriendID ];

		return( base.onInit() );
	}

	//------------------------------------------------------------------
	protected override bool onUpdate(){

		// Every frame returns true here without calling base.onUpdate.
		switch( mainPhase ){
		case MainPhase.init:
			// The init phase only hands over to treasure on the first frame, and through the
			// setter this starts the treasure sub-steps at init.
			mainPhase = MainPhase.treasure;
			break;
		case MainPhase.treasure:
			DirectTreasure();
			break;

		case MainPhase.win_reward:
			win_reward.ChestUpdate();
			break;

		case MainPhase.continuity_win:
			continuity_win_reward.ChestUpdate();
			break;

		case MainPhase.total_win:
			total_win_reward.ChestUpdate();
			break;

		case MainPhase.helper:
			DirectHelper();
			break;

		case MainPhase.end:
			fadeToEnd( "ui_oppose_menu", "ui_eventSelect" );
			break;
		}
		return( true );
	}

	//------------------------------------------------------------------
	private void DirectTreasure(){
		// Shows all three chests, waits until every one reports isChestShow, then waits for a tap
		// before the win_reward phase.
		switch( step_phase ) {
		case StepPhase.init:
			win_reward.ChestTransform(true);
			continuity_win_reward.ChestTransform(true);
			total_win_reward.ChestTransform(true);
			step_phase = StepPhase.treasure_main;
			break;
		case StepPhase.treasure_main:
			if( win_reward.isChestShow() && continuity_win_reward.isChestShow() && total_win_reward.isChestShow() ){
				step_phase = StepPhase.next;
			}
			break;
		case StepPhase.next:
			NextLog(MainPhase.win_reward);
			break;		
		}
	}

	private bool NextLog(MainPhase nextPhase){
		// Checks for a tap at touch index 0 on this call only, and switches phase only when it
		// finds one. DirectTreasure calls it every frame, so there it waits for a tap, while
		// ChestEndEvent calls it just once.
		Calrivio.peripheral.Touch	touch	= Calrivio.peripheral.Touch.Instance;
		if( touch.isTaped( 0 ) ){
			mainPhase = nextPhase;
			return true;
		}
		return false;
	}


	private void DirectHelper(){
		switch( step_phase ) {
		case StepPhase.init:
			// The info panel and the chests are hidden so the friend dialog stands alone.
			Info.gameObject.SetActive(false);
			win_reward.gameObject.SetActive(false);
			continuity_win_reward.gameObject.SetActive(false);
			total_win_reward.gameObject.SetActive(false);
			// フレンド申請ダイアログを出す
			if( common_dialog != null ){
				Destroy( common_dialog.gameObject );
				common_dialog	= null;
			}
			// A helper who is not yet a friend gets the apply dialog and 5 friend points; an
			// existing friend gets the plain dialog and 10. For example, 100 points become 105 or
			// 110.
			if(friend.FriendStatus != pot.FriendStatus.friend)
			{
				common_dialog	= FriendRequestDialog.show( friendApplyDialog, friend );
				pot.UsrData.Status.FriendPoint += 5;
			}
			else
			{
				common_dialog	= FriendRequestDialog.show( friendDialog, friend );
				pot.UsrData.Status.FriendPoint += 10;
			}
			// The dialog is parented to this scene and given its layer, then offset to (0, -2,
			// -30) in local space.
			common_dialog.transform.parent				= this.transform;
			common_dialog.gameObject.layer				= this.gameObject.layer;
			
			Vector3 vec;
			vec = new Vector3();
			vec.x = 0.0f;
			vec.y = -2.0f;
			vec.z = -30.0f;

			common_dialog.transform.localPosition		= vec;
			
			step_phase	= StepPhase.helper_main;
			break;



		case StepPhase.helper_main:
			// Yes and no are handled the same way: the dialog is destroyed and the step moves to
			// next.
			if( common_dialog == null ){
			} else if( common_dialog.isEnd ){
				switch( common_dialog.result ){
				case CommonDialog.eResult.no:
					break;

				case CommonDialog.eResult.yes:	// リザルトへ
					break;
				}
				common_dialog.destroy();
				common_dialog	= null;
				step_phase		= StepPhase.next;
			}
			break;

		case StepPhase.next:
			// Going to end makes the next onUpdate fade to the menu scenes.
			mainPhase = MainPhase.end;
			break;

		case StepPhase.end:
			break;
		}
	}
	
	/// <summary>
	/// Chains the chests in order, win, then continuity, then total; after the total chest, moving
	/// on to helper needs a tap on that same call.
	/// </summary>
	public void ChestEndEvent(){
		switch( main_phase ){
		case MainPhase.win_reward:
			mainPhase = MainPhase.continuity_win;
		break;
		case MainPhase.continuity_win:
			mainPhase = MainPhase.total_win;
		break;
		case MainPhase.total_win:
			NextLog(MainPhase.helper);
		break;
		}
	}
	
	public static Sprite findTitle( int id ){
		// For example, id 1203 gives 1203/100 = 12 formatted as "012" and 1203%100 = 3 unpadded,
		// so the name is "qstage_012_3".
		string name= "qstage_" + (id/100).ToString("000") + "_" + id%100;
		AssetBundle bundle = RuntimeData.GetBundle("quest");
		if( bundle != null ){
			return bundle.Load(name, typeof(Sprite)) as Sprite;
		}
		return null;
	}
	
	/// <summary>
	/// On regaining focus, each chest's DollStatusEnd is called and the common buttons are reset to
	/// the result state.
	/// </summary>
	public override bool onFocus( bool value ){
		if( value ){
			win_reward.DollStatusEnd();
			continuity_win_reward.DollStatusEnd();
			total_win_reward.DollStatusEnd();
			commonButtons.showTitleOnly( commonButtons.eState.result_get );
		}
		return( base.onFocus( value ) );
	}
	
	/// <summary>
	/// Units are added to user data and their cards queued for loading. Coin and stone are added
	/// and shown in the header; for example, 500 coins plus 200 display as 700. Gacha tickets are
	/// added with no header update, and other item kinds are ignored.
	/// </summary>
	public void ResultAppend(System.Collections.Generic.List<pot.UsrItemContainer> data){
		foreach(pot.UsrItemContainer item in data)
		{
			if(item.itemKind == pot.ItemKind.unit)
			{
				pot.UsrData.appendUnit(item.unitData);
				RuntimeData.requestLoadCard( pot.MstData.GetUnit(item.MstID) );
			}
			if(item.itemKind == pot.ItemKind.coin)
			{
				pot.UsrData.Status.Coin += item.itemAmount;
				root.headerBar.CoinText = pot.UsrData.Status.Coin;
			}
			if(item.itemKind == pot.ItemKind.stone)
			{
				pot.UsrData.Status.Stone += item.itemAmount;
				root.headerBar.StoneText = pot.UsrData.Status.Stone;
			}
			if(item.itemKind == pot.ItemKind.gacha_ticket)
			{
				pot.UsrData.Status.RaregachaTicket += item.itemAmount;
			}
		}
	}

}
