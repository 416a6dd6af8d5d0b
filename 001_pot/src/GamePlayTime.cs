using UnityEngine;

/// <summary>
/// How long the battle has been played, in game time: it runs while the battle runs and is shown
/// as minutes and seconds.
/// </summary>
public class GamePlayTime : MonoBehaviour {
	[SerializeField]
	private TextMesh	time_text;
	private float		play_time;

	public float PlayTime {
		get { return play_time; }
	}

	public void Init() {
		play_time	= 0f;
		show();
	}

	public void doUpdate() {
		play_time	+= Time.deltaTime;
		show();
	}

	private void show() {
		int sec			= ( int )play_time;
		time_text.text	= string.Format( "{0:00}:{1:00}", sec / 60, sec % 60 );
	}
}
