/*
 * Spawns red flashes as children of this transform. Finished or destroyed flashes are pruned only
 * when doUpdate is called, because Start and Update here are empty.
 */
using UnityEngine;
using System.Collections.Generic;


public class DisplayFlashManager : MonoBehaviour {
		
	[SerializeField]
	GameObject redflash_prefab;
	
	private List< DisplayFlash > display_flash_list = new List< DisplayFlash >();
	
	public void RedFlashAdd()
	{
		DisplayFlash display_flash = DisplayFlash.show( redflash_prefab );
		display_flash.transform.parent = this.transform;
		display_flash_list.Add( display_flash );
	}
	
	public void doUpdate()
	{
		// Targets are collected first because removing from display_flash_list inside its own
		// foreach would throw. Entries Unity reports as null are dropped from the list without
		// Destroy.
		List< DisplayFlash > removeTarget = new List< DisplayFlash >();
		foreach( DisplayFlash x in display_flash_list )
		{
			if( x == null || x.isEnd )
			{
				removeTarget.Add( x );
			}
		}
		
		foreach( DisplayFlash x in removeTarget )
		{
			if( x != null )
			{
				Destroy( x.gameObject );
			}
			display_flash_list.Remove( x );
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
