using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// The icons over a unit of the effects on its status: one for each kind of icon that its live
/// effects show, in a row (iconSprites gives the sprite of each kind, in BattleStatusIconKind's
/// order after _none_).
/// </summary>
public class BattleStatusIconManager : MonoBehaviour {
	public delegate void SetBattleStatusEffectList( List<BattleStatusEffect> list );

	private const float	ICON_WIDTH	= 0.3f;

	[SerializeField]
	private GameObject	iconPrefab;
	[SerializeField]
	private Sprite[]	iconSprites	= new Sprite[0];
	private List<GameObject>	icons	= new List<GameObject>();

	public void SetBattleStatusEffect( List<BattleStatusEffect> list ) {
		List<BattleStatusIconKind> kinds	= new List<BattleStatusIconKind>();
		foreach( BattleStatusEffect bse in list ) {
			if( bse == null || bse.isErase || bse.IconKind == BattleStatusIconKind._none_ || kinds.Contains( bse.IconKind ) ) {
				continue;
			}
			kinds.Add( bse.IconKind );
		}
		foreach( GameObject icon in icons ) {
			Destroy( icon );
		}
		icons.Clear();
		foreach( BattleStatusIconKind kind in kinds ) {
			GameObject icon	= Instantiate( iconPrefab ) as GameObject;
			icon.SetActive( true );
			icon.name		= kind.ToString();
			icon.transform.parent			= transform;
			icon.transform.localPosition	= new Vector3( ICON_WIDTH * icons.Count, 0f, 0f );
			int index	= ( int )kind - 1;
			if( index < iconSprites.Length ) {
				icon.GetComponent<SpriteRenderer>().sprite	= iconSprites[index];
			}
			icons.Add( icon );
		}
	}
}
