/*
 * Drives the first-run screen as a two-phase loop of dialogs. Setting Phase builds the dialog for
 * that phase, replacing any old one and parenting it at this object's origin, and onUpdate then
 * polls the dialog for the current phase. Accepting the agreement moves on to the push-notice
 * dialog, and any answer there returns to a fresh agreement dialog. The agreement's cancel and yes
 * answers fade to other scenes.
 */
using UnityEngine;

public class ui_beginning_of_use : SceneBase {

    [SerializeField]
    GameObject agreementDialogPrefab;

    AgreementDialog agreement_dialog;

    [SerializeField]
    GameObject pushNoticeDialogPrefab;

    CommonDialog push_notice_dialog;
        
    ePhase phase;
    /// <summary>
    /// Write-only; reads go through the phase field, so assigning the same phase again rebuilds its
    /// dialog.
    /// </summary>
    ePhase Phase
    {
        set
        {
            phase = value;

            switch (phase)
            {
               case ePhase.agreement:
                    #region 規約同意確認ダイアログ
                    // Also clears the agreement dialog that was left closed but not destroyed when
                    // the ok answer moved on to push.
                    if (agreement_dialog != null)
                    {
                        agreement_dialog.destroy();
                        agreement_dialog = null;
                    }

                    agreement_dialog = AgreementDialog.show(agreementDialogPrefab, pot.MstData.LibraryTextData["TI-1"], pot.MstData.LibraryTextData["TI-2"]);

                    agreement_dialog.transform.parent = transform;
                    agreement_dialog.transform.localPosition = Vector3.zero;
                    #endregion
                    break;
                case ePhase.push:
                    #region プッシュ通知のご案内

                    if (push_notice_dialog != null)
                    {
                        push_notice_dialog.destroy();
                        push_notice_dialog = null;
                    }

                    push_notice_dialog = CommonDialog.show(pushNoticeDialogPrefab, pot.MstData.LibraryTextData["TI-4"]);

                    push_notice_dialog.transform.parent = transform;
                    push_notice_dialog.transform.localPosition = Vector3.zero;
                    #endregion
                    break;
                default:
                    break;
            }
        }
    }

    protected override bool onInit()
    {
        BGM("62_Stage_Select");

        // Everything under root is disabled and the header bar initialised before the first dialog
        // is shown.
        root.disableAll();
        this.headerBar.onInit();

        Phase = ePhase.agreement;
        return base.onInit();
    }

    protected override bool onUpdate()
    {
        switch (phase)
        {
            case ePhase.init:
                //未使用
                break;
            case ePhase.agreement:
                AgreementDialogFunc();
                break;
            case ePhase.push:
                PushDialog();
                break;
        }
        return base.onUpdate();
    }

    private void AgreementDialogFunc()
    {
        if (agreement_dialog == null) return;

        if (agreement_dialog.isEnd)
        {
            switch (agreement_dialog.result)
            {
                case CommonDialog.eResult.ok:
                    // Phase is set before Close, so the push dialog already exists.
                    // agreement_dialog keeps its reference and is destroyed when the agreement
                    // phase comes round again.
                    Phase = ePhase.push;
                    agreement_dialog.Close();
                    break;
                case CommonDialog.eResult.cansel:
                    fadeToEnd("ui_terms_of_use");
                    break;
                case CommonDialog.eResult.yes:
                    fadeToEnd("ui_invitation_code");
                    break;
            }
        }
    }

    private void PushDialog()
    {
        if (push_notice_dialog == null) return;

        if (push_notice_dialog.isEnd)
        {
            switch (push_notice_dialog.result)
            {
                case CommonDialog.eResult.ok:
                    break;
                case CommonDialog.eResult.cansel:
                    break;
            }
            // Both ok and cancel end the same way: the push dialog is torn down and the agreement
            // dialog is shown again.
            push_notice_dialog.destroy();
            push_notice_dialog = null;
            Phase = ePhase.agreement;
        }
    }

    private enum ePhase
    {
        init,
        agreement,
        push,
    }
}
