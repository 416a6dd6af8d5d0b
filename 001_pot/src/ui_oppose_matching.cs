using UnityEngine;

/// <summary>
/// Lists friend candidates as opponents: the helpers that the server offers, asked for in onRequest,
/// so that onLoad and onInit work from the same data.
/// </summary>
public class ui_oppose_matching : ui_template {
	[SerializeField]
	private MatchingList matchingList;
	
	[SerializeField]
	private ScrollPane scroll_pane;
	
	private pot.UsrLibraryFriendStatus friends;
	
	//------------------------------------------------------------------
	protected override bool onStart(){
		friends = pot.UsrData.FriendCanditate;
		return( base.onStart() );
	}

	// The candidates are the players that the server offers as helpers now.
	protected override bool onRequest(){
		pot.UsrData.gameHelper( ( status, result, usr_data ) => friends = pot.UsrData.FriendCanditate, null );
		return( base.onRequest() );
	}

	protected override bool onRequesting(){
		return( !ApiService.isBusy );
	}

	//------------------------------------------------------------------
	protected override bool onInit(){
		matchingList.create( friends, scroll_pane.client );
		matchingList.setSelectTapedEvent( select_onTaped );
		scroll_pane.updateBounds();
		return( base.onInit() );
	}
	
	//------------------------------------------------------------------
	protected override bool onLoad(){
		// Every candidate's card is queued before one load starts; onLoading holds the screen
		// until it finishes.
		foreach( var friend in friends.Data ){
			RuntimeData.requestLoadCard( friend.Unit.MstUnitData );
		}
		StartCoroutine( RuntimeData.loadResource() );
		return( true );
	}
	
	protected override bool onLoading(){
		return( !RuntimeData.isLoading );
	}

	//------------------------------------------------------------------
	protected override bool onUpdate(){
		return( base.onUpdate() );
	}
	
	//------------------------------------------------------------------
	public void select_onTaped( Control sender, int id, int status ){
	}
}
