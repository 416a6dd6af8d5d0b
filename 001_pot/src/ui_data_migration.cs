/*
 * Runs the data-migration screen as a phase machine polled in onUpdate. Assigning Phase opens the
 * dialog for that phase, replacing any old one. The input dialog's ok answer sends the entered
 * player ID and code to the server, and the callback moves to ok or miss. Once the result dialog
 * ends, ok leads to a restart of the app root and miss leads back to input. Cancel and reboot hide
 * the menu and destroy this object.
 */
using UnityEngine;

//データ引継ぎ連携画面
public class ui_data_migration : TopMenuScene
{
	public enum MainPhase
    {
	    init,
	    main,
        ok,
        miss,
	    exit,
	    reboot,
	}

    [SerializeField]
    GameObject dataMigrationDailogPrefab;

    [SerializeField]
    GameObject dataMigrationOkDailogPrefab;


	DataMigrationDialog data_migrantion_dialog;

	CommonDialog text_dialog;

	MainPhase phase;
	/// <summary>
	/// Write-only; onUpdate and ok_phase switch on the phase field.
	/// </summary>
	MainPhase Phase
    {
		 set 
        {
			phase = value;
			switch (phase) 
            {
			case MainPhase.init:
				break;

			case MainPhase.main:

				if( data_migrantion_dialog != null ) 
                {
					data_migrantion_dialog.destroy();
					data_migrantion_dialog = null;
				}

				data_migrantion_dialog = DataMigrationDialog.createDialog(dataMigrationDailogPrefab);

				data_migrantion_dialog.transform.parent = this.gameObject.transform;
				break;

            case MainPhase.ok:

                if (text_dialog != null) {
                       text_dialog.destroy();
					text_dialog = null;
				}

                text_dialog = CommonDialog.show(dataMigrationOkDailogPrefab);
                text_dialog.ValueText.text = pot.MstData.LibraryTextData["dt5001"];
                text_dialog.transform.parent = this.gameObject.transform;

				break;

            case MainPhase.miss:

                if (text_dialog != null)
                {
                    text_dialog.destroy();
                    text_dialog = null;
                }

                text_dialog = CommonDialog.show(dataMigrationOkDailogPrefab);
                text_dialog.ValueText.text = pot.MstData.LibraryTextData["dt4901"];
                text_dialog.transform.parent = this.gameObject.transform;

                break;


			}
		}
	}

    protected override void onAwake()
    {
    }


    protected override void onStart()
    {
        onInit();
    }
    /// <summary>
    /// On the first update the phase is still init, so the main case of the Phase setter destroys
    /// this dialog and opens another.
    /// </summary>
    protected void onInit()
    {
        data_migrantion_dialog = DataMigrationDialog.createDialog(dataMigrationDailogPrefab);
        data_migrantion_dialog.transform.parent = this.gameObject.transform;


    }

    protected override void onUpdate()
    {
        switch (phase)
        {
            case MainPhase.init:
                Phase = MainPhase.main;
                break;
            case MainPhase.main:
                main_phase();
                break;
			case MainPhase.ok:
			case MainPhase.miss:

			ok_phase();

			break;




            case MainPhase.exit:
                ui_root.instance.hideMenu();
                Destroy(this.gameObject);
                break;
            case MainPhase.reboot:
                ui_root.instance.hideMenu();
                ui_root.instance.restart();
                Destroy(this.gameObject);
                break;

        }

    }

    void main_phase()
    {
        if (data_migrantion_dialog == null)
            return;


        if ( data_migrantion_dialog.isEnd == false )
            return;

        switch (data_migrantion_dialog.result)
        {
            case CommonDialog.eResult.ok:

			// The callback arrives later. The dialog is destroyed just below, so main_phase
			// returns early each frame until the phase changes. Success needs status 1 and a true
			// result.
			pot.UsrData.migrationInput(data_migrantion_dialog.PlayerID,data_migrantion_dialog.Code,(s,r,d)=>{

				if(s == 1 && (bool)r == true )
				{
					Phase = MainPhase.ok;

				}
				else
				{
					Phase = MainPhase.miss;
				}

			},null);


                break;
            case CommonDialog.eResult.cansel:
			Phase = MainPhase.exit;
                break;
        }

		data_migrantion_dialog.destroy ();
		data_migrantion_dialog = null;

    }

	void ok_phase()
	{

		Calrivio.peripheral.Touch tc = Calrivio.peripheral.Touch.Instance;

		// Any tap on touch 0 closes the result dialog; isEnd is then checked below.
		if ( tc.isTaped(0) == true ) {

			text_dialog.Close();

        }

        if ( text_dialog == null )
            return;


        if ( text_dialog.isEnd == false )
            return;

        text_dialog.destroy ();
        text_dialog = null;

        // ok leads to reboot, which restarts ui_root; miss reopens the input dialog for another
        // try.
        switch ( phase ) {
        case MainPhase.ok:
            Phase = MainPhase.reboot;
            break;
        case MainPhase.miss:
            Phase = MainPhase.main;
            break;
        }

	}
}
