/*
 * Multiplayer entry screen run as a phase machine. onInit connects through PhotonInitialize, hooks
 * the buttons and sets phase init; onUpdate moves init to top, and the Phase setter performs each
 * phase's side effects, such as showing the buttons or opening dialogs. Button 1 picks host and
 * opens the host settings dialog, whose choices go to createMultiGame; button 2 picks client. Both
 * paths end in exit, which locks restart and fades to quest select for a host or party select for
 * a client.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ui_multi_top : ui_template {
    public enum ePhase {
        none = 0,
        init,
        top,
        setting,
        dialog_wait,
        lobi_setting,
        lobi_worning,

        exit,
    }
    [SerializeField]
    List<TextButton>    button;
	[SerializeField]
    GameObject			hostSettingDialogPrefab;
    [SerializeField]
    GameObject			lobiSettingPrefab;
    [SerializeField]
    GameObject			lobiWorningPrefab;
	
	
	HostSettingDialog	host_setting_dialog;
    lobiRecordSettingDialog     lobiSetting;
    lobiWorningDialog           lobiWorning;

    /// <summary>
    /// The room condition passed to createMultiGame: 1 when the host limits the room to friends,
    /// otherwise 0.
    /// </summary>
    int     contition;
	string	pin = string.Empty;
	int		rank;
    ePhase _phase;

    /// <summary>
    /// The setter runs its side effects on every assignment, even when the phase is unchanged, so
    /// assigning setting again rebuilds the host dialog.
    /// </summary>
    ePhase Phase {
        set {
            _phase = value;
            switch (_phase) {
            case ePhase.top:
                ButtonShow();
                break;

            case ePhase.setting:
                if (host_setting_dialog != null) {
                    host_setting_dialog.destroy();
                    host_setting_dialog = null;
                }
                ButtonHide();
                host_setting_dialog = HostSettingDialog.show(hostSettingDialogPrefab);
                host_setting_dialog.transform.parent = this.transform;
                break;

            case ePhase.dialog_wait:
                if (host_setting_dialog != null) {
                    // dialog_wait asks any open dialog to play its close animation; onUpdate then
                    // destroys each one once isEnd is true and returns to top.
                    host_setting_dialog.AnimeState = HostSettingDialog.eStatus.close_out;
                }
                if (lobiSetting != null) {
                    lobiSetting.AnimeState = CommonDialog.eStatus.close_out;
                }
                break;

            case ePhase.lobi_setting:
                // Unlike setting, an existing lobiSetting dialog is reused rather than replaced.
                if (lobiSetting == null) {
                    lobiSetting = lobiRecordSettingDialog.show(lobiSettingPrefab);
                    lobiSetting.transform.parent = this.transform;
                }
                break;

            case ePhase.lobi_worning:
                lobiWorning = lobiWorningDialog.show(lobiWorningPrefab,pot.MstData.LibraryTextData["dt6601t"],pot.MstData.LibraryTextData["dt6601"]);
                lobiWorning.transform.parent = this.transform;
                break;
            }
        }
        get {
            return _phase;
        }
    }


    void ButtonShow() {
        foreach (TextButton e in button) {
            if (e == null) {
                continue;
            }
            e.gameObject.SetActive(true);
        }
    }
    void ButtonHide() {
        foreach (TextButton e in button) {
            if (e == null) {
                continue;
            }
            e.gameObject.SetActive(false);
        }
    }

    public override void dispose() {
        base.dispose();
    }

    protected override bool onRequest() {
        // Raises the stored MultiParty status to at least 7 and pushes it to the server before the
        // base request runs.
        if (pot.UsrData.Status.MultiParty < 7) {
            pot.UsrData.Status.MultiParty = 7;
            pot.UsrData.kickServerData();
        }
        return base.onRequest();
    }

    protected override bool onInit() {
        // Records this object's name as the scene to return to after battle.
        root.sceneBattleReturn = this.gameObject.name;
        PhotonInitialize();

        commonButtons.show(global::commonButtons.eState.multi_battle);
        
        root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Doll).Sentence;

        foreach (TextButton e in button) {
            if (e == null) {
                continue;
            }
            // Every non-null button reports its taps to onTaped along with its id.
            e.onTapedEvent += this.onTaped;
        }

        Phase = ePhase.init;

		SceneBase.BGM("08_Doll");

        root.restart_unlock();
        shortcutBar.show();
        
		return base.onInit();
    }
    public override void onBackTaped() {
        switch (Phase) {
        case ePhase.setting:
        case ePhase.lobi_setting:
            // Back closes an open dialog instead of leaving the screen; other phases fall through
            // to the base handler.
            Phase = ePhase.dialog_wait;
            break;
        default:
            base.onBackTaped();
            break;
        }
    }

    void onTaped(Control sender, int id, int status) {
        switch (id) {
        case 1:
            RuntimeData._multi_kind = RuntimeData.MultiKind.host;
            Phase = ePhase.setting;
            break;
        case 2:
            RuntimeData._multi_kind = RuntimeData.MultiKind.client;
            Phase = ePhase.exit;
            break;
        }
    }

    protected override bool onUpdate() {
        switch (Phase) {
        case ePhase.init:
            Phase = ePhase.top;
            break;
        case ePhase.top:
            break;
        case ePhase.setting:
			if (host_setting_dialog != null && host_setting_dialog.isEnd) {
                // The dialog's choices are read before it is destroyed, and pin is always empty
                // here.
                contition = host_setting_dialog.LimitFriends ? 1 : 0;
				pin = string.Empty;
				rank = (int)host_setting_dialog.Rank;

				host_setting_dialog.destroy();
                host_setting_dialog = null;

                pot.UsrData.createMultiGame(contition, pin, rank);

                Phase = ePhase.exit;
            }
            break;
        case ePhase.dialog_wait:
            // Both dialogs are checked in the same frame, so whichever finishes its close
            // animation returns the screen to top.
            if (host_setting_dialog != null && host_setting_dialog.isEnd) {
                host_setting_dialog.destroy();
                host_setting_dialog = null;
                Phase = ePhase.top;
            }
            if (lobiSetting != null && lobiSetting.isEnd) {
                lobiSetting.destroy();
                lobiSetting = null;
                Phase = ePhase.top;
            }
            break;
        case ePhase.lobi_setting:
            if (lobiSetting != null && lobiSetting.isEnd) {
                lobiSetting.destroy();
                lobiSetting = null;
                Phase = ePhase.exit;
            }
            break;
        case ePhase.lobi_worning:
            if (lobiWorning != null && lobiWorning.isEnd) {
                lobiWorning.destroy();
                lobiWorning = null;
                Phase = ePhase.exit;
            }
            break;

        case ePhase.exit:
            root.restart_lock();
            // The destination depends on the kind stored by onTaped; a client is first registered
            // as a guest.
            switch (RuntimeData._multi_kind) {
            case RuntimeData.MultiKind.host:
                fadeToEnd("ui_multi_quest_select");
                break;
            case RuntimeData.MultiKind.client:
                pot.UsrData.createMultiGuest();
                fadeToEnd("ui_multi_party_select");
                break;
            }
            break;
        }
        // The telop text is refreshed with the same scene sentence whenever the bar reports a
        // loop.
        if (root.telopBar.LoopChange) {
            root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Doll).Sentence;
        }

        return base.onUpdate();
    }

    void PhotonInitialize()
    {
        Debug.Log(pot.Env.networkVersionString);
        pot.UsrMultiPlayerInfo MultiEntriedPlayerinfo = new pot.UsrMultiPlayerInfo();

        Debug.Log(MultiEntriedPlayerinfo.toJson());
        // Passes the network version string, the player ID as text, and a table holding PlayerID
        // and PlayerName.
        PhotonService.ConnectUsingSettings(
            pot.Env.networkVersionString,
            pot.UsrData.Status.PlayerID.ToString(),
            new System.Collections.Hashtable()
            {
                { "PlayerID",pot.UsrData.Status.PlayerID }, {"PlayerName",pot.UsrData.Status.PlayerName }
            }
        );
    }
}
