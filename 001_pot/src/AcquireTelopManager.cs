using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// The telops of the battle (what was won, the skill just used): they come in the order they are
/// added, one at a time, each shown for SHOW_TIME.
/// </summary>
public class AcquireTelopManager : MonoBehaviour {
	private const float	SHOW_TIME	= 1.5f;

	[SerializeField]
	private GameObject	telopPrefab;
	private Queue<object>	queue	= new Queue<object>();
	private AcquireTelop	now;
	private float			timer;

	public void TelopAdd( string text ) {
		queue.Enqueue( text );
	}

	public void TelopAdd( UsrItemContainer item ) {
		queue.Enqueue( item );
	}

	public void doUpdate() {
		if( now != null ) {
			timer	-= Time.deltaTime;
			if( timer > 0f ) {
				return;
			}
			now.destroy();
			now		= null;
		}
		if( queue.Count == 0 ) {
			return;
		}
		object next	= queue.Dequeue();
		if( next is string ) {
			now	= AcquireTelop.show( telopPrefab, transform.position, ( string )next );
		} else {
			UsrItemContainer item	= ( UsrItemContainer )next;
			RarityKind rarity		= AcquireTelop.GetRarity( item );
			AcquireTelop.TelopKind kind	= rarity != RarityKind._none_ ? AcquireTelop.ToRarityGetTelopKind( rarity ) : AcquireTelop.GetTelopKind( item );
			now	= AcquireTelop.show( telopPrefab, transform.position, kind, rarity );
		}
		now.gameObject.SetActive( true );
		now.transform.parent	= transform;
		timer	= SHOW_TIME;
	}
}
