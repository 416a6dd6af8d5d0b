/*
 * Card picker over a unitBox, with two modes. In single mode a tap opens a unit dialog; onUpdate
 * polls its result and forwards it to onSelectCardEvent or the status screen. In multiple mode
 * taps assign slot numbers 0…selectMax-1, and the selection is mirrored into multipleChara for the
 * party bar. DialogCreate calls Init, which takes over the common back and sort buttons and
 * subscribes to unitBox events; hide gives the back button its earlier handler again. While a sort
 * dialog exists, onUpdate stops early. When the sort dialog ends, the box is re-sorted and the
 * selected cards are moved to the front. A drag clones the card and follows touch 0 until release.
 */
using UnityEngine;
using System.Collections.Generic;

using pot;

public class cardSelectDialog : Control {

	[SerializeField]unitBox					unitBox;
	[SerializeField]GameObject				dialogBase;
	[SerializeField]Camera					controlCamera = null;
	[SerializeField]GameObject				unitselectDialogObject;
	[SerializeField]card_multiple_bar		multipleBar;

	//複数モード選択に使用する編成枚数
	int selectMax = 5;

	//並び替えダイアログ
	[SerializeField]GameObject				sortDialogPrefab;
	SortDialog								sortDialog;

	//ドールステータス
	[SerializeField] ui_dollstatus_coll		dollStatusColl;

	public delegate void WarningDialog();

	public unitBox.CardEvent						onSelectCardEvent;
	public delegate void CANCEL_EVENT();
	public CANCEL_EVENT								onCancelEvent;

	public unitBox.CardEvent						onPressedCardEvent;

	public ui_tutorial_party.TutorialEvent			onTutorialEvent;

	public delegate void MultipleTapedEvent();

	public delegate void ResetTapedEvent();
	public doll_party_0.onPartyDecision				onPartyDecision;

	public enum SelectMode{
		single,
		multiple,
	}

	SelectMode					select_mode = SelectMode.single;
	int							deck_id;

	/// <summary>
	/// The back handler saved in Init. hide puts it back, and onBackTaped uses it when
	/// onCancelEvent is null.
	/// </summary>
	Control.Event			orgBackbutton;

	public override void onAwake() {
		base.onAwake();
	}

	public override void onStart() {
		base.onStart();
	}

	public void Init() {
		// Saved before the replacement below so it can be restored later.
		orgBackbutton = ui_root.instance.commonButtons.onBackEvent;

		ui_root.instance.commonButtons.onBackEvent = new Control.Event(onBackTaped);

		if( ui_root.instance != null ){
			// Opens at most one sort dialog, parented to this dialog; onSortUpdate clears it when
			// it ends.
			ui_root.instance.commonButtons.onSortEvent = (sender,i,j) =>{

				if( sortDialog == null ){
					sortDialog = SortDialog.show( sortDialogPrefab, ui_root.instance.commonButtons.SortMode );
					sortDialog.transform.parent = this.transform;
				}
			};
		}

		// Subscribed with +=, so each Init call adds another handler.
		unitBox.onSelectCardEvent += unitBox_onSelectCard;
		unitBox.startDragCard += unitBox_startDrag;
	}

	public static cardSelectDialog DialogCreate( GameObject prefab ){
		GameObject	obj = Instantiate( prefab, Vector3.zero, Quaternion.identity ) as GameObject;
		cardSelectDialog	dialog = obj.GetComponent<cardSelectDialog>();
		dialog.Init();
		return dialog;
	}

	void onBackTaped( Control sender, int id, int status ){
		if( onCancelEvent != null )
		{
			onCancelEvent();
		}else

		if( orgBackbutton != null )
		{
			orgBackbutton( sender, id, status );
		}
	}

	public override void onUpdate() {
		unitBox.GrayedCardList = GrayedList;
		// While a sort dialog is open, drag following and mode handling are skipped for the frame.
		if ( onSortUpdate() ){
			return;
		}

		if ( dragObject != null ){
			if ( Calrivio.peripheral.Touch.Instance.isReleased(0) ){
				Destroy ( dragObject );
				dragObject = null;
			}else{
				// Converts the touch through controlCamera and keeps the clone's own z.
				Vector2 pos = controlCamera.ScreenToWorldPoint( Calrivio.peripheral.Touch.Instance.getPosition(0) );
				dragObject.transform.position = new Vector3(pos.x, pos.y, dragObject.transform.position.z );
			}

		}
		

		//-------------------
		switch (select_mode) {
		case SelectMode.single:
			UnitSelectFunc(); // 単体表示処理
			unitBox.ScrollBarRefresh();
			break;

		case SelectMode.multiple:
			//強化用・合成用
			unitBox.ScrollBarRefresh();
			break;
		}

		onSortUpdate();

		base.onUpdate();
	}


