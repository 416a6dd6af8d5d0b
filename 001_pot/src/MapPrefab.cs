using UnityEngine;

/// <summary>
/// A place of the battle map that the finger acts on: a cell where dolls are put or treasure
/// lies, with the frame shown on it while a doll or an item that can go there is held, or the
/// place of the hand where a held doll is withdrawn (HandDrop).
/// </summary>
public class MapPrefab : MonoBehaviour {
	public MapConst.PlaceKind	placeKind;
	public Point2				point;
	[SerializeField]
	private GameObject			frame;

	/// <summary>
	/// Shows the frame: highlighted (wide) where the held doll would go.
	/// </summary>
	public void FrameShow( bool show, bool focus ) {
		frame.SetActive( show );
		if( show ) {
			DollSetPrefab doll_set	= frame.GetComponent<DollSetPrefab>();
			doll_set.AnimeState		= focus ? DollSetPrefab.eStatus.wide_stay : DollSetPrefab.eStatus.stay;
		}
	}
}
