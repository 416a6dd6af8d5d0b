/*
 * Runs a numbered tutorial sequence in a Unity scene. On each doUpdate call, the current phase
 * picks a per-step handler, and most handlers bind a tap target to StepAdd, so a tap advances the
 * phase. StepAdd and StepBack move the phase through NextStep or BackStep, rebuild the pointing
 * arrow and finger dialogs for the new phase, then pass the phase to the shared static MainUpdate
 * object. The public StepNInit methods set what a step shows: tutorial text, the princess panel
 * and face, the unit object, tap pictures and one mask pattern. Start must run first, because it
 * looks up every child object those methods toggle.
 */
using UnityEngine;

public class newtutorial_2_1 : MonoBehaviour
{
    /// <summary>
    /// The numeric order of these values matters. NextStep and BackStep move between phases by
    /// adding or subtracting one on the underlying int. Inserting or reordering a value therefore
    /// shifts every later step's handler, arrow and finger lookup.
    /// </summary>
    public enum TutorialPhase
    {
        //未初期化状態
        init,

        //プリンセスが話しかける。　
        step1,

        //ホームボタンを押す。　
        step2,

        //プリンセスが話しかける。（２回目）　
        step3,

        //プリンセスが話しかける。（３回目）　
        step4,

        //ユニット欄のモンスターを押す　
        step5,

        //移動できない旨の警告　
        step6,

        //移動する旨をプリンセスが伝える　
        step7,

        //ユニット欄のモンスターを押す　
        step8,

        //説明（初手で１体出てくるよみたいなやつ）　
        step9,

        //説明（デッキ操作の解説）　
        step10,

        //説明（デッキ操作の解説２）　
        step11,

        //説明（プリンセスの説明１）　
        step12,

        //説明（プリンセスの説明２）　 
        step13,

        //説明（プリンセスライフの解説）　
        step14,

        //ポーズのアイコン指差し
        step15,

        //説明（モンスター購入コストの解説）　
        step16,

        //モンスター購入の指差し(1番目のキャラクター)
        step17,

        //モンスター購入の指差し(2番目のキャラクター)　
        step18,

        //プリンセスが話しかける。
        step19,

        //モンスターがダメージを受けると赤くなる事の絵を出して欲しいです　
        step20,

        //プリンセスが話しかける。　
        step21,

        //２回目プリンセスが出現
        step22,

        //支援に数字がある事の絵を出して欲しいです　
        step23,

        //プリンセスが話しかける　
        step24,

        //指差し攻撃をタップして、回復させる
        step25,

        //指差し攻撃をタップして、回復させる（個別）
        step26,

        //プリンセスからの一言
        step27,

        //最後にプリンセスが出てきて、おめでとうムービーにつなげる
        step28,

        //チュートリアル終了
        step29,

        //プリンセスが話しかける
        step30,

        //プリンセスが話しかける（２回目）
        step31,

        //プリンセスが話しかける（３回目）
        step32,

        //relic_systemについて
        step33,

        step34,

        //プリンセスに戻る
        step35,

        //プリンセスに戻る(5章クリア後)
        step36,

        step37,

        step38,
    }

    [SerializeField]
    private GameObject arrowPrefab;

    [SerializeField]
    private GameObject fingerPrefab;

    /// <summary>
    /// Steps 33 and 34 index this array at 0 and 1. It must hold at least two controls, or those
    /// steps throw on access.
    /// </summary>
    [SerializeField]
    private Control[] tap_pictureObject;

    [SerializeField]
    private GameObject princessText;

    [SerializeField]
    private Control textArea;

    [SerializeField]
    private GameObject tutorialText;

    [SerializeField]
    private GameObject sankakuPrefab;

    [SerializeField]
    private GameObject mask;

    /// <summary>
    /// Static backing field, so every instance of this component sees the same value. Start only
    /// registers itself with MainUpdate when this is already non-null, and StepAdd and StepBack
    /// only report phase changes in that case.
    /// </summary>
    private static MainUpdate _main = null;
    public static MainUpdate MainUpdate
    {
        get { return _main; }
        set { _main = value; }
    }

