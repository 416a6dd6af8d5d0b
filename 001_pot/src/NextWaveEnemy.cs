using UnityEngine;

/// <summary>
/// The wave counter of the status pane: the wave that is coming out of how many, and while the
/// next wave waits (PointShow), the seconds until it comes.
/// </summary>
public class NextWaveEnemy : MonoBehaviour {
	[SerializeField]
	private TextMesh	wave_text;
	[SerializeField]
	private TextMesh	time_text;
	[SerializeField]
	private GameObject	point;
	private int			wave_max;
	private float		count_time;

	public void Init( int wave_max ) {
		this.wave_max	= wave_max;
		NowWaveChange( 0 );
		PointShow		= false;
	}

	public void NowWaveChange( int wave ) {
		wave_text.text	= string.Format( "{0}/{1}", wave, wave_max );
	}

	public bool PointShow {
		set { point.SetActive( value ); }
	}

	/// <summary>
	/// The next wave comes in that many seconds.
	/// </summary>
	public void CountReset( float time ) {
		count_time		= time;
		time_text.text	= Mathf.CeilToInt( time ).ToString();
	}

	/// <summary>
	/// The seconds that have passed of the wait.
	/// </summary>
	public void TimePointUpdate( float elapsed ) {
		time_text.text	= Mathf.CeilToInt( Mathf.Max( 0f, count_time - elapsed ) ).ToString();
	}
}
