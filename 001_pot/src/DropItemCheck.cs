using UnityEngine;

/// <summary>
/// A treasure chest icon of the status pane with the number of such chests won; the icon plays
/// its get animation when the number rises.
/// </summary>
public class DropItemCheck : MonoBehaviour {
	[SerializeField]
	private TextMesh	value_text;
	[SerializeField]
	private Animator	animator;
	private int			value	= -1;

	public void ValCheck( int val ) {
		if( value == val ) {
			return;
		}
		if( value >= 0 && val > value ) {
			animator.Play( "get" );
		}
		value			= val;
		value_text.text	= val.ToString();
	}
}
