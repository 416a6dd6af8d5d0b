/*
 * Animates an experience gauge filling toward a target and rolling over at full for each level
 * gained. The constructor takes the amount to add in whole gauges (upGauge) and sets a speed. Each
 * doUpdate then moves surplus_exp into the bar, calls onLevelUpEvent at each rollover to get the
 * next level's size, polls onLevelUpEffectEvent while it returns true, and calls onEndEvent on
 * every call once nothing remains. Skip jumps straight to the final values.
 */
using UnityEngine;

public class GaugeRise {

	//ゲージと増減値と上がる速さ
	BarGage exp_bar;
	headerNum exp_text;
	headerNum get_exp_text;
	TextMesh exp_textMesh;
	TextMesh get_exp_textMesh;

	int base_exp;
	int next_exp;
	int result_exp;
	int get_exp;
	int add_exp;
	float surplus_exp;
	float surplus_exp_start;
	float gauge_speed = 1f;
	int levelUp_num;
	bool unit_levelUp;

	public delegate bool LevelUpEffect();
	public delegate void EndEvent();
	public LevelUpEffect onLevelUpEffectEvent;
	public EndEvent onEndEvent;
	public delegate int LevelUpEvent();
	public LevelUpEvent onLevelUpEvent;

	//レベルアップ演出が終わるまで待つ
	bool levelUpWait;
	public bool LevelUpWait
	{
		set
		{
			levelUpWait = value;
		}
	}

	public GaugeRise( 
		float upGauge ,int nextExp ,int resultExp,	//現在のレベルにいたるまでの必要経験値、次のレベルまでの必要経験値(最終レベルなら0),到達予定の経験値
		BarGage		expBar ,
		headerNum	expText = null,
		TextMesh	expTextMesh = null,
		headerNum	getExpText = null,
		TextMesh	getExpTextMesh = null,
		int			getExp = 0)				//ゲージリセットから見た場合の取得経験値
	{

		next_exp = nextExp;
		result_exp = resultExp;
		surplus_exp = upGauge;
		surplus_exp_start = expBar.value;
		get_exp = getExp;

		exp_bar = expBar;
		exp_text = expText;
		exp_textMesh = expTextMesh;
		get_exp_text = getExpText;
		get_exp_textMesh = getExpTextMesh;

		// Speed grows 0.25 per whole gauge and is capped at 2: upGauge 2.6 gives two levels and
		// speed 1.5.
		levelUp_num = (int)surplus_exp;
		for (int i = 0; i < levelUp_num; ++i)
		{
			gauge_speed += 0.25f;
		}
		if (gauge_speed >= 2f) gauge_speed = 2f;
	}

	public void doUpdate()
	{
		if (unit_levelUp)
		{
			unit_levelUp = onLevelUpEffectEvent();
			// While LevelUpWait is true, nothing fills, but the effect delegate is still polled
			// each frame.
			if (levelUpWait) return;
		}

		if (surplus_exp <= 0) {
			//経験値が残っていなければ抜ける
			onEndEvent();
		}
		else
		{
			float value = Time.deltaTime * gauge_speed;
			if (surplus_exp > value) surplus_exp -= value;
			else
			{
				//ゲージを超える時はちぎる
				value = surplus_exp;
				// On the last step with a level still pending, the bar is topped up to exactly 1
				// so the rollover below fires.
				if (levelUp_num >= 1) value = 1f - exp_bar.value;
				surplus_exp = 0;
			}

			//各ゼージに反映させる
			exp_bar.value += value;

			//テキストは他と同様、差分を載せて数値を変更する
			add_exp = (int)(next_exp * (exp_bar.value - surplus_exp_start));

			if (exp_bar.value >= 1.0f)
			{
				//余剰分を取っておいて繰り上がり分のパラメータを初期化する
				levelUp_num--;
				// Overflow carries over, so a bar at 1.1 returns 0.1 to surplus.
				surplus_exp += (exp_bar.value - 1.0f);
				exp_bar.value = 0f;
				surplus_exp_start = 0f;

				//レベルアップ演出フラグを立てる
				unit_levelUp = true;
				base_exp += next_exp;
				add_exp = 0;

				//次のレベルの最大値、繰り上がり分を引いた値が更新される
				next_exp = onLevelUpEvent();
				setTextValue(next_exp);
				if (next_exp <= 0) {
					//最大値まで行っていれば取り止め
					unit_levelUp = false;
					setTextValue(0);
					surplus_exp = 0;
					add_exp = 0;
					exp_bar.value = 1.0f;
					return;
				}
            }
			else
			{
                setTextValue((int)(next_exp * (1.0f - exp_bar.value)));
			}
			if (get_exp_text != null)
			{
				get_exp_text.setValue(base_exp + add_exp);
			}
			if (get_exp_textMesh != null)
			{
				get_exp_textMesh.text = (base_exp + add_exp).ToString("#,0");
			}

			//ゲージの描画を終了したら正確な値と獲得値に収束させる
			if ( surplus_exp <= 0)
            {
				setTextValue(result_exp);
				if (get_exp_text != null) { get_exp_text.setValue(get_exp); }
				if (get_exp_textMesh != null)
				{
					get_exp_textMesh.text = get_exp.ToString("#,0");
				}
            }

        }
	}

	public void Skip()
	{
		// With a bar of 0.5 and a surplus of 1.7, the loop runs twice (sums 2.2, then 1.2),
		// leaving a surplus of -0.3 and a final bar of 0.2.
		while (surplus_exp + exp_bar.value > 1.0f)
		{
			surplus_exp -= 1;
			onLevelUpEvent();
			unit_levelUp = true;
		}
		//正確な値とゲージに収束させる
		exp_bar.value += surplus_exp;
		surplus_exp = 0;
		setTextValue(result_exp);
		if (get_exp_text != null) { get_exp_text.setValue(get_exp); }
		if (get_exp_textMesh != null)
		{
			get_exp_textMesh.text = get_exp.ToString("#,0");
		}
	}

	void setTextValue(int value)
	{
		if (exp_text != null) { exp_text.setValue(value); }
		if (exp_textMesh != null)
		{
			exp_textMesh.text = value.ToString("#,0");
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
