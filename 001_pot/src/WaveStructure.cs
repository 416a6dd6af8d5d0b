using System.Collections.Generic;

/// <summary>
/// A wave of enemies: the seconds before it comes (waveIntervalTime), how many come and which
/// (units), and whether the cells they come out of are marked beforehand. An enemy that stands on
/// the map from the start is a wave of its own (charaParam, at sortiePos).
/// </summary>
public class WaveStructure {
	public int					wave;
	public float				waveIntervalTime;
	public int					enemyNum;
	public List<CharaParameter>	units	= new List<CharaParameter>();
	public CharaParameter		charaParam;
	public Point2				sortiePos;
	public bool					SortieMarkShow	= true;
}
