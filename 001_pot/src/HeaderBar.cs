/*
 * Shows the player's name, rank, coin and stone counts and stamina gauge from pot.UsrData.Status,
 * rewriting them every frame once the phase is stay. Coin and Stone write through to the user
 * status and then refresh their labels. CoinText and StoneText only change what is displayed.
 * During the tutorial, tutorialRefresh picks the shown currency values instead of the real ones.
 * LayerDown moves the whole hierarchy to another layer, remembering the original layer on its
 * first call, and LayerUp puts it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeaderBar : MonoBehaviour
{
    enum ePhase
    {
        _none,

        init,           //!< 初期化
        stay,           //!< 待機中
    }

    /// <summary>
    /// Starts at init, but the first Update only moves to stay without calling init(), so the
    /// labels are first filled by the stay branch unless onInit ran earlier.
    /// </summary>
    ePhase phase = ePhase.init;

    [SerializeField] TextMesh labelPlayerName = null;
    [SerializeField] TextMesh labelRank = null;
    [SerializeField] headerNum labelCoin = null;
    [SerializeField] headerNum labelStone = null;

    [SerializeField] BarGage gaugeExp = null;
    [SerializeField] BarGage gaugeStamina = null;

    [SerializeField] number_3 rankLavel = null;

    /// <summary>
    /// Direct children keyed by name, filled once in Start; a second child with a name already
    /// present makes Dictionary.Add throw.
    /// </summary>
    Dictionary<string, GameObject> items = new Dictionary<string, GameObject>();

    public BarGage GaugeExp
    {
        get { return gaugeExp; }
    }
    public BarGage GaugeStamina
    {
        get { return gaugeStamina; }
    }
    public int Stamina
    {
        // Reads and writes the user status directly; the stamina gauge is redrawn from
        // StaminaRatio in Update, not from this setter.
        get { return pot.UsrData.Status.Stamina; }
        set { pot.UsrData.Status.Stamina = value; }
    }
    public string PlayerName
    {
        get { return labelPlayerName.GetComponent<TextMesh>().text; }
        set { labelPlayerName.GetComponent<TextMesh>().text = value; }
    }
    public int Rank
    {
        get { return rankLavel.value; }
        set { rankLavel.value = value; }
    }
    /// <summary>
    /// Display only: the digit count is the length of the decimal text of the coin limit, so a
    /// limit of 9999999 gives 7 digits.
    /// </summary>
    public int CoinText
    {
        get { return labelCoin.value; }
        set { labelCoin.setValue(value, pot.MstData.LibraryLimitData.Get(pot.LimitType.coin).ToString().Length, true); }
    }
    /// <summary>
    /// Saves to the user status first and then displays the stored value, so the label matches what
    /// was saved.
    /// </summary>
    public int Coin
    {
        get { return pot.UsrData.Status.Coin;}
        set {
            pot.UsrData.Status.Coin = value;
            this.CoinText = pot.UsrData.Status.Coin;
        }
    }
    public int StoneText
    {
        get { return labelStone.value; }
        set { labelStone.setValue(value, pot.MstData.LibraryLimitData.Get(pot.LimitType.stone).ToString().Length, true); }
    }
    public int Stone
    {
        get { return pot.UsrData.Status.Stone; }
        set {
            pot.UsrData.Status.Stone = value;
            this.StoneText = pot.UsrData.Status.Stone;
        }
    }

    /// <summary>
    /// Fills every label once and restores the saved layer, then enters stay so Update keeps the
    /// labels current.
    /// </summary>
    internal void onInit()
    {   // 外部初期化コールバック
        init();

        phase = ePhase.stay;
    }

    // Use this for initialization
    void Start()
    {
        // Only direct children are collected, not deeper descendants.
        for (int i = 0; i < transform.childCount; ++i) {
            GameObject child = transform.GetChild(i).gameObject;
            items.Add(child.name, child);
        }
    }

    // Update is called once per frame
    void Update()
    {
        switch (phase) {
        case ePhase.init:
            phase = ePhase.stay;
            break;

        // Polled every frame, so changes to the user status made anywhere show up here without a
        // callback.
        case ePhase.stay:
            labelPlayerName.text = pot.UsrData.Status.PlayerName;
            rankLavel.value = pot.UsrData.Status.Rank;
            // In the tutorial the coin and stone labels come from tutorialRefresh instead of the
            // real balances.
            if (pot.UsrData.LocalSettings.isTutorial) {
                this.tutorialRefresh();
            } else {
                this.CoinText = pot.UsrData.Status.Coin;
                this.StoneText = pot.UsrData.Status.Stone;
            }
            gaugeStamina.value = pot.UsrData.Status.StaminaRatio;
            break;
        }
    }

    /// <summary>
    /// 初期化.
    /// </summary>
    void init()
    {
        labelPlayerName.text = pot.UsrData.Status.PlayerName;
        rankLavel.value = pot.UsrData.Status.Rank;
        if (pot.UsrData.LocalSettings.isTutorial) {
            this.tutorialRefresh();
        } else {
            this.CoinText = pot.UsrData.Status.Coin;
            this.StoneText = pot.UsrData.Status.Stone;
        }
        gaugeStamina.value = pot.UsrData.Status.StaminaRatio;

        // Has an effect only after LayerDown has saved the original layer; before that base_layer
        // is -99.
        this.LayerUp();
    }

    /// <summary>
    /// 状態を更新.
    /// </summary>
    internal void refresh()
    {   // 上に戻った時にコールバック
        labelPlayerName.text = pot.UsrData.Status.PlayerName;
        rankLavel.value = pot.UsrData.Status.Rank;
        this.CoinText = pot.UsrData.Status.Coin;
        if (pot.UsrData.LocalSettings.isTutorial) {
            this.tutorialRefresh();
        } else {
            this.CoinText = pot.UsrData.Status.Coin;
            this.StoneText = pot.UsrData.Status.Stone;
        }
        gaugeStamina.value = pot.UsrData.Status.StaminaRatio;
    }

    public void show()
    {
        this.gameObject.SetActive(true);
    }

    public void hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// -99 means no layer saved yet; LayerDown stores the object's layer on its first call only, so
    /// repeated LayerDown calls still keep the original for LayerUp.
    /// </summary>
    int base_layer = -99;
    /// <summary>
    /// 카메라 시점이 위에 왔을 때
    /// 맨 앞에 레이어가 겹치도록 하기 위해 사용하는 함수
    /// </summary>
    public void LayerUp()
    {
        if (this.base_layer >= 0) {
            setLayer(gameObject, base_layer);
        }
    }
    /// <summary>
    /// 카메라 시점이 아래에 왔을 때
    /// 맨 앞에 레이어가 겹치지 않도록 하기 위해 카메라와 무관한 레이어로 변경
    /// </summary>
    public void LayerDown(int layer)
    {
        if (this.base_layer < 0) {
            this.base_layer = gameObject.layer;
        }
        setLayer(gameObject, layer);
    }

    /// <summary>
    /// 레이어 변경(재귀 버전)
    /// </summary>
    /// <param name="gameObject"></param>
    /// <param name="layer"></param>
    private void setLayer(GameObject gameObject, int layer)
    {
        // Sets this object and then recurses into each child, so every descendant ends up on the
        // same layer.
        gameObject.layer = layer;

        for (int j = 0; j < gameObject.transform.childCount; ++j) {
            this.setLayer(gameObject.transform.GetChild(j).gameObject, layer);
        }
    }


    // チュートリアル用ヘッダバー処理
    #region 튜토리얼 처리
    bool keepFlag;
    /// <summary>
    /// Guards the PlayerPrefs read so SkipTutorial is fetched only the first time step 6 is seen by
    /// this instance; until then skipFlag stays 0.
    /// </summary>
    bool skipFlagGet = false;
    int skipFlag;
    #region _튜토리얼 처리
    void tutorialRefresh()
    {
        if (pot.UsrData.LocalSettings.isTutorial) {
            if (pot.UsrData.LocalSettings.TutorialStep == 1) {
                // keepFlag is cleared at step 1 and set at step 6; in other steps it keeps its
                // last value, so steps after 6 still see it set.
                keepFlag = false;
            }
            if (pot.UsrData.LocalSettings.TutorialStep == 6) {
                keepFlag = true;
                if (!skipFlagGet) {
                    skipFlagGet = true;
                    skipFlag = PlayerPrefs.GetInt("SkipTutorial", 0);
                }
            }
            // With both TutorialFirst and the skip flag nonzero, the real balances are shown and
            // none of the adjustments below apply.
            if (pot.UsrData.LocalSettings.TutorialFirst != 0 && skipFlag != 0) {
                this.CoinText = pot.UsrData.Status.Coin;
                this.StoneText = pot.UsrData.Status.Stone;
                return;
            }
            if (pot.UsrData.LocalSettings.TutorialFirst == 0) {
                this.CoinText = pot.UsrData.Status.Coin;
            }
            else if (keepFlag) {
                this.CoinText = pot.UsrData.Status.Coin - 1200;
            }
            else if (pot.UsrData.LocalSettings.TutorialStep > 3 || (pot.UsrData.LocalSettings.TutorialStep == 3 && pot.UsrData.LocalSettings.TutorialStep2 > 6)) {
                // Reached from step 4 on, or in step 3 once TutorialStep2 is above 6; for example
                // a stored coin of 5000 is shown as 3800.
                this.CoinText = pot.UsrData.Status.Coin - 1200;
            } else {
                this.CoinText = pot.UsrData.Status.Coin;
            }
            //主人公の名前が決まっていれば引き戻しがストーン
            if (pot.UsrData.LocalSettings.TutorialFirst == 0) {
                this.StoneText = pot.UsrData.Status.Stone;
            } else if (keepFlag) {
                // With keepFlag set, the stone label is fixed at 6 whatever the step.
                this.StoneText = 6;
            } else if (pot.UsrData.LocalSettings.TutorialStep < 2) {
                // Without keepFlag the shown stones follow the step: step 1 or below shows 0, step
                // 2 shows 1, and so on up to step 5 showing 4; step 6 or higher leaves the label
                // as it was.
                this.StoneText = 0;
            } else if (pot.UsrData.LocalSettings.TutorialStep < 3) {
                this.StoneText = 1;
            } else if (pot.UsrData.LocalSettings.TutorialStep < 4) {
                this.StoneText = 2;
            } else if (pot.UsrData.LocalSettings.TutorialStep < 5) {
                this.StoneText = 3;
            } else if (pot.UsrData.LocalSettings.TutorialStep < 6) {
                this.StoneText = 4;
            }
        }
    }
    #endregion
    #endregion
}
