/*
 * Runs the opponent menu, where tapped button ids 1 to 4 lead to a play check, a defence check,
 * party setup or the record screen. For play and defence, the first unit of a fixed deck slot
 * picks the dialog prefab: slot 8 for play and slot 7 for defence. change_mode remembers which
 * branch opened that dialog. onUpdate polls the open dialog each frame and, once it ends, hands
 * yes or no to selectYes or selectNo, which prepare the game request and fade to the next scene.
 * The telop bar text is taken from the event telop data at init and again each time it loops.
 */
using System.Collections.Generic;
using UnityEngine;

public class ui_oppose_menu : ui_template {

	[SerializeField]
	private Transform			dialog_parent;

	[SerializeField]
	private GameObject			helperAskDialogPrefab;

	[SerializeField]
	private GameObject			noPratyDialogPrefab;
	
	[SerializeField]
	private List<TextButton>	buttons = new List<TextButton>();

	/// <summary>
	/// Records which branch opened the current dialog; none marks the no-party dialog, so neither
	/// answer does anything.
	/// </summary>
	private enum ChangeMode{
		none,
		ofence,
		defence,
	}
	
	private ChangeMode		change_mode;
	/// <summary>
	/// Non-null only while a dialog is open; onUpdate clears it once its result has been handled.
	/// </summary>
	private CommonDialog	common_dialog;
	private dialog			dlg;



	//------------------------------------------------------------------
	protected override bool onStart(){
		foreach( var button in buttons ){
			// All buttons share one handler, and the id it receives selects the action.
			button.onTapedEvent	= buttonSelect_onTaped;
		}
		return( base.onStart() );
	}

	//------------------------------------------------------------------
	protected override bool onInit(){
		root.telopBar.Text	= pot.MstData.LibraryTelopData.GetTelopData( pot.MstLibraryTelopData.SecenKind.Event ).Sentence;
		return( base.onInit() );
	}

	//------------------------------------------------------------------
	protected override bool onUpdate(){
		if( root.telopBar.LoopChange ){
			root.telopBar.Text	= pot.MstData.LibraryTelopData.GetTelopData( pot.MstLibraryTelopData.SecenKind.Event ).Sentence;
		}

		// With no dialog open there is nothing to poll, so this branch is left empty.
		if( common_dialog == null ){
		} else if( common_dialog.isEnd ){
			switch( common_dialog.result ){
			case CommonDialog.eResult.yes:	selectYes();	break;
			case CommonDialog.eResult.no:	selectNo();		break;
			}
			// Destroying and nulling the dialog makes each result dispatch only once; a
			// still-referenced ended dialog would be read again on the next frame.
			common_dialog.destroy();
			common_dialog	= null;
		}

		return( base.onUpdate() );
	}

	//------------------------------------------------------------------
	private void buttonSelect_onTaped( Control sender, int id, int status ){
		switch( id ){
		case 1:	// プレイ
			// 選択しているパーティに誰もいるかどうかのチェック
			if( pot.UsrData.Deck[8].Units[0] == null ){
				// Setting none means that whichever answer closes the no-party dialog, selectYes
				// and selectNo leave the game request untouched.
				change_mode	= ChangeMode.none;
				common_dialog	= CommonDialog.show( noPratyDialogPrefab );
				// The dialog is reparented under dialog_parent and placed at that parent's origin.
				common_dialog.transform.parent		= dialog_parent;
				common_dialog.transform.localPosition	= Vector3.zero;

			} else {
				common_dialog	= CommonDialog.show( helperAskDialogPrefab );
				common_dialog.transform.parent		= dialog_parent;
				common_dialog.transform.localPosition	= Vector3.zero;
				change_mode	= ChangeMode.ofence;
			}
			break;
			
		case 2:	// プレ防衛
			// 選択しているパーティに誰もいるかどうかのチェック
			if( pot.UsrData.Deck[7].Units[0] == null ){
				change_mode	= ChangeMode.none;
				common_dialog	= CommonDialog.show( noPratyDialogPrefab );
				common_dialog.transform.parent		= dialog_parent;
				common_dialog.transform.localPosition	= Vector3.zero;

			} else {
				common_dialog	= CommonDialog.show( helperAskDialogPrefab );
				common_dialog.transform.parent		= dialog_parent;
				common_dialog.transform.localPosition	= Vector3.zero;
				change_mode	= ChangeMode.defence;
			}
			break;

		case 3:	// パーティ編成
			fadeToEnd( "ui_oppose_party" );
			break;

		case 4:	// 戦績
			fadeToEnd( "ui_oppose_record" );
			break;
		}
	}

	//------------------------------------------------------------------
	private void selectYes(){
		switch( change_mode ){
		case ChangeMode.none:
			break;

		// Yes to play creates the vs game and moves on to friend selection.
		case ChangeMode.ofence:
			pot.UsrData.createVsGame();
			fadeToEnd( "ui_quest_friend_select" );
			break;
			
		case ChangeMode.defence:
			pot.UsrData.editDefenceMap();
			fadeToEnd( "ui_quest_friend_select" );
			break;
		}
	}

	//------------------------------------------------------------------
	private void selectNo(){
		switch( change_mode ){
		case ChangeMode.none:
			break;

		case ChangeMode.ofence:
			// No to play clears the friend id to 0 before creating the game, then goes to the
			// matching scene instead of friend selection.
			pot.UsrData.GameRequest.FriendID	= 0;
			pot.UsrData.createVsGame();
			fadeToEnd( "ui_oppose_matching" );
			break;
			
		case ChangeMode.defence:
			// No to defence also clears the friend id, but sends the request right away and goes
			// straight to the defence map.
			pot.UsrData.GameRequest.FriendID	= 0;
			pot.UsrData.editDefenceMap();
			pot.UsrData.gameRequestSend();
			fadeToEnd( "ui_defence_map" );
			break;
		}
	}
}
