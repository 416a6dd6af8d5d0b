using UnityEngine;

/// <summary>
/// A number on the battle screen that counts up or down to the value that it is given, a step a
/// frame, so that a change is seen happening; val is what it shows now.
/// </summary>
public class ShowValueNumberPrefab : MonoBehaviour {
	[SerializeField]
	private TextMesh	value_text;
	private int			target;
	private int			show_val;

	public int val {
		get { return show_val; }
	}

	public void ValueChange( int value ) {
		target	= value;
	}

	private void Update() {
		if( show_val == target ) {
			return;
		}
		//	差の1割ずつ（最低1）近づける
		int step	= Mathf.Max( 1, Mathf.Abs( target - show_val ) / 10 );
		show_val	+= target > show_val ? Mathf.Min( step, target - show_val ) : -Mathf.Min( step, show_val - target );
		value_text.text	= show_val.ToString();
	}
}
