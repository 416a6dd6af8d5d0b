/*
 * Drives the party formation panel. init binds card slots 0 to 9 to either a tutorial deck built
 * on the spot or a saved deck from UsrData.Deck, and binds slot 10 to a friend unit when the card
 * array has an eleventh element. The cards, the panel and the multiple button all share the same
 * touch handlers. A slot change opens a partyCardSelectDialog for one index, and the multiple
 * button opens a cardSelectDialog for picking the whole party. Their callbacks write into deck,
 * close the dialogs, show the panel through the Animator state and call update, which pushes the
 * party totals into dollmenu_party_parameters. init has to run before FriendUnit, update or any
 * dialog callback, because deck stays unset until then.
 */
using UnityEngine;
using System.Collections.Generic;
using pot;

public class doll_party_0 : Control {
	
	public delegate void ViewFriendEvent(bool value);
	public delegate void onPartyDecision(List<UsrUnitData> units);
	
	[SerializeField] dollmenu_party_parameters	parameters;
	[SerializeField] Control					panelBase;

	/// <summary>
	/// Slots 0 to 9 mirror deck.Units by index; an eleventh element, when present, is the friend
	/// slot at index 10.
	/// </summary>
	[SerializeField] card_0[]					card;
	
	[SerializeField] GameObject                 cardSelectDialogPrefab;
	[SerializeField] GameObject                 partyCardSelectDialogPrefab;
	
	[SerializeField] Control					multiplebutton;
	
	//奇妙なステージの時にマップとステージ名を変える
	[SerializeField] SpriteRenderer				map_name = null;
	[SerializeField] SpriteRenderer				stage_name = null;
	
	/// <summary>
	/// The deck being edited; init sets it, and update and every write path read it.
	/// </summary>
	private UsrDeckData							deck;
	private UsrUnitData							friend_unit;
	
	/// <summary>
	/// Index into UsrData.Deck.Data; 0 while the tutorial deck is in use.
	/// </summary>
	private int                                 select_deck_id;
	public ui_dollmenu_party.onObjectShow		onPagesShow;
	
	private UsrDeckData							tutorial_deck;
	private ViewFriendEvent 					view_friend			= null;
	
	private cardSelectDialog					card_select_dialog;
	private partyCardSelectDialog				party_card_select_dialog;
	/// <summary>
	/// Slot chosen through card_onChange; later card choices are written to this index.
	/// </summary>
	private int									edit_index;
	
	/// <summary>
	/// Setting a friend wires slot 10 with the same touch handlers as the others and loads it as a
	/// friend card, then reruns update so the totals include it; with a null friend or no eleventh
	/// card the slot is left alone, but update still runs.
	/// </summary>
	public UsrUnitData FriendUnit{
		set{
			friend_unit = value;
			if( card.Length == 11  && friend_unit != null ){
				card_0 c = card[10];
				c.Id = 10;
				c.controlOnFlicked	 = onFlicked;
				c.controlOnMoved	 = onMoved;
				c.controlOnPressed	 = onPressed;
				c.controlOnReleased	 = onReleased;
				c.friend_init(friend_unit, 10);
			}
			update();
		}
		get{
			return friend_unit;
		}
	}
	
	/// <summary>
	/// Called with false when the single-slot dialog opens and with true when the dialogs close.
	/// </summary>
	public ViewFriendEvent ViewFriend{
		set{
			view_friend = value;
		}
	}
	// ==========================================================================================
	// チュートリアル用のイベント
    ui_tutorial_party.TutorialEvent  tutorial_event = null;
	public void setTutorialEvent(ui_tutorial_party.TutorialEvent _event)
	{
		tutorial_event = _event;
	}
	//*****************************************************************************
	//チュートリアル用一体目一括でキャラを配置するために
	//*****************************************************************************
	private int [] tutorialFirstPartyUnitID = { 31000800, 11000200 };
	private int [] tutorialFirstPartyUnitID2 = { 31000800, 11000200, 21000500, 41000200 };
	
