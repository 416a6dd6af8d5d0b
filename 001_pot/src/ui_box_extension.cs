/*
 * Runs the unit-box extension flow as a chain of dialogs. onRequest starts a player-status load,
 * and onRequesting holds until ApiService is idle; onInit then opens the confirmation dialog. Each
 * frame, MainTaped waits for the open dialog to end and maps its ok or cancel answer through
 * button01Taped or button02Taped to the next phase. It then destroys the dialog and assigns
 * MainPhase, whose setter opens the dialog for that phase. The extension itself is an asynchronous
 * server call whose callback later moves the phase to success or shortage.
 */
using UnityEngine;


public class ui_box_extension : ui_template
{
	public enum Phase
    {
		_none_,

		box_extension,           // 確認
		box_extension_wait,
		box_extension_ok,        // 完了【タップで閉じる】
		no_soul,                 // 数珠不足【タップでとじる】
		limit,
	}


    [SerializeField]
    GameObject box_extension_dialog;

    [SerializeField]
    GameObject box_extension_ok_dialog;
    
    //ユニットボックス拡張数珠切れ
    [SerializeField]
    GameObject no_soul_dialog;

    [SerializeField]
    private GameObject mode_dialog_prefab;



	CommonDialog dialog;

    Phase main_pahse;
	Phase MainPhase
    {
		get 
        {
			return main_pahse;
		}
		set 
        {
			main_pahse = value;
			switch (main_pahse) 
            {


            // Each case opens a dialog only when none is open, so a phase set while another dialog
            // is up shows nothing new.
            case Phase.box_extension_ok:
				if(dialog == null) 
	        	{
	        		dialog = CommonDialog.show(box_extension_ok_dialog);
	        		dialog.transform.parent = this.gameObject.transform;
                    dialog.title_label.text = pot.MstData.LibraryTextData["dt2701t"];
	        		dialog.text_label.text = string.Format(pot.MstData.LibraryTextData["dt2703"], pot.UsrData.Status.MainboxSize);
                }
	        	break;
            case Phase.no_soul:
				if(dialog == null) 
	        	{
	        		dialog = CommonDialog.show(no_soul_dialog);
	        		dialog.transform.parent = this.gameObject.transform;
                    dialog.text_label.text = pot.MstData.LibraryTextData["dt2801"];
                }
	        	break;
            case Phase.limit:
				if(dialog == null) 
	        	{
					dialog = ModeDialog.show(mode_dialog_prefab,ModeDialog.eMode.box_limit);

	        		dialog.transform.parent = this.transform;

					// The title is filled with the box size limit from the master limit table.
					dialog.title_label.text = string.Format(pot.MstData.LibraryTextData["dt2702"], pot.MstData.LibraryLimitData.Get(pot.LimitType.max_dollbox).LimitValue);

                }

                break;


			}
		}
	}

    #region メイン
    protected override bool onRequest()
    {
		pot.UsrData.loadPlayerStatus(null,null);


        return base.onRequest();
    }

    protected override bool onRequesting()
    {
	return !ApiService.isBusy;
    }

    protected override bool onInit()
    {
        root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Shop).Sentence;
        BGM("09_Select");

		dialog = CommonDialog.show(box_extension_dialog);
		dialog.transform.parent = this.gameObject.transform;
        dialog.title_label.text = pot.MstData.LibraryTextData["dt2701t"];

		dialog.text_label.text = string.Format(pot.MstData.LibraryTextData["dt2701"], pot.UsrData.Status.MainboxSize);

	    // Set through the field rather than MainPhase, because the setter has no case for
	    // box_extension and the dialog is already open.
	    main_pahse = Phase.box_extension;

        return base.onInit();
    }

    protected override bool onUpdate()
    {
        MainTaped();

        if (root.telopBar.LoopChange)
            root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Shop).Sentence;
        return base.onUpdate();
    }

    void MainFunc()
    {

    }

    public Phase button01Taped()
    {
        switch (main_pahse)
        {

		case Phase.box_extension:

			// 消費数珠数
			pot.MstUseStoneData stone_data = pot.MstData.LibraryUseStoneData.Get(pot.UseStoneType.box_extend);

			// 数珠不足
			if (pot.UsrData.Status.Stone < stone_data.SpendValue)
			{
				// Checked before the limit: with Stone 4 and SpendValue 5, the shortage dialog
				// wins even if the box is also full.
				return Phase.no_soul;
			}

			// 上限
			if (pot.UsrData.Status.MainboxSize >= pot.MstData.LibraryLimitData.Get(pot.LimitType.max_dollbox).LimitValue)
			{
				return Phase.limit;
			}

		
			// 数珠消費あり
			pot.UsrData.unitboxExtend( (status, result, usr_data) =>{

				// Runs after MainTaped has already destroyed the confirmation dialog and set
				// box_extension_wait, so dialog is null and the setter opens the result dialog.
				// Status 1 counts as success; any other status shows the shortage dialog.
				if( status == 1 )
				{
					root.headerBar.Stone = pot.UsrData.Status.Stone;
					MainPhase = Phase.box_extension_ok;
				}
				else{
					MainPhase = Phase.no_soul;
				}

			}, null);

			// box_extension_wait has no case in the setter, so no dialog is shown while the
			// request is pending and MainTaped stays idle.
			return Phase.box_extension_wait;

        case Phase.box_extension_ok:
			return Phase.box_extension;

        case Phase.no_soul:
			// Returning box_extension makes MainTaped reopen the confirmation dialog while the
			// fade to the purchase scene runs.
			fadeToEnd("ui_shop_purchase_2");
			return Phase.box_extension;

        case Phase.limit:
			fadeToEnd("ui_home");
			break;

        }
        return Phase._none_;
    }

    public Phase button02Taped()
    {
		switch (main_pahse) {
		case Phase.box_extension:
		case Phase.no_soul:
			fadeToBack ();
			return Phase._none_;

		case Phase.box_extension_ok:
			break;
		}
        return Phase._none_;
    }

    void MainTaped()
    {
        if (dialog == null) return;


        if ( dialog.isEnd == false )
            return;

        // Results other than ok or cancel keep this default, which reopens the completion dialog.
        var main_p = Phase.box_extension_ok;

        switch (dialog.result)
        {
            case CommonDialog.eResult.ok:
                main_p = button01Taped();
                break;
            case CommonDialog.eResult.cansel:
                main_p = button02Taped();
                break;
        }

		dialog.destroy ();
		dialog = null;

        MainPhase = main_p;

        // Reopens the confirmation with the current MainboxSize, so the player can extend again
        // after a completed extension.
        if ( main_p == Phase.box_extension )
        {
            dialog = CommonDialog.show(box_extension_dialog);
            dialog.transform.parent = this.gameObject.transform;
            dialog.title_label.text = pot.MstData.LibraryTextData["dt2701t"];
            dialog.text_label.text = string.Format(pot.MstData.LibraryTextData["dt2701"], pot.UsrData.Status.MainboxSize);
        }

    }
    #endregion
}