    /// <summary>
    /// Arrow positions are local to this object's transform, because ArrowDialog parents the arrow
    /// here. ArrowPos maps each step to one of these, and every step it does not list gets
    /// NONE_ARROW_POS.
    /// </summary>
    private static readonly Vector3 NONE_ARROW_POS = new Vector3(-999, -999, -999);
    private static readonly Vector3 UNIT_WINDOW_ARROW_POS = new Vector3(-29.0f, -12.0f, -9.0f);
    private static readonly Vector3 ENEMY_POP_ARROW_POS = new Vector3(-20.0f, 14.0f, -9.0f);
    private static readonly Vector3 PRINCESS_ARROW_POS = new Vector3(-29.8f, 5.0f, -9.0f);
    private static readonly Vector3 LIFE_ARROW_POS = new Vector3(24.0f, 20.0f, -9.0f);
    private static readonly Vector3 PAUSE_ARROW_POS = new Vector3(24.0f, 1.0f, -9.0f);
    private static readonly Vector3 COST_ARROW_POS = new Vector3(12.0f, -8.0f, -9.0f);
    private static readonly Vector3 POS1_ARROW_POS = new Vector3(12.8f, 16.0f, -9.0f);
    private static readonly Vector3 POS2_ARROW_POS = new Vector3(8.4f, 11.0f, -9.0f);

    /// <summary>
    /// Kept between steps so that ArrowDialog and FingerDialog can reuse or destroy the current
    /// dialog, rather than stacking a new one on every step change.
    /// </summary>
    private CommonDialog arrow_dialog;
    private CommonDialog finger_dialog;

    private GameObject background;
    private GameObject face_0;
    private GameObject face_1;
    private GameObject face_2;
    private GameObject face_3;
    private GameObject face_4;

    /// <summary>
    /// Each field holds one child pattern of the mask object. maskEntry turns on exactly one of the
    /// eight and turns off the other seven.
    /// </summary>
    private GameObject mask2_3;
    private GameObject mask2_7;
    private GameObject mask2_8;
    private GameObject mask2_9;
    private GameObject mask2_10;
    private GameObject mask2_11;
    private GameObject mask2_15;
    private GameObject mask2_19;

    private GameObject unit;
    private GameObject princessMask;

    private GameObject sankakuObj;

    /// <summary>
    /// Finger animation state, read by doUpdate. The flag enables the animation, the time runs in a
    /// 0 to 2 second loop, and the add vector is the full offset the finger travels. All three are
    /// set by FingerDialog when it creates a finger.
    /// </summary>
    private bool finger_move_flag;
    private float finger_move_time;
    private Vector3 finger_move_add;

    /// <summary>
    /// Local positions for the finger dialog. FingerDialog compares only the x component against
    /// NONE_FINGER_POS.x to decide whether the finger animates.
    /// </summary>
    private static readonly Vector3 NONE_FINGER_POS = new Vector3(-999, -999, -999);
    private static readonly Vector3 POS1_FINGER_POS = new Vector3(-32.0f, -16.0f, -41.0f);
    private static readonly Vector3 POS2_FINGER_POS = new Vector3(-24.5f, -16.0f, -41.0f);

    /// <summary>
    /// Serialized so the current phase shows in the inspector. The Phase property and direct uses
    /// of this field in doUpdate read and write the same storage.
    /// </summary>
    [SerializeField]
    private TutorialPhase phase;

    public TutorialPhase Phase
    {
        get { return phase; }   //ゲッター
        set { phase = value; }   //セッター
    }
    //
    // Use this for initialization
    //

