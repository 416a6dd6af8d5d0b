using UnityEngine;

/// <summary>
/// The soul crystal that the player defends. Enemies that reach it take its hp, less its defence,
/// one point at least, and the screen flashes red; at a third of its hp or less it is in a pinch.
/// At 0 it breaks (animePhase break, then exit once the break has played). Its mark shows where
/// it stands at the start of the battle.
/// </summary>
public class ControlSoulCrystal : MonoBehaviour {
	public enum AnimePhase {
		stay,
		damage,
		breaking,
		exit,
		finish,
	}

	[SerializeField]
	private Animator		animator;
	[SerializeField]
	private GameObject		mark;
	[SerializeField]
	private DisplayFlashManager	flash_manager;

	private int				hp;
	private int				max_hp;
	private int				defence;
	private AnimePhase		anime_phase	= AnimePhase.stay;

	public int Hp {
		get { return hp; }
	}

	public AnimePhase animePhase {
		get { return anime_phase; }
	}

	public float animeSpeed {
		set { animator.speed = value; }
	}

	public bool isPinch {
		get { return hp > 0 && hp * 3 <= max_hp; }
	}

	public void Init( Vector2 pos, int hp, int max_hp, int defence ) {
		this.hp			= hp;
		this.max_hp		= max_hp;
		this.defence	= defence;
		transform.position	= new Vector3( pos.x, pos.y, GameObjectCommon.CharaDrawOrder( pos ) );
		mark.SetActive( false );
		setPhase( AnimePhase.stay );
	}

	private void setPhase( AnimePhase phase ) {
		anime_phase	= phase;
		animator.Play( phase.ToString() );
	}

	/// <summary>
	/// An enemy of that attack reaches the crystal; returns the hp that it took.
	/// </summary>
	public int Damage( int attack ) {
		if( hp <= 0 ) {
			return 0;
		}
		int damage	= Mathf.Max( 1, ( attack - defence ) / 100 );
		damage		= Mathf.Min( damage, hp );
		hp			-= damage;
		flash_manager.RedFlashAdd();
		setPhase( hp > 0 ? AnimePhase.damage : AnimePhase.breaking );
		return damage;
	}

	public void HpRecovery( int value ) {
		if( hp <= 0 ) {
			return;
		}
		hp	= Mathf.Min( hp + value, max_hp );
	}

	public void DebugHp( int value ) {
		max_hp	= Mathf.Max( max_hp, value );
		hp		= value;
	}

	public void doUpdate() {
		flash_manager.doUpdate();
		if( animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime < 1f ) {
			return;
		}
		switch( anime_phase ) {
		case AnimePhase.damage:
			setPhase( AnimePhase.stay );
			break;
		case AnimePhase.breaking:
			anime_phase	= AnimePhase.exit;
			break;
		}
	}

	public void MarkAnimePlay() {
		mark.SetActive( true );
	}

	public void MarkAnimeClose() {
		mark.SetActive( false );
	}

	/// <summary>
	/// The battle is won: the crystal plays its finish.
	/// </summary>
	public void GameFinish() {
		setPhase( AnimePhase.finish );
	}

	/// <summary>
	/// The battle continues after a game over: the crystal is whole again.
	/// </summary>
	public void GameOverReset() {
		hp	= max_hp;
		setPhase( AnimePhase.stay );
	}
}
