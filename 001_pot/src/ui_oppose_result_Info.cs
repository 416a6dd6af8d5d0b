/*
 * Holds the result panel's number displays and places each count's suffix sprite just after its
 * left-anchored number.
 */
using UnityEngine;

public class ui_oppose_result_Info : MonoBehaviour {

	public headerNum	gp_text;
	public headerNum	continuity_win;
	public headerNum	total_win;
	public SpriteRenderer	map_name;
	[SerializeField] private SpriteRenderer	beContinuityWin;
	[SerializeField] private SpriteRenderer	beTotalWin;

	/// <summary>
	/// The number is set first so that RightWidthPos reflects its width; only x moves, and the
	/// sprite keeps its y and z.
	/// </summary>
	public void ContinuityWinSetValue(int num)
	{
		continuity_win.setValue( num, headerNum.Anchor.left );
		Vector3 vec = beContinuityWin.transform.localPosition;
		vec.x = continuity_win.RightWidthPos;
		beContinuityWin.transform.localPosition = vec;
	}
	
	public void TotalWinSetValue(int num)
	{
		total_win.setValue( num, headerNum.Anchor.left );
		
		Vector3 vec = beTotalWin.transform.localPosition;
		vec.x = total_win.RightWidthPos;
		beTotalWin.transform.localPosition = vec;
	}
	
}
