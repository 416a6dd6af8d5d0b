/*
 * Builds a row of page dots and marks the current one; init must run first, because the page
 * setter indexes the points array it creates.
 */
using UnityEngine;

/// <summary>
/// ページ総数とその先頭にスタック用意
/// </summary>
public class pages : MonoBehaviour {
	[SerializeField]
	GameObject pageMarkPrefab;
	page_point[] points;
	
	int _page;
	int _page_max = 1;
	public int page {
		set {
			// Indices wrap by page count, so with 3 pages, page 4 marks dot 1.
			if ( _page_max > 0 ) {
				points[_page % _page_max].isMarked = false;
				points[value % _page_max].isMarked = true;
			}
			_page = value;
		}
		get {
			return _page;
		}
	}
	
	/// <summary>
	/// ページを初期化
	/// </summary>
	/// <param name="page_max">Page max.</param>
	public void init(int page_max) {
		_page_max = page_max;
		// page mark
		points = new page_point[page_max];
		Vector3 pos = Vector3.zero;
		// Dots are 2 units apart and centred, so 3 pages sit at -2, 0 and 2.
		pos.x = -((page_max - 1) * 2) / 2f;
		for(int i=0; i<page_max; i++) {
			GameObject page = Instantiate(pageMarkPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			page.transform.parent = transform;
			page.transform.localPosition = pos;
			points[i] = page.GetComponent<page_point>();
			pos.x += 2;
		}
	}
}
