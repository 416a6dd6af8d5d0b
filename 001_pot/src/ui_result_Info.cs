using UnityEngine;

/// <summary>
/// The information pane of the result screen: the stage and map names, the coins and the
/// experience that the clear gave (counted up by the screen), the experience gauge and the bonus
/// notice for the achievements.
/// </summary>
public class ui_result_Info : CommonDialog {

	[SerializeField]
	private SpriteRenderer stage_name;
	[SerializeField]
	private SpriteRenderer map_name;
	[SerializeField]
	private TextMesh coin_text;
	[SerializeField]
	private TextMesh exp_text;
	[SerializeField]
	private TextMesh next_exp_text;
	[SerializeField]
	private BarGage exp_bar;
	[SerializeField]
	private GameObject result_bonus;

	public SpriteRenderer StageName { get { return stage_name; } }
	public SpriteRenderer MapName { get { return map_name; } }
	public TextMesh CoinText { get { return coin_text; } }
	public TextMesh ExpText { get { return exp_text; } }
	public TextMesh NextExpText { get { return next_exp_text; } }
	public BarGage ExpBar { get { return exp_bar; } }

	protected override void onStart() {
		result_bonus.SetActive(false);
	}

	public void CoinTextShow() {
		coin_text.gameObject.SetActive(true);
	}

	public void CoinTextHide() {
		coin_text.gameObject.SetActive(false);
	}

	/// <summary>
	/// The gained experience and what the next rank still needs are shown and hidden together.
	/// </summary>
	public void ExpTextShow() {
		exp_text.gameObject.SetActive(true);
		next_exp_text.gameObject.SetActive(true);
	}

	public void ExpTextHide() {
		exp_text.gameObject.SetActive(false);
		next_exp_text.gameObject.SetActive(false);
	}

	/// <summary>
	/// The notice that the achievements raised the coins, hidden until the screen shows it.
	/// </summary>
	public void ResultBounsDailogShow() {
		result_bonus.SetActive(true);
	}
}