	/// <summary>
	/// Returns true for as long as a sort dialog exists, including the frame it ends. On that frame
	/// the result goes to the box, the saved setting and the sort button. Then the bar is refreshed
	/// and the selected cards are reordered.
	/// </summary>
	protected bool onSortUpdate(){
		if( sortDialog != null ){
			if( sortDialog.isEnd ){
				lastSortResult = sortDialog.result;
				unitBox.sort( sortDialog.result );
				UsrData.LocalSettings.UsrCardSortMode = sortDialog.result;

				if( ui_root.instance != null ){
					ui_root.instance.commonButtons.SortMode = sortDialog.result;
				}
				sortDialog.destroy();
				sortDialog = null;

				MultipleShowUpdate();
				SortEndEvent();

			}
			return true;
		}

		return false;
	}

  // はじめて表示する時に必要な処理
  public void show( int subboxNum, List<pot.UsrUnitData> grayedUnits ) {
		GrayedList = grayedUnits;
    show_init( subboxNum );
  }

	void show_init(int subboxNum ) {
   const int rectWidth = 6;
		multipleBar.gameObject.SetActive( false );

		dialogBase.SetActive( true );
		select_mode = SelectMode.single;

    unitBox.showBox(rectWidth, subboxNum, SortDialog.eResult._none_ );
		// State 1 shows the dialog; hide sets it back to 0.
		gameObject.GetComponent<Animator>().SetInteger ("state", 1 );
	}

	/// <summary>
	/// Slot list indexed by select number; MultipleShowUpdate pads it to selectMax with nulls. The
	/// list passed to showMultiple is stored rather than copied, so that list is the one changed
	/// here.
	/// </summary>
	List<UsrUnitData>		multipleChara = new List<UsrUnitData>();
	bool party_select = true;

	//###複数選択開始
	// setupMultipleモードに移行はUIup/doll_party_set_editに記載有り
	public void showMultiple( int subboxNum, List<UsrUnitData> grayedUnits, List<UsrUnitData> multipleUnits, bool partySelect = true  ) {
		party_select = partySelect;
		GrayedList = grayedUnits;
		multipleChara = multipleUnits;

		showMultiple_init(subboxNum );
	}

	void showMultiple_init(int subboxNum ) {
		dialogBase.SetActive( true );

		const float rectWidth = 3.5f;
		unitBox.showBoxMultiple(6,subboxNum, SortDialog.eResult._none_, rectWidth );

		unitBox.GrayedCardList = GrayedList;

		//---複数モードに初期化
		select_mode = SelectMode.multiple;

		//---編成バー初期化
		multipleBar.init( deck_id );

		//---イベント追加
		multipleBar.onMultipleTapedEvent	= new MultipleTapedEvent(multipleBar_onPartyDecision);
		// DeckUnitInit runs only after select_mode is multiple, because MultipleSelectAdd ignores
		// cards in any other mode.
		multipleBar.onResetTapedEvent		= new ResetTapedEvent(multipleBar_onReset);

		//--
		DeckUnitInit( multipleChara );

		//---編成バー表示
		multipleBar.gameObject.SetActive( true );


		gameObject.GetComponent<Animator>().SetInteger ("state", 1 );
	}

	//---------------------------
	public void hide() {
		ui_root.instance.commonButtons.onBackEvent = orgBackbutton;

		gameObject.GetComponent<Animator>().SetInteger ("state", 0 );
		if( ui_root.instance != null ){
			ui_root.instance.commonButtons.onSortEvent = null;
		}
	}

	public void destroy() {
		Destroy(gameObject);
	}

	List<UsrUnitData>	GrayedList;

	/// <summary>
	/// Cards currently selected in multiple mode, kept sorted by SelectNumber while adding.
	/// </summary>
	List<unitBoxCard>		multipleCard		= new List<unitBoxCard>();


	public int SelectMax{
		set{ selectMax = value; }
	}

	public SelectMode CardSelectMode{
		get{ return select_mode; }
		set{ select_mode = value; }
	}

	public int DeckId{
		set{ deck_id = value; }
	}

	//ジェネレータでの呼出用
	public unitBox UnitBox{
		get{ return unitBox; }
	}

	//---------------------------