    void Start()
    {

        // GameObject.Find searches the whole scene by name and returns null when nothing matches.
        // The SetActive call would then throw, so a scene object named Background must exist and
        // be active when Start runs.
        background = GameObject.Find("Background");
        background.SetActive(false);

        // FindChild looks only at direct children by name. If any of these names is missing,
        // .gameObject on the null result throws and Start stops there, leaving later fields unset.
        GameObject tmp = princessText.transform.FindChild("new_tutorial_princess").gameObject;

        face_0 = tmp.transform.FindChild("face_0").gameObject;
        face_1 = tmp.transform.FindChild("face_1").gameObject;
        face_2 = tmp.transform.FindChild("face_2").gameObject;
        face_3 = tmp.transform.FindChild("face_3").gameObject;
        face_4 = tmp.transform.FindChild("face_4").gameObject;

        mask2_3 = mask.transform.FindChild("mask2_3").gameObject;
        mask2_7 = mask.transform.FindChild("mask2_7").gameObject;
        mask2_8 = mask.transform.FindChild("mask2_8").gameObject;
        mask2_9 = mask.transform.FindChild("mask2_9").gameObject;
        mask2_10 = mask.transform.FindChild("mask2_10").gameObject;
        mask2_11 = mask.transform.FindChild("mask2_11").gameObject;
        mask2_15 = mask.transform.FindChild("mask2_15").gameObject;
        mask2_19 = mask.transform.FindChild("mask2_19").gameObject;

        unit = princessText.transform.FindChild("unit").gameObject;
        unit.SetActive(false);

        princessMask = princessText.transform.FindChild("princess_back").gameObject;

        // Hides the princess panel until a StepNInit method calls princessOn.
        princessOff();

        // The marker is instantiated at the scene root rather than under this object. Destroying
        // this object therefore does not remove it, which is why SelfDestroy destroys it
        // separately.
        sankakuObj = Instantiate(sankakuPrefab) as GameObject;
        MessageSankaku sankaku = sankakuObj.GetComponent<MessageSankaku>();

        GameObject tmp2 = princessText.transform.FindChild("text_base").gameObject;
        sankaku.WindowPosSet(tmp2);

        if (MainUpdate != null)
        {
            // The global qualifier is needed because this class's own static property named
            // MainUpdate hides the MainUpdate type inside the class body.
            global::MainUpdate.tutorial_scene_2 = this;
            // Setting init here makes the next doUpdate call move straight to step1.
            Phase = TutorialPhase.init;
        }
    }

    /////////////////////////////////////
    // 明示的にチュートリアルスクリプトを自殺させる
    /////////////////////////////////////
    public void SelfDestroy()
    {
        // Destroys the instantiated marker first, since it is not a child of this object and would
        // otherwise stay in the scene after this object is gone.
        Destroy(sankakuObj);
        Destroy(this.gameObject);
    }

    /// <summary>
    /// The order matters. ArrowDialog must run before FingerDialog, because FingerDialog reads
    /// arrow_dialog's position to compute the finger's travel vector. MainUpdate is told about the
    /// phase only after both dialogs match it.
    /// </summary>
    public void StepAdd()
    {
        Phase = NextStep(Phase);

        ArrowDialog(Phase);
        FingerDialog(Phase);

        if (MainUpdate != null)
        {
            MainUpdate.Tutorial2_FunctionChangeStep(Phase);
        }
    }

    /// <summary>
    /// Every phase moves to the next int value except step34, which branches on a user setting.
    /// With TutorialFirst equal to 1 it goes to step35. Any other value jumps to step37, skipping
    /// step35 and step36.
    /// </summary>
    TutorialPhase NextStep(TutorialPhase phase)
    {
        int n = (int)phase;
        switch (phase)
        {
            case TutorialPhase.step34:
                if (pot.UsrData.LocalSettings.TutorialFirst == 1)
                {
                    n = (int)TutorialPhase.step35;
                }
                else
                {
                    n = (int)TutorialPhase.step37;
                }
                break;
            default:
                ++n;
                break;
        }
        return (TutorialPhase)n;
    }

    /// <summary>
    /// Mirrors StepAdd, with the same required order of arrow, then finger, then notifying
    /// MainUpdate, but it moves the phase back through BackStep.
    /// </summary>
    public void StepBack()
    {
        Phase = BackStep(Phase);

        ArrowDialog(Phase);
        FingerDialog(Phase);

        if (MainUpdate != null)
        {
            MainUpdate.Tutorial2_FunctionChangeStep(Phase);
        }
    }

