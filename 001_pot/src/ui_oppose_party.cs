/*
 * Sends the two party buttons to the defence or attack party editing scenes, and shows the event
 * telop text at init and again whenever the telop bar loops.
 */
using UnityEngine;

public class ui_oppose_party : ui_template {

	[SerializeField]
	private CtrlButton[]	buttons;
	

	//------------------------------------------------------------------
	protected override bool onStart(){
		foreach( var button in buttons ){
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

		return( base.onUpdate() );
	}

	//------------------------------------------------------------------
	private void buttonSelect_onTaped( Control sender, int id, int status ){
		// Id 0 opens defence editing and id 1 opens attack editing; any other id is ignored.
		switch( id ){
		case 0:	// 防衛
			fadeToEnd( "ui_oppose_party_defence" );
			break;

		case 1:	// 攻撃
			fadeToEnd( "ui_oppose_party_ofence" );
			break;
		}
	}
}
