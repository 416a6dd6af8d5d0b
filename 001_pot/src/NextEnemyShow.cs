using UnityEngine;

/// <summary>
/// The panel that shows the enemy that comes out next: it waits shown (stay), plays its move when
/// the enemy is about to come out (isEnd once the move has played), and hides when no enemy is
/// left to come. UnitShow hides the enemy's picture, as while a boss is announced.
/// </summary>
public class NextEnemyShow : MonoBehaviour {
	private enum ECond {
		hide,
		stay,
		move,
	}

	[SerializeField]
	private Animator		animator;
	[SerializeField]
	private SpriteRenderer	unit_sprite;
	[SerializeField]
	private TextMesh		unit_name;
	private ECond			cond	= ECond.hide;
	private bool			unit_show	= true;

	public bool UnitShow {
		set {
			unit_show			= value;
			unit_sprite.enabled	= value;
			unit_name.gameObject.SetActive( value );
		}
	}

	/// <summary>
	/// The enemy that comes out next; null when none is left.
	/// </summary>
	public void setNextEnemyData( CharaParameter cp ) {
		if( cp == null ) {
			unit_sprite.sprite	= null;
			unit_name.text		= "";
			return;
		}
		ResUnitSprite sprite	= RuntimeData.GetUnitSprite( cp.mstUnit.Id );
		unit_sprite.sprite		= sprite != null ? sprite.Sprites[0] : null;
		unit_name.text			= cp.mstUnit.Name;
	}

	private void setCond( ECond value ) {
		cond	= value;
		gameObject.SetActive( value != ECond.hide );
		if( value != ECond.hide ) {
			animator.Play( value.ToString() );
		}
	}

	public void condStay() {
		setCond( ECond.stay );
		UnitShow	= unit_show;
	}

	public void condMove() {
		setCond( ECond.move );
	}

	public void condHide() {
		setCond( ECond.hide );
	}

	public bool isEnd {
		get { return cond == ECond.move && animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime >= 1f; }
	}

	public void GameOverReset() {
		setNextEnemyData( null );
		condHide();
	}
}
