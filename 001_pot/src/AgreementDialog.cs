/*
 * Shows a consent dialog. show creates it from the prefab and fills the two optional text meshes,
 * and onStart points the agreement button at a web page. Any other tapped control records its id
 * as the result and ends the dialog before the base handler runs.
 */
using UnityEngine;
using System.Security.Cryptography;

public class AgreementDialog : CommonDialog
{
	[SerializeField]
	private TextMesh text_01;
	
	[SerializeField]
	private TextMesh text_02;
	
	[SerializeField]
	private Control btnAgreement;
	
	public static AgreementDialog show( GameObject prefab, string str1, string str2 )
	{
		GameObject prtDialog = Instantiate( prefab, Vector3.zero, Quaternion.identity ) as GameObject;
		AgreementDialog dlg = prtDialog.GetComponent< AgreementDialog >();
		
		if( dlg.text_01 != null )
		{
			dlg.text_01.text = str1;
		}
		if( dlg.text_02 != null )
		{
			dlg.text_02.text = str2;
		}
		
		return dlg;
	}
	
	protected override void onStart()
	{
		btnAgreement.onTapedEvent = onShowAgreement;
		base.onStart();
	}
	
	protected override void onTapedEvent( Control sender, int id, int status )
	{
		// The control id is cast straight to eResult, so button ids in the prefab must match
		// CommonDialog.eResult values.
		_result =  (CommonDialog.eResult)id;
		_status = CommonDialog.eStatus.end;
		base.onTapedEvent( sender, id, status );
	}
	
	protected void onShowAgreement( Control sender, int id, int status )
	{
		ui_root.instance.showUrl( pot.Env.wevBaseUrl + "/menu/others#policy", "利用規約" );
	}
}
