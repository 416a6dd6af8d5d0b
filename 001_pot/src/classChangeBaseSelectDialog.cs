/*
 * Lets the player pick one unit from the unit box, with sorting, a drag preview and graying of
 * units that can't be picked. DialogCreate instantiates the prefab and runs Init, which hooks the
 * shared back button, the sort button and the box's select and drag events. show then fetches the
 * gray list from the caller's callback, opens the box and applies the saved sort order. Each frame
 * onUpdate polls any open sort dialog or unit select dialog and moves the drag copy. A tapped card
 * that onOkButtonTapedEvent accepts is added to the gray list, and hide restores the back handler
 * Init replaced.
 */
using UnityEngine;
using System.Collections.Generic;

public class classChangeBaseSelectDialog : Control
{
    public enum SelectMode
    {
        single, //基本は単数
    }
    [SerializeField]
    unitBox unitBox;

    [SerializeField]
    GameObject dialogBase;

    [SerializeField]
    Camera controlCamera;

    [SerializeField]
    GameObject unitselectDialogObject;

    [SerializeField]
    GameObject sortDialogPrefab;
    SortDialog sortDialog = null;

    [SerializeField]
    ui_dollstatus_coll dollStatusColl;

    [SerializeField]
    UnitDetail baseUnitDetail;

    [SerializeField]
    GameObject okButtonParent;

    [SerializeField]
    TextButton okButton;

    [SerializeField]
    SortButton sortButton;

    public TextMesh DollboxPlate;

    /// <summary>
    /// Returning false rejects the unit, and SingleModeCardTapedEvent then leaves the gray list as
    /// it is.
    /// </summary>
    public delegate bool OkButtonTapedEvent(pot.UsrUnitData unit_data);
    public OkButtonTapedEvent onOkButtonTapedEvent;

	public delegate List<pot.UsrUnitData> GrayedUnitCheck();

    public unitBox.CardEvent onSelectCardEvent;
    public cardSelectDialog.CANCEL_EVENT onCancelEvent;
	public unitBox.CardEvent onPressedCardEvent;

    public ui_tutorial_party.TutorialEvent onTutorialEvent;

    //選択状態
    SelectMode select_mode;

    /// <summary>
    /// Back handler that was active before Init replaced it; onBackTaped falls back to it and hide
    /// puts it back.
    /// </summary>
    Control.Event orgBackbutton = null;

	private List<pot.UsrUnitData> GrayedList = null;
	private GrayedUnitCheck onGrayedUnitCheck;

    private List<pot.UsrUnitData> multipleChara = new List<pot.UsrUnitData>();
    private List<unitBoxCard> multipleCard = new List<unitBoxCard>();
    private bool party_select = true;

    /// <summary>
    /// Card from the last tap; UnitSelectFunc passes these to onSelectCardEvent once the unit
    /// select dialog closes with select.
    /// </summary>
    private long temp_id_card = 0;
    private unitBoxCard temp_obj_card = null;

    /// <summary>
    /// Sort order reapplied by SelectCardDress; DeckUnitInit reloads it from local settings on each
    /// show.
    /// </summary>
    private SortDialog.eResult lastSortResult = SortDialog.eResult.acquisitionDate;


    UnitSelectDialog unitselect_dialog = null;
    public unitBox UnitBox
    {
        get
        {
            return this.unitBox;
        }
    }

    public void SetBaseUnit( pot.UsrUnitData unit )
    {
    }

    public SelectMode CardSelectMode
    {
        get
        {
            return select_mode;
        }
        set
        {
            select_mode = value;
        }
    }

    GameObject dragObject = null;

    public override void onAwake()
    {
        base.onAwake();
    }

    // Use this for initialization
    public override void onStart()
    {
        base.onStart();
    }

    //戻るボタンが押されたら
    void onBackTaped(Control sender, int id, int status)
    {
        // A cancel handler set by the owner takes priority, so the earlier handler runs only when
        // none is set.
        if (onCancelEvent != null)
        {
            onCancelEvent();
        }
        else if (orgBackbutton != null )
        {
            orgBackbutton(sender, id, status);
        }
    }

