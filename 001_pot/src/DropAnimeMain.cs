using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// The treasure chests that fall into the status pane when a won drop comes in a chest: each
/// plays its fall (DropPrefab) and, once it has played, reports its kind to the battle
/// (onSoulGetEvent). DropItem holds those still falling; DropItmeSetActive stops and restarts
/// them (cut-ins).
/// </summary>
public class DropAnimeMain : MonoBehaviour {
	public delegate void SoulGetEvent( ContainerKind container );

	[SerializeField]
	private GameObject		dropPrefab;
	private List<DropPrefab>	drop_item	= new List<DropPrefab>();
	private SoulGetEvent	onSoulGetEvent;
	private bool			active	= true;

	public List<DropPrefab> DropItem {
		get { return drop_item; }
	}

	public void Init( SoulGetEvent soul_get ) {
		onSoulGetEvent	= soul_get;
	}

	public bool DropItmeSetActive {
		set {
			active	= value;
			foreach( DropPrefab drop in drop_item ) {
				drop.GetComponent<Animator>().speed	= value ? 1f : 0f;
			}
		}
	}

	/// <summary>
	/// A chest of that kind falls from pos.
	/// </summary>
	public void Add( Vector3 pos, ContainerKind container ) {
		GameObject obj		= Instantiate( dropPrefab, pos, Quaternion.identity ) as GameObject;
		obj.transform.parent	= transform;
		DropPrefab drop		= obj.GetComponent<DropPrefab>();
		drop.Container		= container;
		drop.onEndEvent		= soul_get;
		Animator animator	= drop.GetComponent<Animator>();
		animator.Play( "drop" );
		animator.speed		= active ? 1f : 0f;
		drop_item.Add( drop );
	}

	private void soul_get( ContainerKind container ) {
		if( onSoulGetEvent != null ) {
			onSoulGetEvent( container );
		}
	}

	/// <summary>
	/// A chest whose fall has played ends (DropPrefab.AnimeEnd reports it and removes it).
	/// </summary>
	public void doUpdate() {
		foreach( DropPrefab drop in drop_item.ToArray() ) {
			if( drop == null ) {
				drop_item.Remove( drop );
			} else if( drop.GetComponent<Animator>().GetCurrentAnimatorStateInfo( 0 ).normalizedTime >= 1f ) {
				drop_item.Remove( drop );
				drop.AnimeEnd();
			}
		}
	}

	/// <summary>
	/// No chest is still falling.
	/// </summary>
	public bool GameClearCheck() {
		return drop_item.Count == 0;
	}
}
