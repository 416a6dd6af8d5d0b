/*
 * Opening scene. It starts the sync-resource load, and when the callback runs, whatever the
 * status, it starts LoadCheck. LoadCheck waits frame by frame until master data is ready and
 * runtime loading has finished, then fades to ui_title.
 */
using System.Collections;
using UnityEngine;
using pot;

/// <summary>
/// UIopening text.
/// </summary>
public class ui_opening_text : SceneBase
{
	// Methods
	protected override bool onInit()
	{
		StartCoroutine(
						pot.UsrData.loadSyncResource(
											delegate(int status, object result, object usr_data)
											{
												StartCoroutine(LoadCheck());
											}
										)
						);
		return base.onInit();
	}
	
	private IEnumerator LoadCheck()
	{
		// Both conditions must hold at once, so the fade waits for the slower of the two.
		while(!MstData.IsAllReady || RuntimeData.isLoading)
		{
			yield return 0;
		}
		fadeToEnd("ui_title");
	}
}
