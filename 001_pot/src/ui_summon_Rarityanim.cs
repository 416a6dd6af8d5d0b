/*
 * Ends the rarity effect by setting the summon direction phase to exit, after GachaDirection has
 * set rarity_effect.
 */
using UnityEngine;

public class ui_summon_Rarityanim : MonoBehaviour
{
	[SerializeField]
	ui_summon_direction directionScript = null;


	public void ShowEnd()
	{
		directionScript.MainPhase = ui_summon_direction.Phase.exit;
	}
}