    /// <summary>
    /// Always subtracts one with no special cases. So going back from step37 lands on step36, even
    /// if the forward path jumped from step34 straight to step37.
    /// </summary>
    TutorialPhase BackStep(TutorialPhase phase)
    {
        int n = (int)phase;
        switch (phase)
        {
            default:
                --n;
                break;
        }
        return (TutorialPhase)n;
    }

    /// <summary>
    /// Each call first advances the finger animation by Time.deltaTime, then runs the handler for
    /// the current phase. Because it uses deltaTime, it expects to be called once per frame.
    /// Handlers run on every call, not only when the phase changes.
    /// </summary>
    public void doUpdate()
    {
        if (finger_move_flag)
        {
            finger_move_time = finger_move_time + Time.deltaTime;
            // Clamping to exactly 2.0f lets the exact float equality test further down detect the
            // end of a loop reliably.
            if (finger_move_time >= 2.0f)
            {
                finger_move_time = 2.0f;
            }

            Vector3 finger_pos;
            // The finger follows a 2 second cycle. It holds at the start for 0.5 s, moves linearly
            // over 1 s, then holds at the end for 0.5 s. For example, at t = 1.0 the factor is
            // 0.5, so the finger sits halfway along finger_move_add.
            if (finger_move_time < 0.5f)
            {
                finger_pos = FingerPos(Phase);
            }
            else if (finger_move_time < 1.5f)
            {
                finger_pos = FingerPos(Phase) + finger_move_add*(finger_move_time - 0.5f);
            }
            else
            {
                finger_pos = FingerPos(Phase) + finger_move_add;
            }

            // The base position is recomputed from the current Phase on every call. If the phase
            // changed without FingerDialog running, the finger would animate from the new step's
            // position.
            finger_dialog.transform.localPosition = finger_pos;

            // Restarts the cycle from zero once the clamped end time is reached, so the animation
            // repeats as long as the flag stays set.
            if (finger_move_time == 2.0f)
            {
                finger_move_time = 0.0f;
            }
        }

        switch (phase)
        {
            case TutorialPhase.init:
                // Moves to step1 directly, without StepAdd. This transition therefore creates no
                // arrow or finger dialog and does not notify MainUpdate.
                Phase = TutorialPhase.step1;
                break;

            case TutorialPhase.step1:
                FunctionStep1();
                break;

            case TutorialPhase.step2:
                FunctionStep2();
                break;

            case TutorialPhase.step3:
                FunctionStep3();
                break;

            case TutorialPhase.step4:
                FunctionStep4();
                break;

            case TutorialPhase.step5:
                FunctionStep5();
                break;

            case TutorialPhase.step6:
                FunctionStep6();
                break;

            case TutorialPhase.step7:
                FunctionStep7();
                break;

            case TutorialPhase.step8:
                FunctionStep8();
                break;

            case TutorialPhase.step9:
                FunctionStep9();
                break;

            case TutorialPhase.step10:
                FunctionStep10();
                break;

            case TutorialPhase.step11:
                FunctionStep11();
                break;

            case TutorialPhase.step12:
                FunctionStep12();
                break;

            case TutorialPhase.step13:
                FunctionStep13();
                break;

            case TutorialPhase.step14:
                FunctionStep14();
                break;

            case TutorialPhase.step15:
                FunctionStep15();
                break;

            case TutorialPhase.step16:
                FunctionStep16();
                break;

            case TutorialPhase.step17:
                FunctionStep17();
                break;

            case TutorialPhase.step18:
                FunctionStep18();
                break;

            case TutorialPhase.step19:
                FunctionStep19();
                break;

            case TutorialPhase.step20:
                FunctionStep20();
                break;

            case TutorialPhase.step21:
                FunctionStep21();
                break;

            case TutorialPhase.step22:
                FunctionStep22();
                break;

            case TutorialPhase.step23:
                FunctionStep23();
                break;

            case TutorialPhase.step24:
                FunctionStep24();
                break;

            case TutorialPhase.step25:
                FunctionStep25();
                break;

            case TutorialPhase.step26:
                FunctionStep26();
                break;

            case TutorialPhase.step27:
                FunctionStep27();
                break;

            case TutorialPhase.step28:
                FunctionStep28();
                break;

            case TutorialPhase.step29:
                FunctionStep29();
                break;

            case TutorialPhase.step30:
                FunctionStep30();
                break;

            case TutorialPhase.step31:
                FunctionStep31();
                break;

            case TutorialPhase.step32:
                FunctionStep32();
                break;

            case TutorialPhase.step33:
                FunctionStep33();
                break;

            case TutorialPhase.step34:
                FunctionStep34();
                break;

            case TutorialPhase.step35:
                FunctionStep35();
                break;

            case TutorialPhase.step36:
                FunctionStep36();
                break;

            case TutorialPhase.step37:
                FunctionStep37();
                break;

            case TutorialPhase.step38:
                FunctionStep38();
                break;
        }
    }