	// ==========================================================================================
	//初期化
	public void init(int deckNum, bool change){
		// In the tutorial a local deck is built in place of a saved one, so edits made on this
		// panel go into that local deck.
		if( UsrData.LocalSettings.isTutorial && deckNum == 0 ){
			this.select_deck_id = 0;
			
			if(UsrData.LocalSettings.isTutorial)
			{
				tutorial_deck = new UsrDeckData( 0 );
				
				int index = 0;
				
				// Step 4 or later, or step 3 with TutorialStep2 past 3, gives the four-unit party;
				// e.g. step 3 with TutorialStep2 at 2 still gives the two-unit one.
				if( (UsrData.LocalSettings.TutorialStep > 3) || ( UsrData.LocalSettings.TutorialStep == 3 && UsrData.LocalSettings.TutorialStep2 > 3 ) ){
					foreach( int s in tutorialFirstPartyUnitID2 )
					{
						MstUnitData mu = MstData.GetUnit( s );
						
						CharaParameter chara = new CharaParameter();
						UsrUnitData  data;
						
						// Only the leader is built with 5 instead of 1 in both constructors.
						if( index == 0 ){
							
							chara = new CharaParameter( 
														mu, 5
														);
							data = new UsrUnitData( chara, 5, 0 );
							
						}else{ 
							chara = new CharaParameter( 
														mu, 1
														);
							data = new UsrUnitData( chara, 1, 0 );
						}
						tutorial_deck.setUnit( index++, data );
					}
				}else{
					foreach( int s in tutorialFirstPartyUnitID )
					{
						MstUnitData mu = MstData.GetUnit( s );
						
						CharaParameter chara = new CharaParameter();
						
						chara = new CharaParameter( 
													mu, 1
													);
						UsrUnitData  data = new UsrUnitData( chara, 1, 0 );
						tutorial_deck.setUnit( index++, data );
					}
				}
			}
			deck = tutorial_deck;			
		}else{
			this.select_deck_id	= deckNum;
			if( UsrData.Deck.Data.Count <= deckNum )
				Debug.LogError( UsrData.Deck.Data.Count );
			
			deck			= UsrData.Deck.Data[deckNum];
		}
		
		// Wires the ten deck slots; the change and remove handlers are attached only when change
		// is true, and without them a slot cannot open the selection dialog or be cleared.
		for( int i = 0 ; i < 10 ; ++i ){
			card_0 c = card[i];
			c.Id = i;
			c.CardId = i;
			c.onTapedEvent	+= card_onTaped;
			c.controlOnFlicked	 = onFlicked;
			c.controlOnMoved	 = onMoved;
			c.controlOnPressed	 = onPressed;
			c.controlOnReleased	 = onReleased;
			if (change)
			{
	            c.cardChangeEvent = card_onChange;
	            c.cardRemoveEvent = card_onRemove;
			}
		}
		
		// A FriendID of 0 means no friend; otherwise the candidate's unit fills slot 10 the same
		// way the FriendUnit setter does, without its extra update since update follows.
		if( card.Length == 11  && UsrData.GameRequest.FriendID != 0 ){
			UsrFriendStatus friend = UsrData.FriendCanditate[ UsrData.GameRequest.FriendID ];
			friend_unit			   = friend.Unit;
			card_0 c				= card[10];
			c.Id					= 10;
			c.controlOnFlicked	 = onFlicked;
			c.controlOnMoved	 = onMoved;
			c.controlOnPressed	 = onPressed;
			c.controlOnReleased	 = onReleased;
			c.friend_init(friend.Unit, 10);
		}
		
		// The panel and the multiple button share the cards' touch handlers.
		panelBase.controlOnFlicked	 = onFlicked;
		panelBase.controlOnMoved	 = onMoved;
		panelBase.controlOnPressed	 = onPressed;
		panelBase.controlOnReleased	 = onReleased;
		
		multiplebutton.onTapedEvent += multiple_onTaped;
		multiplebutton.controlOnFlicked	 = onFlicked;
		multiplebutton.controlOnMoved	 = onMoved;
		multiplebutton.controlOnPressed	 = onPressed;
		multiplebutton.controlOnReleased	 = onReleased;
		update();
		
		// 奇妙なステージ
        MstStageManagementData MapData = MstData.LibraryStageManagementData.Get(UsrData.GameRequest.ReferenceMapID);
        // With a stage management entry for the requested map, the name sprites come from the
        // quest bundle; without one, both are cleared.
        if( MapData != null )
        {
            AssetBundle bundle = RuntimeData.GetBundle("quest");
            if( bundle != null )
            {
                if( map_name != null ){
                    map_name.sprite = bundle.Load(MapData.ResMapName, typeof(Sprite)) as Sprite;
				}
				
                if( stage_name != null ){
                    stage_name.sprite = bundle.Load(MapData.ResStageName, typeof(Sprite)) as Sprite;
				}
            }
        }
		else
		{
            if( map_name != null )
                map_name.sprite = null;
			
            if( stage_name != null )
                stage_name.sprite = null;
		}
	}
	
