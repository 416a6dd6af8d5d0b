/*
 * Acquisition icon that adds a SpriteRenderer named blank to BaseAcquirePrefab.
 */
using UnityEngine;

public class UnitAcquirePrefab : BaseAcquirePrefab {
	
	public SpriteRenderer blank;
}