    /// <summary>
    /// Steps whose handler is empty assign nothing. Because the other handlers use plain
    /// assignment, an empty step leaves in place whatever tap handler an earlier step put on
    /// textArea.
    /// </summary>
    private void FunctionStep1()
    {   
    }

    private void FunctionStep2()
    {   
    }

    private void FunctionStep3()
    {
        // Reassigned on every doUpdate call while in this step. Plain assignment replaces the
        // previous delegate, so one tap calls StepAdd once.
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button){ StepAdd(); };
    }

    private void FunctionStep4()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button){ StepAdd(); };
    }

    private void FunctionStep5()
    {  
    }

    private void FunctionStep6()
    {   
        //試行錯誤した結果がこれなんですよ。 +=は「追加してください」
        //なのでこれでは「さらに登録」なので、呼び出しごとに何度も登録されてしまうのです。
        //なのでこうしてやる必要がある。
        textArea.onTapedEvent = delegate(Control c,int pointerId,int button){ StepAdd(); };
    }
    private void FunctionStep7()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button){ StepAdd(); };
    }

    private void FunctionStep8()
    {   
    }

    private void FunctionStep9()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button){ StepAdd(); };
    }

    private void FunctionStep10()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep11()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep12()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep13()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep14()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep15()
    {
        textArea.onTapedEvent = delegate (Control c, int pointerId, int button) { StepAdd(); };
    }
    
    private void FunctionStep16()
    {
    }

    private void FunctionStep17()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId,  int button) { StepAdd(); };
    }

    private void FunctionStep18()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep19()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep20()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }


    private void FunctionStep21()
    {
    }

    private void FunctionStep22()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep23()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }


    private void FunctionStep24()
    {
    }

  
    private void FunctionStep25()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep26()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep27()
    {
    }

    private void FunctionStep28()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep29()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep30()
    {
    }

 
    private void FunctionStep31()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep32()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep33()
    {
      // This step advances on a tap of the first picture rather than textArea. Step33Init is what
      // makes that picture visible.
      tap_pictureObject[0].onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep34()
    {
      // Same as step33, but the tap target is the second picture, which Step34Init shows while it
      // hides the first.
      tap_pictureObject[1].onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep35()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep36()
    {
        textArea.onTapedEvent = delegate(Control c, int pointerId, int button) { StepAdd(); };
    }

    private void FunctionStep37()
    {
    }

    private void FunctionStep38()
    {
    }
    
    public void Step2Init()
    {
    }
    
    /// <summary>
    /// The Init methods below set the visible state for a step. The int passed to GetTutorialText
    /// picks the message shown in tutorialText. Most also choose a princess face index from 0 to 4
    /// and may switch the panel, unit object or mask on or off.
    /// </summary>
    public void Step3Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(17);
        princessOn();
        princessFaceChange(0);
    }

    public void Step4Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(18);
        princessFaceChange(0);
    }
    
    public void Step5Init()
    {
        // Hides the princess panel and shows mask pattern 3 in its place.
        princessOff();
        maskEntry(3);
    }
    
    public void Step6Init()
    {
        // The unit object is shown together with the princess panel here and hidden again in
        // Step8Init.
        unit.SetActive(true);
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(19);
        princessOn();
        princessFaceChange(0);
        // Removes the mask that Step5Init showed.
        maskDelete();
    }

    public void Step7Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(20);
        princessFaceChange(0);
    }

    public void Step8Init()
    {
        princessOff();
        unit.SetActive(false);
    }

    public void Step9Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(21);
        princessOn();
        princessFaceChange(2);
    }

    public void Step10Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(22);
        princessFaceChange(0);

        //マスク用ウインドウを表示
        princessMask.SetActive(false);
        maskEntry(7);
    }

    public void Step11Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(23);
        princessFaceChange(0);
    }

    public void Step12Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(24);
        princessFaceChange(3);
        maskEntry(8);
    }

    public void Step13Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(25);
        princessFaceChange(3);
    }

    public void Step14Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(26);
        princessFaceChange(2);
        maskEntry(9);
    }

    public void Step15Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(27);
        princessFaceChange(0);
        maskEntry(10);
    }

    public void Step16Init()
    {
        princessOff();
        // The panel is hidden while mask pattern 11 is shown. Step17Init brings the panel back and
        // removes the mask.
        maskEntry(11);
    }

    public void Step17Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(28);
        princessOn();
        princessFaceChange(0);
        maskDelete();
    }

    public void Step18Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(29);
        princessFaceChange(2);
    }

    public void Step19Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(30);
        princessFaceChange(0);
    }

    public void Step20Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(31);
        princessFaceChange(0);
    }

    public void Step21Init()
    {
        princessOff();
        maskEntry(15);
    }

    public void Step22Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(32);
        princessOn();
        princessFaceChange(0);
        maskDelete();
    }

    public void Step23Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(33);
        princessFaceChange(0);
    }

    public void Step24Init()
    {
        princessOff();
    }

    public void Step25Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(34);
        princessOn();
        princessFaceChange(4);
    }

    public void Step26Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(35);
        princessFaceChange(4);
    }

    public void Step27Init()
    {
        princessOff();
        maskEntry(19);
    }

    public void Step28Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(36);
        princessOn();
        princessFaceChange(0);
    }

    public void Step29Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(37);
        princessFaceChange(0);
    }

    public void Step30Init()
    {
        princessOff();
        // Hides the whole mask object. Its pattern children keep their last state, but that is
        // harmless because maskEntry sets all eight again on the next use.
        maskDelete();
    }

    public void Step31Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(38);
        princessOn();
        princessFaceChange(1);
    }

    public void Step32Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(39);
        princessFaceChange(1);
    }

    public void Step33Init()
    {
        // Shows the first tap picture, which FunctionStep33 binds to StepAdd.
        tap_pictureObject[0].gameObject.SetActive(true);
        princessOff();
    }

    public void Step34Init()
    {
        tap_pictureObject[0].gameObject.SetActive(false);
        tap_pictureObject[1].gameObject.SetActive(true);
    }

    public void Step35Init()
    {
        // Hides the second picture on entry. Step35 is reached from step34 only when TutorialFirst
        // is 1.
        tap_pictureObject[1].gameObject.SetActive(false);
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(40);
        princessOn();
        princessFaceChange(1);
    }

    public void Step36Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(41);
        princessFaceChange(1);
    }

    public void Step37Init()
    {
    }

    public void Step38Init()
    {
    }

    /// <summary>
    /// Reuses the current arrow when the new step's position equals its current local position, and
    /// only updates the rotation. For example, going from step10 to step11 keeps the same arrow,
    /// because both map to ENEMY_POP_ARROW_POS but each step still applies its own rotation.
    /// Otherwise the old arrow is destroyed and a new one is created. Unity's Vector3 equality is
    /// approximate, so tiny float differences still count as equal.
    /// </summary>
    public void ArrowDialog(TutorialPhase step)
    {
        if (arrow_dialog != null)
        {
            if (ArrowPos(step) == arrow_dialog.transform.localPosition)
            {
                arrow_dialog.transform.localRotation = ArrowRota(step);
                return;
            }
            arrow_dialog.destroy();
            arrow_dialog = null;
        }

        if (arrow_dialog == null)
        {
            // A new arrow is created for every step, including steps with no listed position.
            // Those get an arrow placed at NONE_ARROW_POS, so arrow_dialog is non-null after this
            // method returns.
            arrow_dialog = CommonDialog.show(arrowPrefab);
            // Parenting comes before setting the position, so the position is read as local to
            // this object.
            arrow_dialog.transform.parent = this.transform;
            arrow_dialog.transform.localPosition = ArrowPos(step);
            arrow_dialog.transform.localRotation = ArrowRota(step);
        }
    }

    public Vector3 ArrowPos(TutorialPhase step)
    {
        switch (step)
        {
            case TutorialPhase.step5:
                return UNIT_WINDOW_ARROW_POS;

            case TutorialPhase.step10:
            case TutorialPhase.step11:
                return ENEMY_POP_ARROW_POS;

            case TutorialPhase.step12:
            case TutorialPhase.step13:
                return PRINCESS_ARROW_POS;

            case TutorialPhase.step14:
                return LIFE_ARROW_POS;

            case TutorialPhase.step15:
                return PAUSE_ARROW_POS;

            case TutorialPhase.step16:
                return COST_ARROW_POS;

            case TutorialPhase.step21:
                return POS1_ARROW_POS;

            case TutorialPhase.step27:
                return POS2_ARROW_POS;

            default:
                break;
        }
        return NONE_ARROW_POS;
    }

    /// <summary>
    /// Rotates about the z axis. Steps 10 and 11 turn the arrow 180 degrees, steps 14 and 15 turn
    /// it 90 degrees, and every other step uses no rotation.
    /// </summary>
    public Quaternion ArrowRota(TutorialPhase step)
    {
        switch (step)
        {
            case TutorialPhase.step10:
            case TutorialPhase.step11:
                return Quaternion.AngleAxis(180, new Vector3(0.0f, 0.0f, 1.0f));

            case TutorialPhase.step14:
            case TutorialPhase.step15:
                return Quaternion.AngleAxis(90, new Vector3(0.0f, 0.0f, 1.0f));

            default:
                break;
        }
        return Quaternion.identity;
    }

    public void FingerDialog(TutorialPhase step)
    {
        if (finger_dialog != null)
        {
            // An existing finger at the same position is kept, and its animation state is left
            // running. A different position destroys it and starts again.
            if (FingerPos(step) == finger_dialog.transform.localPosition)
            {
                return;
            }
            finger_dialog.destroy();
            finger_dialog = null;
        }

        if (finger_dialog == null)
        {
            finger_dialog = CommonDialog.show(fingerPrefab);
            finger_dialog.transform.parent = this.transform;
            finger_dialog.transform.localPosition = FingerPos(step);

            // Only steps with a listed finger position animate. The travel vector runs from the
            // finger toward the arrow, with z flattened to zero and y lowered by 5. For step21 it
            // is (12.8, 16, -9) minus (-32, -16, -41) = (44.8, 32, 32), which becomes (44.8, 27,
            // 0). For step27 it becomes (32.9, 22, 0).
            if (finger_dialog.transform.localPosition.x != NONE_FINGER_POS.x)
            {
                finger_move_flag = true;
                finger_move_time = 0.0f;
                // This relies on ArrowDialog having already run for the same step, which is why
                // StepAdd and StepBack call it first.
                finger_move_add = arrow_dialog.transform.localPosition - finger_dialog.transform.localPosition;
                finger_move_add.z = 0.0f;
                finger_move_add.y -= 5.0f;
            }
            else
            {
                finger_move_flag = false;
            }
        }
    }

    public Vector3 FingerPos(TutorialPhase step)
    {
        switch (step)
        {
            case TutorialPhase.step21:
                return POS1_FINGER_POS;

            case TutorialPhase.step27:
                return POS2_FINGER_POS;

            default:
                break;
        }
        return NONE_FINGER_POS;
    }

    /// <summary>
    /// Hides both the princess panel and the background found in Start.
    /// </summary>
    void allOff()
    {
        princessText.SetActive(false);
        background.SetActive(false);
    }

    void princessOn()
    {
        princessText.SetActive(true);
    }

    void princessOff()
    {
        princessText.SetActive(false);
    }

    /// <summary>
    /// For 0 to 4, exactly one face is active afterwards. Any other number changes nothing and
    /// leaves the previous face showing.
    /// </summary>
    void princessFaceChange(int num)
    {
        switch (num)
        {
            case 0:
                face_0.SetActive(true);
                face_1.SetActive(false);
                face_2.SetActive(false);
                face_3.SetActive(false);
                face_4.SetActive(false);
                break;
            case 1:
                face_0.SetActive(false);
                face_1.SetActive(true);
                face_2.SetActive(false);
                face_3.SetActive(false);
                face_4.SetActive(false);
                break;
            case 2:
                face_0.SetActive(false);
                face_1.SetActive(false);
                face_2.SetActive(true);
                face_3.SetActive(false);
                face_4.SetActive(false);
                break;
            case 3:
                face_0.SetActive(false);
                face_1.SetActive(false);
                face_2.SetActive(false);
                face_3.SetActive(true);
                face_4.SetActive(false);
                break;
            case 4:
                face_0.SetActive(false);
                face_1.SetActive(false);
                face_2.SetActive(false);
                face_3.SetActive(false);
                face_4.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Turns on the mask root, then turns on exactly one pattern for the accepted numbers 3, 7, 8,
    /// 9, 10, 11, 15 and 19. Any other number still shows the mask root but leaves the patterns as
    /// they were.
    /// </summary>
    void maskEntry(int num)
    {
        mask.SetActive(true);
        
        //各マスク柄のフラグをオン
        switch (num)
        {
            case 3:
                mask2_3.SetActive(true);
                mask2_7.SetActive(false);
                mask2_8.SetActive(false);
                mask2_9.SetActive(false);
                mask2_10.SetActive(false);
                mask2_11.SetActive(false);
                mask2_15.SetActive(false);
                mask2_19.SetActive(false);
                break;
            case 7:
                mask2_3.SetActive(false);
                mask2_7.SetActive(true);
                mask2_8.SetActive(false);
                mask2_9.SetActive(false);
                mask2_10.SetActive(false);
                mask2_11.SetActive(false);
                mask2_15.SetActive(false);
                mask2_19.SetActive(false);
                break;
            case 8:
                mask2_3.SetActive(false);
                mask2_7.SetActive(false);
                mask2_8.SetActive(true);
                mask2_9.SetActive(false);
                mask2_10.SetActive(false);
                mask2_11.SetActive(false);
                mask2_15.SetActive(false);
                mask2_19.SetActive(false);
                break;
            case 9:
                mask2_3.SetActive(false);
                mask2_7.SetActive(false);
                mask2_8.SetActive(false);
                mask2_9.SetActive(true);
                mask2_10.SetActive(false);
                mask2_11.SetActive(false);
                mask2_15.SetActive(false);
                mask2_19.SetActive(false);
                break;
            case 10:
                mask2_3.SetActive(false);
                mask2_7.SetActive(false);
                mask2_8.SetActive(false);
                mask2_9.SetActive(false);
                mask2_10.SetActive(true);
                mask2_11.SetActive(false);
                mask2_15.SetActive(false);
                mask2_19.SetActive(false);
                break;
            case 11:
                mask2_3.SetActive(false);
                mask2_7.SetActive(false);
                mask2_8.SetActive(false);
                mask2_9.SetActive(false);
                mask2_10.SetActive(false);
                mask2_11.SetActive(true);
                mask2_15.SetActive(false);
                mask2_19.SetActive(false);
                break;
            case 15:
                mask2_3.SetActive(false);
                mask2_7.SetActive(false);
                mask2_8.SetActive(false);
                mask2_9.SetActive(false);
                mask2_10.SetActive(false);
                mask2_11.SetActive(false);
                mask2_15.SetActive(true);
                mask2_19.SetActive(false);
                break;
            case 19:
                mask2_3.SetActive(false);
                mask2_7.SetActive(false);
                mask2_8.SetActive(false);
                mask2_9.SetActive(false);
                mask2_10.SetActive(false);
                mask2_11.SetActive(false);
                mask2_15.SetActive(false);
                mask2_19.SetActive(true);
                break;
            default:
                break;
        }
    }

    void maskDelete()
    {
        mask.SetActive(false);
    }
}
