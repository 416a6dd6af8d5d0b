using UnityEngine;

/// <summary>
/// The map captions' places of a stage's map select and the dotted path that joins them, one
/// prefab for each number of maps. dots[i] is the path that leads to map i; MapHide hides the path
/// from a map on, so that it ends at the last map that is open.
/// </summary>
public class MapDotSet : MonoBehaviour {

	[SerializeField]
	private Transform[] base_points;
	[SerializeField]
	private GameObject[] dots;

	public static MapDotSet show(GameObject prefab) {
		GameObject obj = Instantiate(prefab) as GameObject;
		return obj.GetComponent<MapDotSet>();
	}

	public Transform getBasePoint(int index) {
		return base_points[index];
	}

	public void MapHide(int index) {
		for (int i = index; i < dots.Length; i++) {
			dots[i].SetActive(false);
		}
	}
}