	SortDialog.eResult	lastSortResult = SortDialog.eResult.acquisitionDate;

	/// <summary>
	/// Adds the card of each preset unit (units with no card give null, which is ignored). It then
	/// numbers the cards in select order, skipping null slots. Example: [A, null, B] shows numbers
	/// 0 and 2.
	/// </summary>
	void DeckUnitInit( List<UsrUnitData> multipleUnits ){

		lastSortResult = UsrData.LocalSettings.UsrCardSortMode;

		foreach( var unit in multipleChara ){
			MultipleSelectAdd( UnitBox.CardList.Find( a=> a.UnitData==unit ) );
		}

		multipleCard.Sort( (a,b)=>{ return ( a.SelectNumber - b.SelectNumber ); } );

		int index = 0;
		foreach( var card in multipleCard ){

			for( ;	multipleChara[index] == null && index < multipleChara.Count	; index ++  ){
				;
			}

			if( party_select ){
				card.PartySelectNumberShow( index );
			}else{

				card.SelectNumberShow( index );
			}

			index ++;
		}

		unitBox.DressFunc();
		MultipleShowUpdate();

		SortEndEvent();

	}

	public void SortEndEvent(){
		SelectCardDress( unitBox, lastSortResult );
	}

	/// <summary>
	/// Sorts by the chosen key and records each card's position in lastIndex. It then re-sorts so
	/// selected order comes first, breaking ties with lastIndex. List.Sort is not stable, so the
	/// tie-break keeps the key order inside each group.
	/// </summary>
	static void SelectCardDress( unitBox box, SortDialog.eResult last ){
		box.sortFunc( last );

		int index = 0;
		foreach( var card in box.CardList ){
			card.lastIndex = index++;
		}

		box.CardList.Sort( (a,b)=>{
			if( a.SortSelectNumber != b.SortSelectNumber ){
				return ( a.SortSelectNumber - b.SortSelectNumber );
			}else{

				return ( a.lastIndex - b.lastIndex );
			}
		} );

		box.DressFunc();
	}





	//単体選択処理
	long			id_card;
	unitBoxCard	obj_card;
	/// <summary>
	/// In single mode the card is recorded only while no unit dialog is open, so the open dialog's
	/// result goes to the card that opened it. In multiple mode a tap toggles the card, and adding
	/// stops at selectMax.
	/// </summary>
	void unitBox_onSelectCard( long idCard, unitBoxCard objCard ){
		switch (select_mode) {
		case SelectMode.single:
			if( unitselect_dialog == null ){
				id_card = idCard;
				obj_card = objCard;
			}
			SingleModeCardTapedEvent( objCard );
			break;

		case SelectMode.multiple:
			Debug.Log( "素材キャラを選択" );
			if ( objCard.isSelect ){
				MultipleSelectRemove( objCard );
			}else{

				if ( multipleCard.Count < selectMax ){
					MultipleSelectAdd( objCard );
				}
			}
			MultipleShowUpdate();
			break;
		}
	}

	/// <summary>
	/// Removes only the first card holding this unit.
	/// </summary>
	public void MultipleSelectRemove( UsrUnitData unit ){
		foreach( var card in multipleCard ){
			if( card.UnitData == unit ){
				MultipleSelectRemove( card );
				break;
			}
		}
		MultipleShowUpdate();
	}


	void MultipleSelectRemove( unitBoxCard objCard ) {
		if ( select_mode !=SelectMode.multiple || objCard == null ) 
			return;

		multipleCard.Remove( objCard );
		objCard.SelectNumberHidden();
		unitBox.PartyComplete( false );
	}

	/// <summary>
	/// Appends the card, sorts by SelectNumber, then counts up from 0 while selected numbers are
	/// consecutive. The count at the first gap goes to an unselected card met before the walk
	/// stops. Example: numbers 0, 1, 3 give 2.
	/// </summary>
	void MultipleSelectAdd( unitBoxCard objCard ){
		if ( select_mode !=SelectMode.multiple || objCard == null ) 
			return;

		int selectNum = 0;

		//次に詰めるべき位置を出す
		multipleCard.Add( objCard );
		unitBoxCard	nullCard = null;

		multipleCard.Sort( (a,b)=>{ return ( a.SelectNumber - b.SelectNumber ); } );

		foreach( var card in multipleCard ){

			Debug.Log( card.SelectNumber +":"+ card.UnitData.MstUnitData.Name );

			if ( !card.isSelect ){
				nullCard = card;

			}else{

				if ( card.SelectNumber == selectNum ){
					selectNum++;
				}else{

					break;

				}
			}
		}

		if( nullCard != null ){

			switch (select_mode) {
			case SelectMode.multiple:

				if( party_select ){
					nullCard.PartySelectNumberShow( selectNum );
				}else{

					nullCard.SelectNumberShow( selectNum );
				}

				break;
			}

			// Reaching selectMax cards marks the party complete; each removal clears that mark.
			if ( multipleCard.Count >= selectMax ) {
				unitBox.PartyComplete( true );
			}

		}else{
				Debug.Log( "エラー");
				Debug.Break();
		}
	}

