/*
 * Sets up a list of wandering unit sprites. Init numbers each unit by its list index, routes its
 * taps to UnitTapedEvent and gives it the shared walking area. Outside the tutorial, a tap makes
 * that unit attack and speak.
 */
using UnityEngine;
using System.Collections.Generic;
using Calrivio.peripheral;

public class HomePartyFreeRanManager : MonoBehaviour {

	[SerializeField]
	private Camera 						camera3d;
	
	[SerializeField]
	private BoxCollider2D				ran_range;
	
	[SerializeField]
	private List<HomePartyFreeRanUnit>	free_ran_unit = new List<HomePartyFreeRanUnit>();

	#region public
	public List<HomePartyFreeRanUnit> FreeRanUnit{
		set{
			free_ran_unit = value;
		}
		get{
			return free_ran_unit;
		}
	}
	public void Init()
	{
		int id = 0;
		foreach( HomePartyFreeRanUnit one in free_ran_unit ){
			if( one != null ){
				one.TapControl.Id = id;
				one.TapControl.onTapedEvent = UnitTapedEvent;
				one.RanRange = ran_range;
			}
			// Null slots are counted too, so each id stays equal to the list index that
			// UnitTapedEvent uses to find the unit.
			id++;
		}
	}
	#endregion

	public void UnitTapedEvent( Control sender, int id, int status)
	{
		if (!pot.UsrData.LocalSettings.isTutorial)
		{
			free_ran_unit[id].AnimId = ResUnitSprite.EAnim.ATACK_F_ANIM;
			ui_root.instance.VOICE(free_ran_unit[id].ResName + ".1_cv");
		}
	}

}
