using UnityEngine;

/// <summary>
/// Asks whether to post the recording of the battle just played to Lobi (a CommonDialog). The
/// caller posts when the result is ok.
/// </summary>
public class lobiPostDialog : CommonDialog
{
	public static new lobiPostDialog show(GameObject prefab)
	{
		GameObject obj = GameObject.Instantiate(prefab) as GameObject;
		return obj.GetComponent<lobiPostDialog>();
	}
}
