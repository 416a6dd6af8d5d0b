/*
 * Shows the player's battle record along with attack and defence opponent lists. Each list comes
 * from createCanditate and is cached in a static field. onLoad queues card art for every opponent
 * that has a unit, plus the first unit of the current deck, and onLoading waits until RuntimeData
 * reports that loading has finished.
 */
using UnityEngine;

public class ui_oppose_record : ui_template {

	[SerializeField]
	private VS_OpposeResult
					vs_oppose_result;

	[SerializeField]
	private VS_RecordInfo	vs_record_info;
	
	/// <summary>
	/// These lists are static, so they outlive the scene; onStart creates each one only while it is
	/// still null.
	/// </summary>
	private static pot.UsrLibraryOpponentData	opp_attack;
	private static pot.UsrLibraryOpponentData	opp_defence;
	
	//------------------------------------------------------------------
	protected override bool onStart(){
		if( opp_attack==null ){
			opp_attack	= pot.UsrLibraryOpponentData.createCanditate();
		}
		if( opp_defence==null ){
			opp_defence	= pot.UsrLibraryOpponentData.createCanditate();
		}
		return( base.onStart() );
	}

	//------------------------------------------------------------------
	protected override bool onInit(){
		vs_record_info.Init( pot.UsrData.Status );
		vs_oppose_result.Init( opp_attack, opp_defence );
		return( base.onInit() );
	}

	//------------------------------------------------------------------
	protected override bool onLoad(){
		foreach( var data in opp_attack.Data ){
			// Opponent entries with no unit have no card to load and are skipped.
			if( data.FriendStatus.Unit == null ){
				continue;
			}
			RuntimeData.requestLoadCard( data.FriendStatus.Unit.MstUnitData );
		}
		foreach( var data in opp_defence.Data ){
			if( data.FriendStatus.Unit == null ){
				continue;
			}
			RuntimeData.requestLoadCard( data.FriendStatus.Unit.MstUnitData );
		}

		// With no first unit in the current deck, the method returns before queuing that card and
		// before starting loadResource.
		if( pot.UsrData.currentDeck.Units[0]==null ){
			return( true );
		}
		RuntimeData.requestLoadCard( pot.UsrData.currentDeck.Units[0].MstUnitData );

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
	private void buttonSelect_onTaped( Control sender, int id, int status ){
	}
}
