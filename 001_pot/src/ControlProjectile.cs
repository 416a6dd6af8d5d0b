using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shots of the battle (arrows, magic): each flies from its shooter to its target at SPEED
/// and hits it when it arrives; a shot whose target has gone is lost, and ProjectileCancel takes
/// away the shots of a unit and those aimed at it (it has been moved).
/// </summary>
public class ControlProjectile {
	private const float	SPEED	= 8f;

	private class Projectile {
		public GameObject		obj;
		public BaseCharaPrefab	attacker;
		public BaseCharaPrefab	target;
		public bool				magic;
	}

	private MainBattleChara		main;
	private List<Projectile>	projectiles	= new List<Projectile>();

	public ControlProjectile( MainBattleChara main ) {
		this.main	= main;
	}

	public void Add( BaseCharaPrefab attacker, BaseCharaPrefab target, bool magic ) {
		Projectile shot	= new Projectile();
		shot.obj		= Object.Instantiate( main.ProjectilePrefab, attacker.transform.position, Quaternion.identity ) as GameObject;
		shot.obj.SetActive( true );
		shot.obj.name	= magic ? "magic" : "arrow";
		shot.obj.transform.parent	= main.transform;
		shot.attacker	= attacker;
		shot.target		= target;
		shot.magic		= magic;
		projectiles.Add( shot );
	}

	public void doUpdate() {
		foreach( Projectile shot in projectiles.ToArray() ) {
			if( shot.target == null || !shot.target.isAlive ) {
				remove( shot );
				continue;
			}
			Vector3 to		= shot.target.transform.position;
			Vector3 pos		= Vector3.MoveTowards( shot.obj.transform.position, to, SPEED * Time.deltaTime );
			shot.obj.transform.position	= pos;
			if( pos == to ) {
				remove( shot );
				if( shot.attacker != null ) {
					main.HitAttack( shot.attacker, shot.target, shot.magic );
				}
			}
		}
	}

	private void remove( Projectile shot ) {
		projectiles.Remove( shot );
		Object.Destroy( shot.obj );
	}

	public void ProjectileCancel( BaseCharaPrefab bcp ) {
		foreach( Projectile shot in projectiles.ToArray() ) {
			if( shot.attacker == bcp || shot.target == bcp ) {
				remove( shot );
			}
		}
	}

	public void Clear() {
		foreach( Projectile shot in projectiles.ToArray() ) {
			remove( shot );
		}
	}
}
