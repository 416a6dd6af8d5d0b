using UnityEngine;

/// <summary>
/// The battle's speed: each change steps to the next speed (normal, double) and back, by the
/// engine's time scale.
/// </summary>
public class GameSpeedManager : MonoBehaviour {
	private static readonly float[]	speeds	= { 1f, 2f };

	[SerializeField]
	private TextMesh	speed_text;
	private int			speed_index;

	public void Init() {
		SpeedReset();
	}

	public void SpeedChange() {
		speed_index		= ( speed_index + 1 ) % speeds.Length;
		apply();
	}

	public void SpeedReset() {
		speed_index		= 0;
		apply();
	}

	private void apply() {
		Time.timeScale	= speeds[speed_index];
		speed_text.text	= string.Format( "x{0}", speeds[speed_index] );
	}
}
