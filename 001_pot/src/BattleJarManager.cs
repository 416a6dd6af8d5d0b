using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// The jar of the status pane and the souls that fly into it: what a defeated enemy drops (coins,
/// stones, tickets, materials, units and spirits, orbs) flies as a soul from where the enemy fell
/// into the jar, and is won when it gets there (onAddItem); a doll slapped off the map flies the
/// same way (onAddEnd). A won drop that came in a treasure chest lets the chest fall
/// (DropAnimeMain); a battle item falls on the map to be picked up (ControlDropObject).
/// </summary>
public class BattleJarManager : MonoBehaviour {
	private class Flight {
		public spilit			soul;
		public Animator			animator;
		public UsrItemContainer	item;
	}

	[SerializeField]
	private GameObject	spilitPrefab;
	[SerializeField]
	private tubo		jar;
	private MainUpdate.AddItem	onAddItem;
	private List<Flight>	flights	= new List<Flight>();

	public void Init( MainUpdate.AddItem add_item ) {
		onAddItem	= add_item;
	}

	private spilit fly( Vector3 pos, Sprite sprite, UsrItemContainer item, CharaAttributeKind attribute ) {
		GameObject obj	= Instantiate( spilitPrefab, pos, Quaternion.identity ) as GameObject;
		obj.SetActive( true );
		obj.transform.parent	= transform;
		spilit soul		= obj.GetComponent<spilit>();
		soul.tubo		= jar;
		soul.Item		= item;
		soul.Attribute	= attribute;
		soul.onAddItem	= onAddItem;
		soul.chara_sprite.sprite	= sprite;
		soul.tuboOpen();
		Flight flight	= new Flight();
		flight.soul		= soul;
		flight.item		= item;
		flight.animator	= obj.GetComponent<Animator>();
		flight.animator.Play( "spilit" );
		flights.Add( flight );
		return soul;
	}

	public void coinAdd( Vector3 pos, UsrItemContainer item ) {
		fly( pos, null, item, CharaAttributeKind.Rainbow );
	}

	public void stoneAdd( Vector3 pos, UsrItemContainer item ) {
		fly( pos, null, item, CharaAttributeKind.Rainbow );
	}

	public void ticketAdd( Vector3 pos, UsrItemContainer item ) {
		fly( pos, null, item, CharaAttributeKind.Rainbow );
	}

	public void spilitAdd( Vector3 pos, Sprite sprite, UsrItemContainer item ) {
		fly( pos, sprite, item, CharaAttributeKind.Rainbow );
	}

	public void orbAdd( Vector3 pos, UsrItemContainer item, CharaAttributeKind attribute ) {
		fly( pos, null, item, attribute );
	}

	public void itemAdd( Vector3 pos, UsrItemContainer item, CharaAttributeKind attribute ) {
		ControlDropObject drop	= Object.FindObjectOfType( typeof( ControlDropObject ) ) as ControlDropObject;
		drop.Add( pos, item, attribute );
	}

	public void handAdd( Vector3 pos, Sprite sprite, MainUpdate.AddEnd add_end, BaseCharaPrefab bcp ) {
		spilit soul		= fly( pos, sprite, null, CharaAttributeKind.Rainbow );
		soul.onAddEnd	= add_end;
		soul.bcp		= bcp;
		soul.se_sound	= false;
	}

	/// <summary>
	/// A soul that has flown its way ends there (spilit.EndEvent, as its animation's end).
	/// </summary>
	public void doUpdate() {
		foreach( Flight flight in flights.ToArray() ) {
			if( flight.soul == null ) {
				flights.Remove( flight );
				continue;
			}
			if( flight.animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime < 1f ) {
				continue;
			}
			flights.Remove( flight );
			if( flight.soul.gameObject.activeSelf ) {
				flight.soul.EndEvent();
			}
			if( flight.item != null && flight.item.containerKind != ContainerKind._none_ ) {
				DropAnimeMain drop	= Object.FindObjectOfType( typeof( DropAnimeMain ) ) as DropAnimeMain;
				drop.Add( jar.transform.position, flight.item.containerKind );
			}
			Destroy( flight.soul.gameObject );
		}
	}
}
