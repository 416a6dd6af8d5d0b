using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The achievements of a cleared map on the result screen: one bar for each of the three
/// conditions, whose stars light up one after another for the conditions that were met, and the
/// coins that the clear gave. NextFlag tells that every bar has been shown; skip shows them all at
/// once.
/// </summary>
public class AchievementDialog : CommonDialog {

	[SerializeField]
	private GameObject barPrefab;
	[SerializeField]
	private Transform bar_origin;
	[SerializeField]
	private TextMesh coin_text;

	// 表示バーの間隔と、星が一つ点くまでの時間
	const float BAR_DISTANCE = 3.0f;
	const float STAR_DELAY = 0.4f;

	private List<AchievementBar> bar_list = new List<AchievementBar>();
	private bool[] achievement;
	private int shown_num = 0;
	private bool next_flag = false;

	public bool NextFlag {
		get { return next_flag; }
	}

	public static AchievementDialog show(GameObject prefab, bool[] achievement, int reward_coin) {
		GameObject obj = GameObject.Instantiate(prefab) as GameObject;
		AchievementDialog dlg = obj.GetComponent<AchievementDialog>();
		dlg.Init(achievement, reward_coin);
		return dlg;
	}

	public void Init(bool[] achievement, int reward_coin) {
		string[] achievementStr = {
			pot.MstData.LibraryTextData["acm-1"],
			pot.MstData.LibraryTextData["acm-2"],
			pot.MstData.LibraryTextData["acm-3"],
		};
		this.achievement = achievement;

		for (int i = 0; i < achievementStr.Length; i++) {
			AchievementBar bar = AchievementBar.show(barPrefab);
			bar.Text.text = achievementStr[i];
			bar.Star.enabled = false;
			bar.transform.parent = bar_origin;
			bar.transform.localPosition = new Vector3(0, -BAR_DISTANCE * i, 0);
			GameObjectCommon.ChildLayerUnifyAll(bar.gameObject, gameObject.layer);
			bar_list.Add(bar);
		}
		coin_text.text = reward_coin.ToString("#,0");
	}

	protected override void onStart() {
		StartCoroutine(StarShow());
	}

	IEnumerator StarShow() {
		while (!next_flag) {
			yield return new WaitForSeconds(STAR_DELAY);
			ShowNext();
		}
	}

	// 次のバーの星を点ける（達成した条件のみ）
	private void ShowNext() {
		if (shown_num < bar_list.Count) {
			bar_list[shown_num].Star.enabled = achievement != null && shown_num < achievement.Length && achievement[shown_num];
			shown_num++;
		}
		if (shown_num >= bar_list.Count) {
			next_flag = true;
		}
	}

	/// <summary>
	/// Lights the rest of the stars at once.
	/// </summary>
	public void skip() {
		while (!next_flag) {
			ShowNext();
		}
	}
}
