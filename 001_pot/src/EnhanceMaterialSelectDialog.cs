/*
 * Lets the player pick up to selectMax material units (4 unless SelectMax is set) from a unit box,
 * to enhance baseUnit. DialogCreate instantiates the prefab and runs Init. Init takes over the
 * shared back button, wires the sort button and the box's tap and drag events, and creates an
 * EnhanceSelectDialog child that shows the chosen slots. show stores the grayed-unit callback,
 * opens the box, preselects the given units and sorts. Card taps add to or remove from
 * multipleCard, and MultipleShowUpdate rebuilds the slot list multipleChara from each card's
 * SelectNumber and hands it to the child, whose OK tap passes multipleChara to
 * onOkButtonTapedEvent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pot;
using Touch = Calrivio.peripheral.Touch;

public class enhanceMaterialSelectDialog : Control
{
    //フレームワーク
    //==========

    [SerializeField] private unitBox unitBox;
    [SerializeField] private GameObject dialogBase;
    [SerializeField] private UnityEngine.Camera controlCamera;
    [SerializeField] private GameObject unitselectDialogObject;
    [SerializeField] private GameObject sortDialogPrefab;
    /// <summary>
    /// Non-null only while a sort dialog is open; onSortUpdate polls it, applies its result and
    /// clears it.
    /// </summary>
    private SortDialog sortDialog = null;
    [SerializeField] private ui_dollstatus_coll dollStatusColl;
    [SerializeField] private GameObject removeButtonParent;
    [SerializeField] private TextButton removeButton;
    [SerializeField] private GameObject enhanceSelectDialogPrefab;
    [SerializeField]
    private Transform enhanceSelectDialogParent;
    [SerializeField]
    private SortButton sortButton;
    
    /// <summary>
    /// Created once in Init; shows the chosen material slots and raises the slot-tap and OK events
    /// handled there.
    /// </summary>
    private EnhanceSelectDialog enhance_select_dialog;

    public TextMesh DollboxPlate;

    public enum SelectMode
    {
        multiple,
    }
    public unitBox.CardEvent onSelectCardEvent = null;
    /// <summary>
    /// Called by the remove button with a null card and no null check, so it must be assigned
    /// before that button can be tapped.
    /// </summary>
    public unitBox.CardEvent onChangeCardEvent = null;
    public cardSelectDialog.CANCEL_EVENT onCancelEvent = null;
    public unitBox.CardEvent onPressedCardEvent = null;

    /// <summary>
    /// Passed with the slot list to the child dialog on every MultipleShowUpdate.
    /// </summary>
    public UsrUnitData baseUnit;

    /// <summary>
    /// Receives multipleChara itself: selectMax slots in SelectNumber order, with null for empty
    /// slots.
    /// </summary>
    public ui_dollmenu_enhance.MaterialOkButtonTapedEvent onOkButtonTapedEvent = null;


    /// <summary>
    /// Returns the units the box should draw grayed; it is called again whenever a removal changes
    /// that set.
    /// </summary>
    public delegate List<UsrUnitData> GrayedUnitCheck();


    public unitBox UnitBox
    {
        get
        {
            return unitBox;
        }
    }

    /// <summary>
    /// Caps how many cards multipleCard may hold and the minimum length MultipleShowUpdate pads
    /// multipleChara to.
    /// </summary>
    private int selectMax = 4;
    public int SelectMax
    {
        set
        {
            selectMax = value;
        }
    }
    /// <summary>
    /// Slot list: index n holds the unit of the selected card whose SelectNumber is n, or null.
    /// </summary>
    private List<UsrUnitData> multipleChara = new List<UsrUnitData>();
    /// <summary>
    /// The selected card objects in the box, in no fixed order until sorted by SelectNumber.
    /// </summary>
    private List<unitBoxCard> multipleCard = new List<unitBoxCard>();
    /// <summary>
    /// Never set in this class, so it stays false and selected cards use SelectNumberShow.
    /// </summary>
    private bool party_select;
    private SelectMode select_mode = SelectMode.multiple; //シングル：チーム分けなしタップ時決定、マルチプル：チーム分けあり、決定時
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
    //Controlにある継承すべきオブジェクト
    public override void onAwake()
    {
        base.onAwake();
        // The list is only created in tutorial mode, where show_init limits the box to it.
        if (UsrData.LocalSettings.isTutorial)
        {
            tutorial_list = new List<UsrUnitData>();
        }
    }
    //Controlにある継承すべきオブジェクト
    public override void onStart()
    {
        base.onStart();
    }
    //エスケープキー
    private Control.Event orgBackbutton;
    /// <summary>
    /// Prefers the dialog's own cancel handler and falls back to the back handler that Init
    /// displaced.
    /// </summary>
    private void onBackTaped(Control sender, int id, int status)
    {
        if (onCancelEvent != null)
        {
            onCancelEvent();
        }
        else if (orgBackbutton != null)
        {
            orgBackbutton(sender, id, status);
        }
    }

    private GrayedUnitCheck onGrayedUnitCheck;

    private List<UsrUnitData> GrayedList;

    /// <summary>
    /// Not assigned in this class, so the remove button and the select result always report id 0.
    /// </summary>
    private long temp_id_card = 0;
    private unitBoxCard temp_obj_card;
    private unitBoxCard tempObjCard
    {
        get
        {
            return temp_obj_card;
        }
        set
        {
            temp_obj_card = value;
        }
    }

    /// <summary>
    /// Opened by unitstatusDialog, then polled each frame and destroyed by UnitSelectFunc.
    /// </summary>
    private UnitSelectDialog unitselect_dialog = null;

    public ui_tutorial_party.TutorialEvent onTutorialEvent = null;

    //Controlにある継承すべきオブジェクト
    public override void onUpdate()
    {
        // Reassigned every frame so the box always draws from the list the latest GrayedListUpdate
        // or show installed.
        unitBox.GrayedCardList = GrayedList;

        // While a sort dialog is open the rest of the frame is skipped, including drag handling,
        // unit-select polling and base.onUpdate.
        if (onSortUpdate())
        {
            return;
        }

        // A drag copy follows touch 0 until the touch is released, then it is destroyed.
        if (dragObject != null)
        {
            if (Touch.Instance.isReleased(0) == true)
            {
                Destroy(dragObject);
                dragObject = null;
            }
            else
            {

                // The cast drops the world z, so the copy keeps its own depth and only x and y
                // follow the finger.
                Vector2 drag_vec = (Vector2)controlCamera.ScreenToWorldPoint(Touch.Instance.getPosition(0));
                dragObject.transform.position = new Vector3(drag_vec.x, drag_vec.y, dragObject.transform.position.z);
            }
        }

        switch (select_mode)
        {

            case SelectMode.multiple:
                UnitSelectFunc();
                unitBox.ScrollBarRefresh();

                break;
        }

        onSortUpdate();
        base.onUpdate();

    }

    /// <summary>
    /// Remembered so SelectCardDress can reapply the same order after the selection changes.
    /// </summary>
    private SortDialog.eResult lastSortResult = SortDialog.eResult.acquisitionDate;

    /// <summary>
    /// Sorts the box, saves the choice in local settings for later sessions, then SelectCardDress
    /// moves selected cards to the front.
    /// </summary>
    public void SortFuntion(SortDialog.eResult result)
    {
        lastSortResult = result;
        unitBox.sort(result);
        UsrData.LocalSettings.UsrCardSortMode = result;
        SelectCardDress();
    }
    /// <summary>
    /// ソートを更新（した場合はtrueが返ります）
    /// </summary>
    protected bool onSortUpdate()
    {
        // Returns true for the whole time the sort dialog exists, not only on the frame it closes.
        if (sortDialog != null)
        {
            if (sortDialog.isEnd)
            {
                SortFuntion(sortDialog.result);
                if (sortButton != null)
                {
                    sortButton.mode = (int)sortDialog.result;
                }
                sortDialog.destroy();
                sortDialog = null;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Must run once before show; DialogCreate calls it. It subscribes handlers, so calling it
    /// again would make them fire twice.
    /// </summary>
    public void Init()
    {
        //ソートボタン
        orgBackbutton = ui_root.instance.commonButtons.onBackEvent;
        ui_root.instance.commonButtons.onBackEvent = onBackTaped;

        if (sortButton != null)
        {
            // The button mirrors the saved sort mode, and a new sort dialog opens preselected with
            // the button's mode.
            sortButton.mode = (int)UsrData.LocalSettings.UsrCardSortMode;

            sortButton.onTapedEvent = (sender, a, b) =>
            {
                // Guards against stacking a second sort dialog while one is open.
                if (sortDialog == null)
                {
                    sortDialog = SortDialog.show(sortDialogPrefab, (SortDialog.eResult)sortButton.mode);
                    sortDialog.transform.parent = this.transform;
                }
            };
        }
        this.unitBox.onSelectCardEvent += unitBox_onSelectCard;
        this.unitBox.startDragCard += unitBox_startDrag;

        // Reports a removal through onChangeCardEvent with a null card, then asks the callback for
        // a fresh grayed list.
        removeButton.onTapedEvent += (sender, a, b) =>
        {
            onChangeCardEvent(temp_id_card, null);
            GrayedListUpdate(onGrayedUnitCheck());
        };

        enhance_select_dialog = EnhanceSelectDialog.CreateDialog(enhanceSelectDialogPrefab, EnhanceSelectDialog.eCond.ok);
        enhance_select_dialog.transform.parent = enhanceSelectDialogParent;

        enhance_select_dialog.CardButtonUp();

        enhance_select_dialog.onCardTaped += (sender, id, b) =>
        {

            
            // In the tutorial, slot taps are ignored, so the preset materials cannot be taken out.
            if (UsrData.LocalSettings.isTutorial)
            {
                return;
            }

            // Slot ids are 1-based: tapping slot id 1 addresses UnitList[0].
            int select_prefab = id - 1;

            if (enhance_select_dialog.UnitList == null || enhance_select_dialog.UnitList.Count < select_prefab) return;

            // A null entry is an empty slot, so there is nothing to deselect.
            if (enhance_select_dialog.UnitList[select_prefab] == null) return;

            // The match is by UnitID. Deselecting the matching box card frees its slot, and
            // MultipleShowUpdate then rebuilds the slot list without it.
            foreach (unitBoxCard card in this.unitBox.CardList)
            {
                if (card == null || card.UnitData == null) continue;

                if (card.UnitData.UnitID == enhance_select_dialog.UnitList[select_prefab].UnitID)
                {
                    MultipleSelectRemove(card);
                    break;
                }
            }

            MultipleShowUpdate();

        };

        // The handler gets the live list, so later selection changes also change what it holds.
        enhance_select_dialog.onOkTaped += (sender, a, b) =>
        {
            if (onOkButtonTapedEvent != null)
            {
                onOkButtonTapedEvent(multipleChara);
            }
        };
    }

    /// <summary>
    /// Swaps in the new list and pushes it to the box immediately rather than waiting for the next
    /// onUpdate.
    /// </summary>
    public void GrayedListUpdate(List<UsrUnitData> grayed_unit_list)
    {
        GrayedList.Clear();
        GrayedList = grayed_unit_list;
        unitBox.setGrayedCardList(true, GrayedList);
    }

    /// <summary>
    /// Instantiates the prefab at the origin, takes the dialog component from its root and
    /// initialises it.
    /// </summary>
    public static enhanceMaterialSelectDialog DialogCreate(GameObject prefab)
    {
        GameObject dialog = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        enhanceMaterialSelectDialog comp = dialog.GetComponent<enhanceMaterialSelectDialog>();
        comp.Init();
        return comp;
    }

    /// <summary>
    /// The grayed list is fetched before the box opens. SetUnitList runs after showBox so CardList
    /// already holds the cards to match, and sorting comes last.
    /// </summary>
    public void show(int subboxNum, GrayedUnitCheck grayedUnits, List<UsrUnitData> setUnit)
    {
        onGrayedUnitCheck = grayedUnits;
        GrayedList = onGrayedUnitCheck();
        show_init(subboxNum);
        SetUnitList(setUnit);
        SortFuntion(UsrData.LocalSettings.UsrCardSortMode);
    }
    private void show_init(int subboxNum)
    {
        dialogBase.SetActive(true);



        select_mode = SelectMode.multiple;

        // In the tutorial the box is filled from tutorial_list.
        if (UsrData.LocalSettings.isTutorial)
        {
            this.unitBox.showBox(5, subboxNum, SortDialog.eResult._none_, tutorial_list);
        }
        else
        {
            this.unitBox.showBox(5, subboxNum, SortDialog.eResult._none_);
        }
        SelectCardDress();

        // Animator state 1 plays the opening; hide sets it back to 0.
        gameObject.GetComponent<Animator>().SetInteger("state", 1);
    }


    /// <summary>
    /// Selects the box card whose UnitData is the same object as each non-null unit. Each selection
    /// goes through unitBox_onSelectCard, so the selectMax cap applies. A null list keeps the
    /// current slots. MultipleShowUpdate then rebuilds multipleChara from the card numbers, so the
    /// copied order does not survive.
    /// </summary>
    public void SetUnitList(List<UsrUnitData> units)
    {
        if (units != null)
        {
            multipleChara = new List<UsrUnitData>(units);
            foreach (UsrUnitData unit in units)
            {
                Debug.Log(unit);
                if (unit == null)
                {
                    continue;
                }
                foreach (unitBoxCard card in this.unitBox.CardList)
                {
                    if (card == null)
                    {
                        continue;
                    }
                    if (unit == card.UnitData)
                    {
                        unitBox_onSelectCard(0L, card);
                    }
                }
            }
        }
        MultipleShowUpdate();
    }

    /// <summary>
    /// Restores the back handler saved in Init and clears the shared sort handler; the Animator
    /// state 0 plays the closing.
    /// </summary>
    public void hide()
    {
        ui_root.instance.commonButtons.onBackEvent = orgBackbutton;
        gameObject.GetComponent<Animator>().SetInteger("state", 0);
        if (ui_root.instance != null)
        {
            ui_root.instance.commonButtons.onSortEvent = null;
        }
    }

    public void destroy()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Gives each selected card, in SelectNumber order, the next index whose multipleChara entry is
    /// non-null; with multipleChara [null, A, B] two cards get 1 and 2.
    /// </summary>
    private void DeckUnitInit(List<UsrUnitData> multipleUnits)
    {
        lastSortResult = UsrData.LocalSettings.UsrCardSortMode;
        //カードの番号順に並び替え
        multipleCard.Sort(delegate (unitBoxCard a, unitBoxCard b)
        {
            return a.SelectNumber - b.SelectNumber;
        });
        int i = 0;
        foreach (unitBoxCard nowCard in multipleCard)
        {
            while (i < multipleChara.Count && multipleChara[i] == null)
            {
                i++;
            }
            if (party_select)
            {
                nowCard.PartySelectNumberShow(i);
            }
            else
            {
                nowCard.SelectNumberShow(i);
            }
            i++;
        }
        unitBox.DressFunc();
        SelectCardDress();
    }
    /// <summary>
    /// Applies the last sort and records each card's position in lastIndex. It flags UseShow when
    /// the card's unit is, by reference, in any deck, then re-sorts by SortSelectNumber. List.Sort
    /// is not stable, so lastIndex breaks ties and keeps the sorted order among equal keys.
    /// </summary>
    private void SelectCardDress()
    {
        unitBox.sortFunc(lastSortResult);
        //ソートしてもカードの並び順が変わらないように
        int i = 0;
        foreach (unitBoxCard card in unitBox.CardList)
        {
            card.lastIndex = i;
            i++;

            card.UseShow = false;
            foreach (UsrDeckData deck in UsrData.Deck.Data)
            {
                if (deck != null)
                {
                    foreach (UsrUnitData unit in deck.Units)
                    {
                        if (unit == card.UnitData)
                        {
                            card.UseShow = true;
                        }
                    }
                }
            }
        }
        unitBox.CardList.Sort(delegate (unitBoxCard a, unitBoxCard b)
        {
            if (a.SortSelectNumber != b.SortSelectNumber)
            {
                return a.SortSelectNumber - b.SortSelectNumber;
            }
            else
            {
                return a.lastIndex - b.lastIndex;
            }
        });
        unitBox.DressFunc();
    }
    /// <summary>
    /// A tap toggles the card: selected cards are removed, and others are added only while fewer
    /// than selectMax are chosen, so taps at the cap do nothing. The slot list is refreshed either
    /// way.
    /// </summary>
    private void unitBox_onSelectCard(Int64 idCard, unitBoxCard objCard)
    {
        switch (select_mode)
        {
            case SelectMode.multiple:
                if (objCard.isSelect == true)
                {
                    MultipleSelectRemove(objCard);
                }
                else
                {
                    if (multipleCard.Count < selectMax)
                    {
                        MultipleSelectAdd(objCard);
                    }
                }
                MultipleShowUpdate();
                break;
        }
    }
    /// <summary>
    /// Trims trailing slots down to selectMax; Debug.Break pauses the editor if the count is still
    /// out of range.
    /// </summary>
    private void multipleBar_onPartyDecision()
    {
        while (multipleChara.Count > selectMax)
        {
            multipleChara.RemoveAt(multipleChara.Count - 1);
        }
        if (multipleChara.Count > selectMax || multipleChara.Count < 0)
        {
            Debug.Log(multipleChara.Count);
            Debug.Break();
        }
    }
    /// <summary>
    /// Clears every selection, hides the card numbers and empties the child dialog's slots.
    /// </summary>
    private void multipleBar_onReset()
    {
        multipleChara.Clear();
        foreach (unitBoxCard card in multipleCard)
        {
            if (card == null) continue;
            card.SelectNumberHidden();
        }
        unitBox.PartyComplete(false);
        multipleCard.Clear();
        MultipleShowUpdate();
        enhance_select_dialog.Reset();
    }
    /// <summary>
    /// Dropping a card puts the selection below the cap, so the box leaves its complete state.
    /// </summary>
    private void MultipleSelectRemove(unitBoxCard objCard)
    {
        if (select_mode != SelectMode.multiple) return;
        if (objCard == null) {
            return;
        }
        multipleCard.Remove(objCard);
        objCard.SelectNumberHidden();
        unitBox.PartyComplete(false);
    }
    /// <summary>
    /// Appends the card, sorts by SelectNumber and walks the list to find the lowest number l not
    /// yet taken in sequence. The unselected card met on the way is the new one. With selected
    /// cards numbered 0 and 1, l ends at 2 and the new card shows 2.
    /// </summary>
    private void MultipleSelectAdd(unitBoxCard objCard)
    {
        if (select_mode != SelectMode.multiple) return;
        if (objCard == null) {
            return;
        }
        int l = 0;
        multipleCard.Add(objCard);

        unitBoxCard itemTemp = null;
        multipleCard.Sort(delegate (unitBoxCard a, unitBoxCard b)
        {
            return a.SelectNumber - b.SelectNumber;
        });
        foreach (unitBoxCard obj in multipleCard)
        {
            Debug.Log(obj.SelectNumber + ":" + obj.UnitData.MstUnitData.Name);
            if (obj.isSelect == false)
            {
                itemTemp = obj;
            }
            else if (obj.SelectNumber == l)
            {
                l++;
                continue;
            }
            else
            {
                break;
            }
        }
        if (itemTemp != null)
        {
            switch (select_mode)
            {
                case SelectMode.multiple:
                    if (party_select)
                    {
                        itemTemp.PartySelectNumberShow(l);
                    }
                    else
                    {
                        itemTemp.SelectNumberShow(l);
                    }
                    break;
            }
            // Reaching selectMax tells the box the selection is complete.
            if (multipleCard.Count >= selectMax)
            {
                unitBox.PartyComplete(true);
            }
        }
        else
        {
            // If no unselected card was found, Debug.Break pauses the editor.
            Debug.Log("エラー");
            Debug.Break();
        }
    }
    /// <summary>
    /// Pads the list to at least selectMax entries, blanks every entry, then puts each card's unit
    /// at its SelectNumber. With selectMax 4 and cards numbered 0 and 2 the result is [A, null, B,
    /// null]. Every SelectNumber must be below the list length.
    /// </summary>
    private void MultipleShowUpdate()
    {
        int m = 0;
        for (int l = multipleChara.Count; l < selectMax; l++)
        {
            multipleChara.Add(null);
        }
        for (int l = 0; l < multipleChara.Count; l++)
        {
            multipleChara[l] = null;
        }
        foreach (unitBoxCard card in multipleCard)
        {
            if (card == null) continue;
            m = card.SelectNumber;
            multipleChara[m] = card.UnitData;
        }
        if (enhance_select_dialog != null)
        {
            enhance_select_dialog.SetUnitList(multipleChara, baseUnit);
        }
    }
    /// <summary>
    /// Opens at most one unit-select dialog as a child, at local z -50; in tutorial mode it also
    /// advances the tutorial to step6.
    /// </summary>
    private void unitstatusDialog(UsrUnitData unitData)
    {
        if (unitselect_dialog == null)
        {
            unitselect_dialog = UnitSelectDialog.show(unitselectDialogObject, unitData);
            unitselect_dialog.transform.parent = this.transform;
            Vector3 temp;
            temp = new Vector3();
            temp.x = 0;
            temp.y = 0;
            temp.z = -50;

            unitselect_dialog.transform.localPosition = temp;

            if (onTutorialEvent != null)
            {
                unitselect_dialog.TutorialMode();
                onTutorialEvent(ui_tutorial_party.TutorialPhase.step6);
            }
        }
    }

    public List<UsrUnitData> tutorial_list = null;
    
    /// <summary>
    /// Polled every frame. Once the dialog ends, its result is acted on and the dialog is destroyed
    /// so another can open.
    /// </summary>
    private void UnitSelectFunc()
    {
        if (unitselect_dialog == null)
        {
            return;
        }

        if (unitselect_dialog.isEnd)
        {
            switch (unitselect_dialog.result)
            {
                case UnitSelectDialog.eResult.select:
                    if (onSelectCardEvent != null)
                    {
                        onSelectCardEvent(temp_id_card, tempObjCard);
                    }
                    break;
                case UnitSelectDialog.eResult.information:
                    // The information result reads tempObjCard, so it needs a card stored there.
                    dollstatus.show(tempObjCard.UnitData, true);
                    break;
                case UnitSelectDialog.eResult.back:
                    break;
            }
            unitselect_dialog.destroy();
            unitselect_dialog = null;

        }
    }
    public void ConversionChk()
    {
        unitBox.FavoriteChk();
    }

    private GameObject dragObject = null;
    /// <summary>
    /// Clones the dragged card at its current position; onUpdate moves the clone and destroys it on
    /// release.
    /// </summary>
    private void unitBox_startDrag(Int64 idCard, unitBoxCard objCard)
    {
        dragObject = GameObject.Instantiate(objCard.gameObject, objCard.transform.position, Quaternion.identity) as GameObject;
        Debug.Log("start drag");
    }
}