	/// <summary>
	/// Loads the map name sprite by asset name; nothing happens when the quest bundle is not loaded
	/// or no renderer is assigned.
	/// </summary>
	public void SetMapNameSprite(string bundleName)
	{
		AssetBundle bundle = RuntimeData.GetBundle("quest");
		if( bundle == null || map_name == null )
			return;
		
		Sprite s = bundle.Load(bundleName, typeof(Sprite)) as Sprite;
		map_name.sprite = s;
	}
	
	/// <summary>
	/// Same as SetMapNameSprite, for the stage name renderer.
	/// </summary>
	public void SetStageNameSprite(string bundleName)
	{
		AssetBundle bundle = RuntimeData.GetBundle("quest");
		if( bundle == null || stage_name == null )
			return;
		
		Sprite s = bundle.Load(bundleName, typeof(Sprite)) as Sprite;
		stage_name.sprite = s;
	}
	// ==========================================================================================
	/// <summary>
	/// 内部UIを更新する。
	/// </summary>
	private void update(){
		// Refreshes each slot card and sums cost, HP, attack, defence and magic defence over the
		// deck units plus the friend; attack and defence are also split by Zokusei at index
		// Zokusei - 1, leaving the friend out, e.g. two Zokusei 2 units with Attack 100 and 50 put
		// 150 into atk[1].
		int total_cost = 0;
		int total_hp   = 0;
		int[] total_atk   = new int[10];
		int[] total_dfn = new int[10];
		int  totalAtk = 0;
		int  totalDef = 0;
		int  totalMagicDef = 0;
		
		// Loops over deck.Units, so card needs at least as many elements as the deck has slots.
		for( int i = 0 ; i < deck.Units.Length ; ++i ){
			card[i].init( deck, i);
			if( deck.Units[i] != null ){
				UsrUnitData unit = deck.Units[i];
				total_cost += unit.Cost;
				total_hp   += unit.Ability.Hp;
				totalAtk += unit.Ability.Attack;
				totalDef += unit.Ability.Defence;
				totalMagicDef += unit.Ability.MagicDefence;
				
				total_atk[ (int)unit.MstUnitData.Zokusei - 1 ] += unit.Ability.Attack;
				total_dfn[ (int)unit.MstUnitData.Zokusei - 1 ] += unit.Ability.Defence;
			}
		}
		
		if( friend_unit != null ){
			total_cost += friend_unit.Cost;
			total_hp += friend_unit.Ability.Hp;
			totalAtk += friend_unit.Ability.Attack;
			totalDef += friend_unit.Ability.Defence;
			totalMagicDef += friend_unit.Ability.MagicDefence;
		}
		parameters.cost = total_cost;
		parameters.hp = total_hp;
		parameters.totalAtk = totalAtk;
		parameters.totalDef = totalDef;
		parameters.totalMagicDef = totalMagicDef;
		
		// The skill shown is the AutoSkill of the slot 0 unit; an empty leader slot passes null
		// for formatting.
		if( deck.Units[0] != null){
			parameters.skil    = CommonStringFormat.SkillNameTextMesh(deck.Units[0].AutoSkill);
			parameters.SkillName    = CommonStringFormat.SkillNameTextMesh(deck.Units[0].AutoSkill);
		}else{
			parameters.skil    = CommonStringFormat.SkillNameTextMesh(null);
			parameters.SkillName    = CommonStringFormat.SkillNameTextMesh(null);
		}
        if (friend_unit != null)
        {
            parameters.FriendSkillName = CommonStringFormat.SkillNameTextMesh(friend_unit.AutoSkill);
        }else{
            parameters.FriendSkillName = CommonStringFormat.SkillNameTextMesh(null);
        }
		// Only the first five per-Zokusei totals are copied to the display.
		for (int i = 0; i < 5 ; i++)
		{
		    parameters.atk[i] = total_atk[i];
		    parameters.dfn[i] = total_dfn[i];
		}
	}
	
