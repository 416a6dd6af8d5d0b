using UnityEngine;

/// <summary>
/// Measures real time (not scaled by the game speed) from StartRealtime: ForwardRealtimeChk is
/// true once chkTime milliseconds have passed.
/// </summary>
public class MeasureTimeStructure {
	//	計測時間（ミリ秒）
	public float	chkTime;
	private float	start_time;

	public void StartRealtime() {
		start_time	= Time.realtimeSinceStartup;
	}

	public bool ForwardRealtimeChk() {
		return ( Time.realtimeSinceStartup - start_time ) * 1000f >= chkTime;
	}
}