	/// <summary>
	/// Drops entries from the end until the list holds at most selectMax, then hands it to
	/// onPartyDecision.
	/// </summary>
	void multipleBar_onPartyDecision(){

		while( multipleChara.Count > selectMax){
			multipleChara.RemoveAt( multipleChara.Count - 1 );
		}

		if( multipleChara.Count > selectMax || multipleChara.Count < 0 ){
			Debug.Log( multipleChara.Count );
			Debug.Break();
		}


		onPartyDecision( multipleChara );
	}


	/// <summary>
	/// Clears both the slot list and the selected cards, hides every number, and refreshes the bar.
	/// </summary>
	void multipleBar_onReset(){
		multipleChara.Clear();

		foreach( var card in multipleCard ){
			if( card == null ){
				continue;
			}
			card.SelectNumberHidden();
		}
		unitBox.PartyComplete( false );
		multipleCard.Clear();

    MultipleShowUpdate();
	}

	//複数選択の情報を編成バーにわたす
	void MultipleShowUpdate(){
		int selectNum = 0;

		//nullで埋める
		for( int i = multipleChara.Count; i < selectMax; ++i ){
			multipleChara.Add( null );
		}
		for( int i = 0; i < multipleChara.Count; ++i ){
			multipleChara[i] = null;
		}

		foreach( var card in multipleCard ) {
			if( card == null ){
				continue;
			}
			selectNum = card.SelectNumber;
			multipleChara[selectNum] = card.UnitData;
		}

		multipleBar.DeckUnitData = multipleChara;
	}


	//###単体モードで表示中にタップしたらキャラ情報
	void SingleModeCardTapedEvent( unitBoxCard objCard ){
		unitstatusDialog( objCard.UnitData );
	}

	UnitSelectDialog	unitselect_dialog;
	/// <summary>
	/// Only one unit dialog at a time, placed 50 units in front locally. When a tutorial listener
	/// is set, the dialog enters tutorial mode and step6 is raised.
	/// </summary>
	void unitstatusDialog( UsrUnitData unitData ){
		if( unitselect_dialog == null ){
			unitselect_dialog = UnitSelectDialog.show( unitselectDialogObject, unitData  );
			unitselect_dialog.transform.parent = this.transform;
			unitselect_dialog.transform.localPosition = new Vector3( 0, 0, -50 );
			if( onTutorialEvent != null ){

				unitselect_dialog.TutorialMode();
				onTutorialEvent( ui_tutorial_party.TutorialPhase.step6 );

			}
		}
	}

	// キャラ情報ダイアログの処理
	void UnitSelectFunc(){
		if ( unitselect_dialog == null )
			return;

		if( unitselect_dialog.isEnd ){
			switch (unitselect_dialog.result) {
			case UnitSelectDialog.eResult.select:	// 選択した場合
				if( onSelectCardEvent != null ){
					onSelectCardEvent( id_card, obj_card );
				}
				break;
			case UnitSelectDialog.eResult.information:	// 情報ボタンおした場合
				// Uses the card recorded when the dialog opened, not the latest tap.
				dollstatus.show( obj_card.UnitData, true );
				break;
			case UnitSelectDialog.eResult.back:	// キャンセルした場合
				break;
			}
			// Every result ends and destroys the dialog, so the next tap can open a new one.
			unitselect_dialog.destroy();
			unitselect_dialog = null;
		}
	}

	public void ConversionChk(){
		unitBox.FavoriteChk();
	}

	//--------------------------------------
	GameObject	dragObject;
	/// <summary>
	/// The clone is moved and destroyed by onUpdate when touch 0 is released.
	/// </summary>
	void unitBox_startDrag( long idCard, unitBoxCard objCard ){
		dragObject = Instantiate( objCard.gameObject, objCard.transform.position, Quaternion.identity ) as GameObject;
		Debug.Log( "start drag" );
	}
}