	private void card_onTaped(Control sender, int id, int status){
		
	}
	
	private void multiple_onTaped(Control sender, int id, int status){
		
		// Hides the surrounding pages and switches the shared buttons to the box state before the
		// bulk dialog opens.
		onPagesShow.Invoke(false);
		ui_root.instance.commonButtons.show(commonButtons.eState.doll_box);
		
		// A second tap while the dialog exists does nothing; SelectDialogHide clears the
		// reference.
		if( card_select_dialog == null )
		{
			card_select_dialog = cardSelectDialog.DialogCreate(cardSelectDialogPrefab);
			card_select_dialog.transform.parent = transform.root;
			
			card_select_dialog.onSelectCardEvent	= cardSelectDialog_CardEvent;
			card_select_dialog.onCancelEvent		= cardSelectDialog_Cancel;
			card_select_dialog.onPartyDecision      = (units)=>cardSelectDialog_onDecision(units);
			
			// [現在選択しているデッキ番号].
			card_select_dialog.DeckId	= select_deck_id;
			
			List<UsrUnitData> GrayedUnit = new List<UsrUnitData>();
			List<UsrUnitData> SelectUnit = new List<UsrUnitData>();
			
			// デッキにすでにセットされている分を取得内容に入れる.
			if( UsrData.Deck.Data[select_deck_id] != null ) {
				foreach(UsrUnitData uu in UsrData.Deck.Data[select_deck_id].Units) {
					SelectUnit.Add(uu);
				}
			}
			
			// テーブルがまだ設定されていないデータは null をいれる.
			for(int i=SelectUnit.Count; i < 5; ++i)
				SelectUnit.Add(null);
			
			// The grayed list passed here is empty.
			card_select_dialog.showMultiple(0, GrayedUnit, SelectUnit, true);
			//------------------------------------------------------------------
			AnimeHide ();
		}
	}
	
	private void AnimeShow(){
		panelBase.gameObject.SetActive( true );
		// Animator state 0 shows the panel and 1 hides it; SelectDialogActive reads this value
		// back.
		base.gameObject.GetComponent<Animator>().SetInteger("state",0);
	}
	private void AnimeHide(){
		panelBase.gameObject.SetActive( false );
		base.gameObject.GetComponent<Animator>().SetInteger("state",1);
	}
	
    public void SelectDialogConversionChk()
    {
        // Forwards to whichever dialog is open; the party dialog also re-registers its root events
        // and redraws its cards.
        if (card_select_dialog != null)
        {
            card_select_dialog.ConversionChk();
        }
        if (party_card_select_dialog != null)
        {   //パーティ編成
            party_card_select_dialog.ConversionChk();
            party_card_select_dialog.InitUiRootEvent();
            party_card_select_dialog.CardShowUpdate();
        }
    }
	
	public void SelectDialogHide(){
		// Both references are dropped so the next open builds a fresh dialog, then the friend view
		// is restored.
		if( card_select_dialog != null )
		{
			card_select_dialog.hide();
			card_select_dialog = null;
		}
		if( party_card_select_dialog != null )
		{	//パーティ編成
			party_card_select_dialog.hide();
			party_card_select_dialog = null;
		}
		if( view_friend != null ){
			view_friend(true);
		}
	}
	
	//ゲッター
	public bool SelectDialogActive{
		get {
			return base.gameObject.GetComponent<Animator>().GetInteger("state") == 1;
		}
	}
	
	// パーティ一括編成ダイアログの渡すための関数
	private List<UsrUnitData> SingleSelect_GrayedUnitCheckEvent()
	{
		// Built anew from the saved deck on each call, with null slots included.
		List<UsrUnitData> GrayedUnit = new List<UsrUnitData>();
		
		foreach(UsrUnitData uu in UsrData.Deck.Data[select_deck_id].Units) {
			GrayedUnit.Add(uu);
		}
		
		return GrayedUnit;
	}
	