    // Update is called once per frame
    public override void onUpdate()
    {
		// The box's gray list is reassigned from this dialog's list on every frame.
		this.unitBox.GrayedCardList = this.GrayedList;
        // While a sort dialog exists the rest of the frame is skipped, so dragging and the unit
        // select dialog wait until it closes.
        if (onSortUpdate())
            return;

        if( dragObject != null )
        {
            // Releasing touch 0 ends the drag and destroys the copy; otherwise the copy follows
            // the finger in world space and keeps its own z.
            if( Calrivio.peripheral.Touch.Instance.isReleased( 0 ) == true )
            {
                GameObject.Destroy( dragObject );
                dragObject = null;
            }
            else
            {
                Vector2 touch = controlCamera.ScreenToWorldPoint( Calrivio.peripheral.Touch.Instance.getPosition( 0 ) );

                dragObject.transform.position = new Vector3( touch.x, touch.y, dragObject.transform.position.z );
            }
        }

        switch (select_mode)
        {
            case SelectMode.single:
                UnitSelectFunc();
                this.unitBox.ScrollBarRefresh();
                break;
            default:
                break;
        }

        onSortUpdate();

        base.onUpdate();
    }

    /// <summary>
    /// Sorts the box, saves the choice to local settings so later shows open with it, then runs
    /// SelectCardDress to lay the party ordering over it.
    /// </summary>
    public void SortFuntion( SortDialog.eResult result )
    {
        lastSortResult = result;
        this.unitBox.sort( result );

		pot.UsrData.LocalSettings.UsrCardSortMode = result;
		pot.UsrData.saveLocalSettings();

        SortEndEvent();
    }

    protected bool onSortUpdate()
    {
        if (this.sortDialog != null)
        {
            // Only a finished dialog is consumed: its result is applied, mirrored on the sort
            // button, and the dialog destroyed; true is still returned on that frame.
            if (this.sortDialog.isEnd)
            {
                SortFuntion( this.sortDialog.result );
                if (this.sortButton != null)
                {
                    this.sortButton.mode = (int)this.sortDialog.result;
                }
                this.sortDialog.destroy();
                this.sortDialog = null;
            }

            return true;
        }

        return false;
    }

    public void Init()
    {
        // The current back handler is saved before it is replaced so onBackTaped can chain to it
        // and hide can restore it.
        this.orgBackbutton = ui_root.instance.commonButtons.onBackEvent;
        ui_root.instance.commonButtons.onBackEvent = this.onBackTaped;

        if (this.sortButton != null)
        {
			this.sortButton.mode = (int)pot.UsrData.LocalSettings.UsrCardSortMode;
            this.sortButton.onTapedEvent = (Control sender, int a, int b) =>
            {
                if (this.sortDialog == null)
                {
                    // Only one sort dialog opens at a time; it starts from the mode shown on the
                    // button and is parented to this dialog.
                    this.sortDialog = SortDialog.show(this.sortDialogPrefab, ( SortDialog.eResult )sortButton.mode);
                    this.sortDialog.transform.parent = gameObject.transform;
                }
            };
        }

        unitBox.onSelectCardEvent += unitBox_onSelectCard;
        unitBox.startDragCard += unitBox_startDrag;

        this.okButton.onTapedEvent += (Control sender, int a, int b)=>
        {
            // Passes the unit held by baseUnitDetail, not the card from the last tap.
            this.onOkButtonTapedEvent( this.baseUnitDetail.UnitData );
        };

        baseUnitDetail.Init();
    }

    public static classChangeBaseSelectDialog DialogCreate(GameObject prefab)
    {
        GameObject obj = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;

        var dialog = obj.GetComponent<classChangeBaseSelectDialog>();
        dialog.Init();

        return dialog;
    }

