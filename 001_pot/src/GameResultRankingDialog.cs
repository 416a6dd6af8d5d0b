using UnityEngine;

/// <summary>
/// The ranking values of a ranking quest on the result screen: the damage and the cost of this
/// game, each beside the value that counts for the ranking.
/// </summary>
public class GameResultRankingDialog : CommonDialog {

	[SerializeField]
	private TextMesh total_damage;
	[SerializeField]
	private TextMesh ranking_damage;
	[SerializeField]
	private TextMesh total_cost;
	[SerializeField]
	private TextMesh ranking_cost;

	public static GameResultRankingDialog show(GameObject prefab, int totalDamage, int rankingDamage, int totalCost, int rankingCost) {
		GameObject obj = GameObject.Instantiate(prefab) as GameObject;
		GameResultRankingDialog dlg = obj.GetComponent<GameResultRankingDialog>();
		dlg.total_damage.text = totalDamage.ToString("#,0");
		dlg.ranking_damage.text = rankingDamage.ToString("#,0");
		dlg.total_cost.text = totalCost.ToString("#,0");
		dlg.ranking_cost.text = rankingCost.ToString("#,0");
		return dlg;
	}
}
