/*
 * Lets the player choose one unit from a box to swap into a party slot. Detail panels show the
 * slot's current unit and the tapped candidate, and change and remove buttons act on the choice.
 * DialogCreate runs Init, which points the shared back and sort buttons of
 * ui_root.instance.commonButtons at this dialog and wires the box and button events. A card tap
 * stores the candidate through the tempObjCard setter, which fills changeUnitDetail and shows the
 * change button. The change button reports the candidate through onChangeCardEvent, refreshes the
 * grayed units and closes through onCancelEvent. onUpdate polls the sort dialog, the drag copy and
 * the unit-select dialog.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pot;
using Touch = Calrivio.peripheral.Touch;

public class partyCardSelectDialog : Control
{
    //フレームワーク
    //==========

    [SerializeField] private unitBox unitBox;
    [SerializeField] private GameObject dialogBase;
    [SerializeField] private UnityEngine.Camera controlCamera;
    [SerializeField] private GameObject unitselectDialogObject;
    [SerializeField] private GameObject sortDialogPrefab;
    private SortDialog sortDialog = null;
    [SerializeField] private ui_dollstatus_coll dollStatusColl;
    /// <summary>
    /// Shows the unit currently in the slot being edited.
    /// </summary>
    [SerializeField]
    private UnitDetail baseUnitDetail;
    /// <summary>
    /// Shows the candidate card; cleared whenever tempObjCard is set to null.
    /// </summary>
    [SerializeField]
    private UnitDetail changeUnitDetail;
    [SerializeField]
    private GameObject changeButtonParent;
    [SerializeField]
    private TextButton changeButton;
    [SerializeField] private GameObject removeButtonParent;
    [SerializeField] private TextButton removeButton;

    //Dialog変数
    //==========


    public unitBox.CardEvent onSelectCardEvent = null;
    public unitBox.CardEvent onChangeCardEvent = null;
    public cardSelectDialog.CANCEL_EVENT onCancelEvent = null;
    public unitBox.CardEvent onPressedCardEvent = null;

    public delegate List<UsrUnitData> GrayedUnitCheck();

    public unitBox UnitBox
    {
        get
        {
            return unitBox;
        }
    }
    public UnitDetail ChageUnitDetail
    {
        get{
        return changeUnitDetail;
        }
    }
    /// <summary>
    /// The remove button is shown only when the slot has a unit and it is not the leader slot. A
    /// leader slot keeps the button in whatever state SetLeader left it.
    /// </summary>
    public void SetBaseUnit(UsrUnitData unit)
    {
        baseUnitDetail.SetUnitData(unit);
        if (unit == null)
        {
            removeButtonParent.SetActive(false);
        }
        else
        {
            if (set_leader == false)
            {
                removeButtonParent.SetActive(true);
            }
        }
    }
    public enum SelectMode
    {
        single,
    }

    private bool set_leader;
    /// <summary>
    /// Setting true hides the remove button; setting false does not show it again.
    /// </summary>
    private bool SetLeader
    {
        set
        {
            set_leader = value;
            if (set_leader == true)
            {
                removeButtonParent.SetActive(false);
            }
        }
    }

    private List<UsrUnitData> multipleChara = new List<UsrUnitData>();
    private List<unitBoxCard> multipleCard = new List<unitBoxCard>();
    /// <summary>
    /// True here, so DeckUnitInit numbers cards with PartySelectNumberShow.
    /// </summary>
    private bool party_select = true;

    private SortDialog.eResult lastSortResult = SortDialog.eResult.acquisitionDate;

    private SelectMode select_mode = SelectMode.single; //シングル：チーム分けなしタップ時決定、マルチプル：チーム分けあり、決定時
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
    }
    //Controlにある継承すべきオブジェクト
    public override void onStart()
    {
        base.onStart();
    }
    //エスケープキー
    private Control.Event orgBackbutton;
    /// <summary>
    /// Prefers the dialog's cancel handler, otherwise forwards to the back handler saved by
    /// InitUiRootEvent.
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
    /// Set on each card tap together with tempObjCard and passed on by the change button.
    /// </summary>
    private long temp_id_card = 0;
    private unitBoxCard temp_obj_card;
    private unitBoxCard tempObjCard
    {
        get
        {
            return temp_obj_card;
        }
        // Keeps the candidate panel and the change button's visibility in step with the stored
        // card; null hides both.
        set
        {
            temp_obj_card = value;
            if (temp_obj_card != null)
            {
                changeUnitDetail.SetUnitData(temp_obj_card.UnitData);
                changeButtonParent.SetActive(true);
            }
            else
            {
                changeUnitDetail.SetUnitData(null);
                changeButtonParent.SetActive(false);
            }
        }
    }

    private UnitSelectDialog unitselect_dialog = null;

    public ui_tutorial_party.TutorialEvent onTutorialEvent = null;

    //Controlにある継承すべきオブジェクト
    public override void onUpdate()
    {
        // Reassigned each frame so the box uses the list last fetched from onGrayedUnitCheck.
        unitBox.GrayedCardList = GrayedList;

        // While a sort dialog is open the rest of the frame is skipped.
        if (onSortUpdate())
        {
            return;
        }

        if (dragObject != null)
        {
            if (Touch.Instance.isReleased(0) == true)
            {
                Destroy(dragObject);
                dragObject = null;
            }
            else
            {

                Vector2 drag_vec = (Vector2)controlCamera.ScreenToWorldPoint(Touch.Instance.getPosition(0));
                dragObject.transform.position = new Vector3(drag_vec.x, drag_vec.y, dragObject.transform.position.z);
            }
        }

        switch (select_mode)
        {

            case SelectMode.single:
                UnitSelectFunc();
                unitBox.ScrollBarRefresh();

                break;
        }

        onSortUpdate();
        base.onUpdate();

    }
    /// <summary>
    /// ソートを更新（した場合はtrueが返ります）
    /// </summary>
    protected bool onSortUpdate()
    {
        // The result is saved to local settings and to commonButtons.SortMode, so the next sort
        // dialog opens with it. SelectCardDress then re-sorts with selected cards first.
        if (sortDialog != null)
        {
            if (sortDialog.isEnd)
            {
                lastSortResult = sortDialog.result;
                unitBox.sort(sortDialog.result);
                UsrData.LocalSettings.UsrCardSortMode = sortDialog.result;
                if (ui_root.instance != null)
                {
                    ui_root.instance.commonButtons.SortMode = sortDialog.result;
                }
                sortDialog.destroy();
                sortDialog = null;
                SelectCardDress();
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Saves the current back handler so hide can restore it.
    /// </summary>
    public void InitUiRootEvent()
    {
        //エスケープの受け取り先を変更
        orgBackbutton = ui_root.instance.commonButtons.onBackEvent;
        ui_root.instance.commonButtons.onBackEvent = onBackTaped;
    }

    public void Init()
    {
        InitUiRootEvent();

        //ソートボタンにイベントを設定
        if (ui_root.instance != null)
        {
            // Sorting goes through the shared common sort button, which hide clears again.
            ui_root.instance.commonButtons.onSortEvent = (sender, a, b) =>
            {
                if (sortDialog == null)
                {
                    sortDialog = SortDialog.show(sortDialogPrefab, ui_root.instance.commonButtons.SortMode);
                    sortDialog.transform.parent = this.transform;
                }
            };
        }
        this.unitBox.onSelectCardEvent += unitBox_onSelectCard;
        this.unitBox.startDragCard += unitBox_startDrag;


        changeButton.onTapedEvent += ChangeButtonTapedEvent;

        // Hidden until a card has been tapped.
        changeButtonParent.SetActive(false);
        // Reports that the slot was emptied (null card), fetches a fresh grayed list and redraws
        // the box.
        removeButton.onTapedEvent += (sender, a, b) =>
        {
            onChangeCardEvent(temp_id_card, null);
            GrayedList.Clear();
            GrayedList = onGrayedUnitCheck();
            this.unitBox.setGrayedCardList(true, GrayedList);
            CardShowUpdate();
        };


        baseUnitDetail.Init();
        changeUnitDetail.Init();

        SelectCardDress();
    }




    /// <summary>
    /// Instantiates the prefab at the origin, takes the dialog component from its root and runs
    /// Init.
    /// </summary>
    public static partyCardSelectDialog DialogCreate(GameObject prefab)
    {
        GameObject dialog = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        partyCardSelectDialog comp = dialog.GetComponent<partyCardSelectDialog>();
        comp.Init();
        return comp;
    }

    /// <summary>
    /// SetLeader runs after show_init, so a leader slot hides the remove button after the box has
    /// opened.
    /// </summary>
    public void show(int subboxNum, GrayedUnitCheck grayedUnits,bool leader)
    {
        onGrayedUnitCheck = grayedUnits;
        GrayedList = onGrayedUnitCheck();
        show_init(subboxNum);
        SetLeader  = leader;
    }
    private void show_init(int subboxNum)
    {
        dialogBase.SetActive(true);

        select_mode = SelectMode.single;

        // The box opens already sorted with the saved mode.
        lastSortResult = UsrData.LocalSettings.UsrCardSortMode;

        this.unitBox.showBox(4, subboxNum, lastSortResult);

        SelectCardDress();

        // Animator state 1 plays the opening; hide sets 0.
        gameObject.GetComponent<Animator>().SetInteger("state", 1);
    }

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
    /// Numbers each selected card, in SelectNumber order, with the next index whose multipleChara
    /// entry is non-null; [null, A, B] gives 1 and 2.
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
    /// Redraws the box, then reapplies the sort and the deck markers.
    /// </summary>
    public void CardShowUpdate()
    {
        unitBox.DressFunc();
        SelectCardDress();
    }
    /// <summary>
    /// Applies the last sort and records each card's position in lastIndex. It marks UseShow for
    /// units that are, by reference, in any deck, then sorts by SortSelectNumber. lastIndex keeps
    /// equal keys in their sorted order, since List.Sort is not stable.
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
    /// A tap only records the candidate; the tempObjCard setter updates the panel and the change
    /// button.
    /// </summary>
    private void unitBox_onSelectCard(Int64 idCard, unitBoxCard objCard)
    {
        switch (select_mode)
        {
            case SelectMode.single:
                temp_id_card = idCard;
                tempObjCard = objCard;
                SingleModeCardTapedEvent(objCard);
                break;
        }
    }
    /// <summary>
    /// Does nothing unless onChangeCardEvent is set. Otherwise it reports the swap, clears the
    /// candidate, refreshes the grayed units and closes through onCancelEvent when one is set.
    /// </summary>
    private void ChangeButtonTapedEvent(Control sender, int id, int status)
    {
        if (onChangeCardEvent != null)
        {
            onChangeCardEvent(temp_id_card, tempObjCard);
            tempObjCard = null;
            GrayedList.Clear();
            GrayedList = onGrayedUnitCheck();
            this.unitBox.setGrayedCardList(true, GrayedList);
            if (onCancelEvent != null)
            {
                onCancelEvent();
            }
        }
    }

    

    private void SingleModeCardTapedEvent(unitBoxCard objCard)
    {

    }
    /// <summary>
    /// Opens at most one unit-select dialog at local z -50; in tutorial mode it advances the
    /// tutorial to step6.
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

    /// <summary>
    /// Polled each frame; when the dialog ends its result is handled and the dialog is destroyed.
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
                    // Reads tempObjCard, so it relies on a card having been tapped first.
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
    /// Clones the card for dragging; onUpdate moves the clone with touch 0 and destroys it on
    /// release.
    /// </summary>
    private void unitBox_startDrag(Int64 idCard, unitBoxCard objCard)
    {
        dragObject = GameObject.Instantiate(objCard.gameObject, objCard.transform.position, Quaternion.identity) as GameObject;
        Debug.Log("start drag");
    }
}