    //--------------------------------------------
    /// <summary>
    /// シングルモード
    /// </summary>
    /// <param name="subboxNum"></param>
    public void show( int subboxNum, GrayedUnitCheck grayedUnits )
    {
		onGrayedUnitCheck = grayedUnits;
        // The callback is kept because SingleModeCardTapedEvent calls it again to rebuild the gray
        // list.
        this.GrayedList = onGrayedUnitCheck();
        this.show_init( subboxNum );
        // show_init opened the box with _none_; this sorts it by the saved mode and writes that
        // mode back to settings.
        SortFuntion( pot.UsrData.LocalSettings.UsrCardSortMode );
    }

    void show_init( int subboxNum )
    {
        dialogBase.SetActive( true );

        this.select_mode = SelectMode.single;

        this.unitBox.showBox( 7, subboxNum, SortDialog.eResult._none_ );

        DeckUnitInit( multipleChara );

        // The animator's state parameter is 1 while shown; hide sets it back to 0.
        this.gameObject.GetComponent<Animator>().SetInteger( "state", 1 );
    }

    //--------------------------------------------
    public void hide()
    {
        ui_root.instance.commonButtons.onBackEvent = orgBackbutton;
        gameObject.GetComponent<Animator>().SetInteger("state", 0);

        if (ui_root.instance != null)
            ui_root.instance.commonButtons.onSortEvent = null;
    }

    public void destroy()
    {
        Destroy(this.gameObject);
    }

    unitBoxCard tempObjCard
    {
        get { return temp_obj_card; }
        set { temp_obj_card = value; }
    }

    private void DeckUnitInit( List<pot.UsrUnitData> multipleUnits )
    {
        lastSortResult = pot.UsrData.LocalSettings.UsrCardSortMode;
        // Cards are ordered by SelectNumber so the numbers shown follow selection order.
        multipleCard.Sort(( unitBoxCard a, unitBoxCard b )=>{
            return a.SelectNumber - b.SelectNumber;
        });

        int num = 0;
        foreach( unitBoxCard item in multipleCard )
        {
            // Skips null entries so each card is numbered with the index of the next non-null
            // unit; with units null, A, B the first card gets 1 and the second 2.
            for( ; multipleChara[ num ] == null && num < multipleChara.Count; num++ )
            { 

            }
            if( party_select )
            {
                item.PartySelectNumberShow( num );
            }
            else
            {
                item.SelectNumberShow( num );
            }
            num++;
        }

        this.unitBox.DressFunc();

        SortEndEvent();
    }

    public void SortEndEvent()
    {
        SelectCardDress();
    }

    void SelectCardDress()
    {
        this.unitBox.sortFunc( lastSortResult );

        int lastIndex = 0;
        foreach( unitBoxCard card in this.unitBox.CardList )
        {
            if( card == null )
                continue;

            // A card is flagged as in use when its unit appears in any non-null deck.
            card.UseShow = false;
            foreach( var deck in pot.UsrData.Deck.Data )
            {
                if( deck != null )
                {
                    foreach( var unit in deck.Units )
                    {
                        if( unit == card.UnitData )
                        {
                            card.UseShow = true;
                        }
                    }
                }
            }
            // lastIndex records each card's position after sortFunc; List.Sort is not stable, so
            // the comparer falls back to it to keep that order among cards that tie.
            card.lastIndex = lastIndex++;
        }

        // Orders cards by cmp_party first, then by SortSelectNumber, then by their position after
        // sortFunc.
        this.unitBox.CardList.Sort(( unitBoxCard a, unitBoxCard b )=>{
            int compare = 0;
            compare = cmp_party( a, b );
            if( compare == 0 && a.SortSelectNumber != b.SortSelectNumber )
                return a.SortSelectNumber - b.SortSelectNumber;
            if( compare == 0 )
                compare = a.lastIndex - b.lastIndex;
            return compare;
        });
        this.unitBox.DressFunc();
    }

