using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A frame of the result screen that shows what a battle gave: the subclass fills acqData with
/// transparent prefabs made from basePrefab, and ShowMain fades them in one after another.
/// </summary>
public class BaseAcquire : MonoBehaviour {

	[SerializeField]
	protected GameObject basePrefab;

	protected List<BaseAcquirePrefab> acqData = new List<BaseAcquirePrefab>();

	// 一つを表示しきるまでの時間
	const float FADE_TIME = 0.3f;

	private int show_num = 0;
	private float alpha = 0.0f;

	/// <summary>
	/// Called each frame: fades in the next prefab; true once every one is shown.
	/// </summary>
	public bool ShowMain() {
		if (show_num >= acqData.Count) {
			return true;
		}
		alpha += Time.deltaTime / FADE_TIME;
		if (alpha < 1.0f) {
			acqData[show_num].Transparency(alpha);
			return false;
		}
		acqData[show_num].Transparency(1.0f);
		alpha = 0.0f;
		show_num++;
		return show_num >= acqData.Count;
	}

	public void Hidden() {
		gameObject.SetActive(false);
	}
}
