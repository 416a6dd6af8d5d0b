using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// The balloons beside units on the battle screen, each shown for SHOW_TIME: the item that was
/// just used (at the crystal or the doll it was used on), and the word that a doll cannot move.
/// </summary>
public class CharaBalloonManager : MonoBehaviour {
	private const float	SHOW_TIME	= 1.5f;

	private class Balloon {
		public CharaBalloon	balloon;
		public float		time;
	}

	[SerializeField]
	private GameObject	itemBalloonPrefab;
	[SerializeField]
	private GameObject	noMoveBalloonPrefab;
	private List<Balloon>	balloons	= new List<Balloon>();

	private CharaBalloon add( GameObject prefab, Vector3 pos, string name ) {
		GameObject obj	= Instantiate( prefab, pos, Quaternion.identity ) as GameObject;
		obj.SetActive( true );
		obj.name		= name;
		obj.transform.parent	= transform;
		Balloon balloon	= new Balloon();
		balloon.balloon	= obj.GetComponent<CharaBalloon>();
		balloon.time	= SHOW_TIME;
		balloons.Add( balloon );
		return balloon.balloon;
	}

	public void AddItemCutin( Vector3 pos, ItemKind kind, bool on_soul_crystal ) {
		add( itemBalloonPrefab, pos, on_soul_crystal ? kind + "_soul_crystal" : kind.ToString() );
	}

	public void AddNoMoveCutin( Vector3 pos, CharaBalloon.CharaDir dir ) {
		CharaBalloon balloon	= add( noMoveBalloonPrefab, pos, "no_move" );
		Vector3 scale			= balloon.transform.localScale;
		scale.x					= dir == CharaBalloon.CharaDir.right ? -Mathf.Abs( scale.x ) : Mathf.Abs( scale.x );
		balloon.transform.localScale	= scale;
	}

	public void doUpdate() {
		foreach( Balloon balloon in balloons.ToArray() ) {
			balloon.time	-= Time.deltaTime;
			if( balloon.time <= 0f ) {
				Destroy( balloon.balloon.gameObject );
				balloons.Remove( balloon );
			}
		}
	}
}
