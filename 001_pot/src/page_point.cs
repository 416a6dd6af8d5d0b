/*
 * A page indicator dot: setting isMarked swaps the object's SpriteRenderer between the on and off
 * sprites.
 */
using UnityEngine;

/// <summary>
/// 現在のページ設定
/// </summary>
public class page_point : MonoBehaviour {
	[SerializeField]
	Sprite spriteOn;
	[SerializeField]
	Sprite spriteOff;
	bool marked;
	
	public bool isMarked {
		set {
			marked = value;
			if(marked)
				gameObject.GetComponent<SpriteRenderer>().sprite = spriteOn;
			else
				gameObject.GetComponent<SpriteRenderer>().sprite = spriteOff;

		}
		get {
			return marked;
		}
	}
}