	private void card_onChange(Control sender, int deck_id, int index, long card_id){
		// Opens the single-slot dialog for index and remembers that index; the last show argument
		// marks the leader slot, and the dialog starts from the slot's saved unit.
		ui_root.instance.commonButtons.show(commonButtons.eState.doll_box);
		onPagesShow.Invoke(false);
		
		if( party_card_select_dialog == null )
		{	//パーティ編成
			this.edit_index = index;
			party_card_select_dialog = partyCardSelectDialog.DialogCreate(partyCardSelectDialogPrefab);
			party_card_select_dialog.transform.parent = transform.root;
			party_card_select_dialog.transform.localPosition = new Vector3( 0.0f, 0.0f, -10.0f );
			
			party_card_select_dialog.onSelectCardEvent	 = cardSelectDialog_CardEvent;
			party_card_select_dialog.onChangeCardEvent   = partyCardSelectDialog_ChangeCardEvent;
			party_card_select_dialog.onCancelEvent		= cardSelectDialog_Cancel;

			party_card_select_dialog.show( 0, new partyCardSelectDialog.GrayedUnitCheck(SingleSelect_GrayedUnitCheckEvent), this.edit_index == 0 );
			party_card_select_dialog.SetBaseUnit( UsrData.Deck.Data[select_deck_id].Units[index] );
			AnimeHide();
			
			if( view_friend != null ){
				view_friend(false);
			}
			// In the tutorial, opening the dialog advances to step5, and the dialog then reports
			// its own phases through the same event.
			if( tutorial_event != null ){
				tutorial_event.Invoke(ui_tutorial_party.TutorialPhase.step5);
				party_card_select_dialog.onTutorialEvent	= tutorial_event.Invoke;
			}
		}
	}
	
	private void partyCardSelectDialog_ChangeCardEvent(long idCard, unitBoxCard objCard){
		// Writes the choice into the deck at once without recomputing totals; a null card clears
		// the slot, and the dialog is told the new base unit.
		UsrUnitData data = null;
		if( objCard != null ){
			data = objCard.UnitData;
		}else{
			data = null;
		}
		
		deck.setUnit(this.edit_index, data);
		
		if( party_card_select_dialog != null )
		{
			// 相手のUIに変更を伝える
			party_card_select_dialog.SetBaseUnit( data );
		}
	}
	
	private void cardSelectDialog_CardEvent(long idCard, unitBoxCard objCard)
	{
		// パーティ編成画面に戻る.
		ui_root.instance.commonButtons.show(commonButtons.eState.doll_party);
        // Returns to the party view; the chosen unit is written at edit_index, then the dialogs
        // close and the totals are rebuilt.
        onPagesShow.Invoke(true);
		Debug.Log(idCard);
		deck.setUnit(this.edit_index, objCard.UnitData);
		
		SelectDialogHide();
		
		AnimeShow();
		
		if( tutorial_event != null ){
			tutorial_event.Invoke(ui_tutorial_party.TutorialPhase.step7);
		}
		
		update();
	}
	
	/// <summary>
	/// Leaves the deck unchanged and only restores and rebuilds the view.
	/// </summary>
	private void cardSelectDialog_Cancel(){
		
		// パーティ編成画面に戻る.
		ui_root.instance.commonButtons.show(commonButtons.eState.doll_party);
        onPagesShow.Invoke(true);
		
		SelectDialogHide();
		
		AnimeShow();
		update();
	}
	
	private void card_onRemove(Control sender, int deck_id, int index, long card_id){
		// Clears the slot and recomputes the totals right away.
		deck.setUnit(index, null);
		update();
	}
	
	/// <summary>
	/// カードセレクトから一括編成決定オブジェクト
	/// </summary>
	private void cardSelectDialog_onDecision(List<UsrUnitData> units)
	{
		// リーダーが入っていない時は処理を続行しない.
		if( units[0] == null ){
			Debug.Log("リーダーが選択されていません");
			return;
		}
		
		// パーティ編成画面に戻る.
		ui_root.instance.commonButtons.show(commonButtons.eState.doll_party);
        onPagesShow.Invoke(true);
		
		int index = 0;
		// Copies the chosen list slot by slot from index 0, writing deck.Units directly.
		foreach(UsrUnitData uu in units)
		{
			deck.Units[index] = uu;
			index++;
		}
		
		SelectDialogHide();
		
		AnimeShow();
		
		update();
	}
}
