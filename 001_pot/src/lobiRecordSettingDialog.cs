using UnityEngine;

/// <summary>
/// Asks whether Lobi records the battles (a CommonDialog): the tap that closes it turns recording
/// on for ok and off for any other button.
/// </summary>
public class lobiRecordSettingDialog : CommonDialog
{
	public static new lobiRecordSettingDialog show(GameObject prefab)
	{
		GameObject obj = GameObject.Instantiate(prefab) as GameObject;
		return obj.GetComponent<lobiRecordSettingDialog>();
	}

	protected override void onTapedEvent(Control sender, int id, int status)
	{
		base.onTapedEvent(sender, id, status);
		// Only a tap that closes the dialog decides.
		if (AnimeState == eStatus.close_out)
		{
			LobiService.LobiRecEnabled = (result == eResult.ok);
		}
	}
}
