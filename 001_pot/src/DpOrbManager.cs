using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// The orb lamps of a battle window: one for each orb that the doll's skill takes, lit for each
/// orb of its attribute (or rainbow) that the player holds.
/// </summary>
public class DpOrbManager : MonoBehaviour {
	private const float	LAMP_WIDTH	= 0.3f;

	[SerializeField]
	private GameObject		lampPrefab;
	private List<SpriteRenderer>	lamps	= new List<SpriteRenderer>();
	private CharaAttributeKind		attribute;

	public bool OrbShow {
		set { gameObject.SetActive( value ); }
	}

	public void Init( CharaAttributeKind attribute, int spend ) {
		this.attribute	= attribute;
		foreach( SpriteRenderer lamp in lamps ) {
			Destroy( lamp.gameObject );
		}
		lamps.Clear();
		for( int i = 0; i < spend; i++ ) {
			GameObject obj	= Instantiate( lampPrefab ) as GameObject;
			obj.SetActive( true );
			obj.transform.parent		= transform;
			obj.transform.localPosition	= new Vector3( LAMP_WIDTH * i, 0f, 0f );
			lamps.Add( obj.GetComponent<SpriteRenderer>() );
		}
	}

	public void LampturnCheck( List<SkillOrb> check_list ) {
		int have	= 0;
		foreach( SkillOrb orb in check_list ) {
			if( !orb.isDelete && ( orb.attribute == attribute || orb.attribute == CharaAttributeKind.Rainbow ) ) {
				have++;
			}
		}
		for( int i = 0; i < lamps.Count; i++ ) {
			lamps[i].color	= i < have ? Color.white : new Color( 0.3f, 0.3f, 0.3f, 1f );
		}
	}
}