    /// <summary>
    /// Scores each unit as deckIndex * slotIndex + 1 for its deck and slot, or 0 when it is in no
    /// deck. With both in decks the lower score comes first: deck 2 slot 3 scores 7 and deck 1 slot
    /// 1 scores 2, so the second sorts ahead. Otherwise bx - ax puts a unit in a deck ahead of one
    /// in none: ax 3 and bx 0 returns -3.
    /// </summary>
    public static int cmp_party( unitBoxCard a, unitBoxCard b )
    {
        int ax = 0;
        int bx = 0;

        // deckIndex also counts null decks, so it matches the index in Deck.Data.
        int deckIndex = 0;
        foreach( var deck in pot.UsrData.Deck.Data )
        {
            if( deck != null )
            {
                int slotIndex = 0;
                foreach( var unit in deck.Units )
                {
                    if( unit == a.UnitData )
                        ax = deckIndex * slotIndex + 1;
                    if( unit == b.UnitData )
                        bx = deckIndex * slotIndex + 1;
                    slotIndex++;
                }
            }
            deckIndex++;
        }            
        if( ax > 0 && bx > 0 )
            return ax - bx;
        return bx - ax;
    }

    private void unitBox_onSelectCard( long idCard, unitBoxCard objCard )
    {
        
        switch( this.select_mode )
        {
            case SelectMode.single:
                // Stored before the tap is handled so UnitSelectFunc can report this card later.
                temp_id_card = idCard;
                tempObjCard = objCard;
                SingleModeCardTapedEvent(objCard);
                break;
        }
    }

    void SingleModeCardTapedEvent(unitBoxCard objCard)
    {
        if (this.onOkButtonTapedEvent != null)
            if (!this.onOkButtonTapedEvent(objCard.UnitData))
                return;

		// The list is cleared, a fresh one fetched from the show callback and the picked unit
		// added, so it is grayed along with the units the caller excludes.
		this.GrayedList.Clear();
		this.GrayedList = onGrayedUnitCheck();
		this.GrayedList.Add( objCard.UnitData );

        this.unitBox.setGrayedCardList(true, this.GrayedList);

        SetBaseUnit(objCard.UnitData);
    }

    void unitstatusDialog( pot.UsrUnitData unitData )
    {
        if( unitselect_dialog == null )
        {
            // Only one unit select dialog exists at a time; it is parented to this dialog at local
            // z -50.
            unitselect_dialog = UnitSelectDialog.show( unitselectDialogObject, unitData );
            unitselect_dialog.transform.parent = transform;
            Vector3 vec;
            vec = new Vector3();
            vec.x = 0;
            vec.y = 0;
            vec.z = -50;
            unitselect_dialog.transform.localPosition = vec;

            if (onTutorialEvent != null)
            {
                unitselect_dialog.TutorialMode();
                // With a tutorial handler set, the dialog runs in tutorial mode and the handler is
                // told to move to step6.
                onTutorialEvent(ui_tutorial_party.TutorialPhase.step6);
            }
        }
    }

    /// <summary>
    /// Polled from onUpdate; waits until the unit select dialog reports isEnd, acts on its result,
    /// then destroys it so another can open.
    /// </summary>
    void UnitSelectFunc()
    {
        if( unitselect_dialog == null )
            return;

        if( unitselect_dialog.isEnd == false )
            return;

        switch( unitselect_dialog.result )
        {
            case UnitSelectDialog.eResult.select:
                if( onSelectCardEvent != null )
                {
                    onSelectCardEvent( temp_id_card, tempObjCard );
                }
                break;

            case UnitSelectDialog.eResult.information:
                // Opens the status view for the card stored at the last tap.
                dollstatus.show( tempObjCard.UnitData, true );
                break;

            case UnitSelectDialog.eResult.back:
                break;
        }

        unitselect_dialog.destroy();
        unitselect_dialog = null;
    }

    //お気に入り項目が変更された時に呼び出される。
    public void ConversionChk()
    {
        this.unitBox.FavoriteChk();
    }

    private void unitBox_startDrag( long idCard, unitBoxCard objCard )
    {
        // A copy of the card's object stands in for the drag; onUpdate moves it and destroys it on
        // release.
        dragObject = Instantiate( objCard.gameObject, objCard.transform.position, Quaternion.identity ) as GameObject;
        Debug.Log( "start drag" );
    }
}
