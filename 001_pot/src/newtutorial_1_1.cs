/*
 * Runs a numbered tutorial as a state machine over TutorialPhase: first over four tap pictures,
 * then over a character dialogue. Outside code calls doUpdate repeatedly, and each call runs the
 * handler for the current phase. That handler binds tap callbacks on the pictures or the text
 * area, and a tap calls StepAdd. StepAdd and StepBack move the phase by one, rebuild the finger
 * pointer through FingerDialog and report the new phase to the static ui_quest object. The public
 * StepNInit methods change what is visible for each step and are not called from this class, so a
 * caller must pair them with the phase changes; Start caches child objects by name and has to run
 * before any other member uses them.
 */
using UnityEngine;

public class newtutorial_1_1 : MonoBehaviour {
    /// <summary>
    /// Static backing field, so a single ui_quest is shared by every instance of this component; it
    /// must be assigned from outside before Start for the instance to register itself and reset its
    /// phase.
    /// </summary>
    static ui_quest _home_update = null;
    public static ui_quest ui_quest
    {
        get { return _home_update; }
        set { _home_update = value; }
    }

    /// <summary>
    /// Prefab handed to CommonDialog.show each time FingerDialog builds a new pointer.
    /// </summary>
    [SerializeField]
    private GameObject fingerPrefab;

    /// <summary>
    /// Target position for every phase except step32; FingerDialog still creates a pointer there,
    /// so a pointer object exists at this local position for those phases too.
    /// </summary>
    static readonly Vector3 NONE_FINGER_POS = new Vector3( -999, -999, -999 );
    /// <summary>
    /// Local position of the pointer in step32, relative to this object's transform because
    /// FingerDialog parents the pointer before setting localPosition.
    /// </summary>
    static readonly Vector3 NEXT_STAGE_FINGER_POS = new Vector3( 22, -4, -41 );

    /// <summary>
    /// Indices 0 to 3 are the pictures walked through in steps 2-5, 6-9, 10-13 and 14-17, each
    /// needing children named text1, text2 and text3; index 4 is bound in steps 2 to 17 to the
    /// gacha path, so the array needs at least five entries.
    /// </summary>
    [SerializeField]
    Control[] tap_pictureObject = null;

    [SerializeField]
    GameObject princessText;
    /// <summary>
    /// Tap target for the dialogue steps; in steps 18 to 26 and 28 to 31 a tap on it advances one
    /// step.
    /// </summary>
    [SerializeField]
    Control textArea = null;
    [SerializeField]
    GameObject tutorialText;
    [SerializeField]
    GameObject sankakuPrefab;
    [SerializeField]
    GameObject mask;

    /// <summary>
    /// The single live pointer dialog; FingerDialog replaces it only when the wanted position
    /// changes.
    /// </summary>
    CommonDialog finger_dialog = null;
    GameObject princessmask;
    GameObject background;
    GameObject face_0;
    GameObject face_1;
    GameObject face_2;
    GameObject face_3;
    GameObject face_4;
    /// <summary>
    /// Child of mask, shown by maskEntry(22) in Step32Init.
    /// </summary>
    GameObject mask1_22;
    /// <summary>
    /// Three texts per picture, hidden when that picture is entered and revealed one per step in
    /// the following three steps.
    /// </summary>
    GameObject text1_1;
    GameObject text1_2;
    GameObject text1_3;
    GameObject text2_1;
    GameObject text2_2;
    GameObject text2_3;
    GameObject text3_1;
    GameObject text3_2;
    GameObject text3_3;
    GameObject text4_1;
    GameObject text4_2;
    GameObject text4_3;
    GameObject plate;
    GameObject info;
    GameObject sankakuObj;

    /// <summary>
    /// The underlying int values matter: NextStep and BackStep do arithmetic on them, so the
    /// members must stay contiguous and in this order.
    /// </summary>
    public enum TutorialPhase {
        init, step1, step2, step3, step4, step5, step6, step7,
        step8, step9, step10, step11, step12, step13, step14, step15, step16, step17,
        step18, step19, step20, step21, step22, step23, step24, step25, step26, step27,
        step28, step29, step30, step31, step32, step33
    };

    /// <summary>
    /// Serialized, so the inspector value is the starting phase when ui_quest is null at Start;
    /// otherwise Start resets it to init.
    /// </summary>
    [SerializeField]
    TutorialPhase phase;
    /// <summary>
    /// doUpdate switches on the field directly while the step methods go through this property;
    /// both read and write the same value.
    /// </summary>
    TutorialPhase Phase {
        get { return phase; }
        set { phase = value; }
    }

    void Start()
    {
        // Clears the SkipTutorial preference every time this tutorial starts.
        PlayerPrefs.SetInt("SkipTutorial", 0);

        // GameObject.Find returns only active objects, so Background must be active in the scene
        // when Start runs; it is hidden below and shown again in Step18Init.
        background = GameObject.Find("Background");

        // princess_messageのオブジェクト取得
        GameObject messageObj = princessText.transform.FindChild("new_tutorial_princess").gameObject;
        // FindChild searches direct children only and returns null on a miss, so .gameObject would
        // throw; these names must match the hierarchy under the message object.
        face_0 = messageObj.transform.FindChild("face_0").gameObject;
        face_1 = messageObj.transform.FindChild("face_1").gameObject;
        face_2 = messageObj.transform.FindChild("face_2").gameObject;
        face_3 = messageObj.transform.FindChild("face_3").gameObject;
        face_4 = messageObj.transform.FindChild("face_4").gameObject;

        // ふきだし_ダークオブジェクト取得
        mask1_22 = mask.transform.FindChild("mask1_22").gameObject;

        princessmask = princessText.transform.FindChild("princess_back").gameObject;
        // Stays hidden through the picture steps and the first dialogue block until Step28Init
        // turns it on.
        princessmask.SetActive(false);

        plate = transform.FindChild("plate").gameObject;
        info = transform.FindChild("info").gameObject;

        // 選択移動用オブジェクト(step2)
        text1_1 = tap_pictureObject[0].gameObject.transform.FindChild("text1").gameObject;
        text1_2 = tap_pictureObject[0].gameObject.transform.FindChild("text2").gameObject;
        text1_3 = tap_pictureObject[0].gameObject.transform.FindChild("text3").gameObject;

        // 選択移動用オブジェクト(step6)
        text2_1 = tap_pictureObject[1].gameObject.transform.FindChild("text1").gameObject;
        text2_2 = tap_pictureObject[1].gameObject.transform.FindChild("text2").gameObject;
        text2_3 = tap_pictureObject[1].gameObject.transform.FindChild("text3").gameObject;

        // 選択移動用オブジェクト(step10)
        text3_1 = tap_pictureObject[2].gameObject.transform.FindChild("text1").gameObject;
        text3_2 = tap_pictureObject[2].gameObject.transform.FindChild("text2").gameObject;
        text3_3 = tap_pictureObject[2].gameObject.transform.FindChild("text3").gameObject;

        // 選択移動用オブジェクト(step14)
        text4_1 = tap_pictureObject[3].gameObject.transform.FindChild("text1").gameObject;
        text4_2 = tap_pictureObject[3].gameObject.transform.FindChild("text2").gameObject;
        text4_3 = tap_pictureObject[3].gameObject.transform.FindChild("text3").gameObject;

        // The dialogue and background remain hidden through the picture steps until Step18Init.
        princessOff();
        background.SetActive(false);

        // Instantiated without a parent, so it is not a child of this object; SelfDestroy destroys
        // it separately.
        sankakuObj = Instantiate( sankakuPrefab ) as GameObject;
        MessageSankaku m_sankaku = sankakuObj.GetComponent<MessageSankaku>();
        GameObject text_baseObj = princessText.transform.FindChild("text_base").gameObject;
        // Anchors the marker to the text base of the dialogue window.
        m_sankaku.WindowPosSet(text_baseObj);

        // Registers this instance with ui_quest so it can be driven from there; if ui_quest is
        // null, the phase keeps its serialized value and StepAdd and StepBack skip their
        // notifications.
        if (ui_quest != null)
        {
            ui_quest.tutorial_scene_1_1 = this;
            Phase = TutorialPhase.init;
        }
    }
	
    /// <summary>
    /// The pointer dialog was parented to this transform by FingerDialog, so it is destroyed
    /// together with gameObject; the marker from Start is not a child and needs its own Destroy.
    /// </summary>
    public void SelfDestroy()
    {
        Destroy( sankakuObj );
        Destroy(gameObject);
    }

    /// <summary>
    /// Order matters: the phase is updated first so FingerDialog and the ui_quest callback both see
    /// the new step. Example: from step5 the phase becomes step6, the pointer is checked for step6
    /// and Tutorial1_FunctionChangeStep(step6) runs; the next doUpdate then binds picture 1.
    /// </summary>
    public void StepAdd()
    {
        Phase = NextStep(Phase);
        FingerDialog( Phase );
        if (ui_quest != null)
        {
            ui_quest.Tutorial1_FunctionChangeStep( Phase );
        }
    }

    /// <summary>
    /// Plain int increment cast back to the enum; from step33 the result is 34, which has no named
    /// member and falls into the default case of doUpdate, doing nothing.
    /// </summary>
    TutorialPhase NextStep(TutorialPhase phase)
    {
        int rnum = ((int)phase);
        rnum++;

        return (TutorialPhase)rnum;
    }

    /// <summary>
    /// Mirror of StepAdd, keeping the same order of phase change, pointer update and notification.
    /// </summary>
    public void StepBack()
    {
        Phase = BackStep(Phase);
        FingerDialog(Phase);
        if (ui_quest != null)
        {
            ui_quest.Tutorial1_FunctionChangeStep(Phase);
        }
    }

    /// <summary>
    /// From init this gives -1, which also lands in the default case of doUpdate.
    /// </summary>
    TutorialPhase BackStep(TutorialPhase phase)
    {
        int rnum = ((int)phase);
        rnum--;

        return (TutorialPhase)rnum;
    }

    /// <summary>
    /// This class has no Update of its own, so outside code drives it. Each call re-runs the
    /// current step's handler, and the handlers assign with = rather than +=, so repeated calls
    /// replace the same callback instead of stacking it. The init case moves to step1 without
    /// calling FingerDialog or notifying ui_quest.
    /// </summary>
    public void doUpdate()
    {
        switch (phase)
        {
            case TutorialPhase.init:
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
            // Placed mid-switch but reached only by values with no case, such as the out-of-range
            // results of NextStep or BackStep; every named member has its own case.
            default:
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
        }
    }

    /// <summary>
    /// Nothing is bound in step1, so leaving it depends on StepAdd being called from elsewhere.
    /// </summary>
    void FunctionStep1()
    {
        return;
    }
    
    /// <summary>
    /// Steps 2 to 5 bind the same pair: a tap on picture 4 hands control to the gacha path of
    /// ui_quest, and a tap on picture 0 advances. Handlers are not cleared when the phase moves on,
    /// so picture 0 keeps advancing until Step6Init deactivates it or touchOff disables its
    /// collider.
    /// </summary>
    void FunctionStep2()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[0].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };

    }
    
    void FunctionStep3()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[0].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }
    
    void FunctionStep4()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[0].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }
    
    void FunctionStep5()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[0].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };

    }

    /// <summary>
    /// Same pattern for steps 6 to 9, with picture 1 as the advancing target.
    /// </summary>
    void FunctionStep6()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[1].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };

    }
    
    void FunctionStep7()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[1].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }   
    
    void FunctionStep8()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[1].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }
    
    void FunctionStep9()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[1].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }
    
    /// <summary>
    /// Same pattern for steps 10 to 13, with picture 2 as the advancing target.
    /// </summary>
    void FunctionStep10()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[2].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }
    
    void FunctionStep11()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[2].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }
    
    void FunctionStep12()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[2].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }
    
    void FunctionStep13()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[2].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }

    /// <summary>
    /// Same pattern for steps 14 to 17 with picture 3; after step17 the picture-4 handler is no
    /// longer reassigned but stays bound.
    /// </summary>
    void FunctionStep14()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[3].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }

    void FunctionStep15()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[3].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }

    void FunctionStep16()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[3].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }

    void FunctionStep17()
    {
        tap_pictureObject[4].onTapedEvent = (Control c, int a, int b) => {
            ui_quest.Tutorial1_gotoGacha();
        };
        tap_pictureObject[3].onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }

    /// <summary>
    /// From step18 on, only the dialogue text area advances the phase, one step per tap.
    /// </summary>
    void FunctionStep18()
    {
        textArea.onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }

    void FunctionStep19()
    {
        textArea.onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }
    
    void FunctionStep20()
    {
        textArea.onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }
    
    void FunctionStep21()
    {
        textArea.onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }
    
    void FunctionStep22()
    {
        textArea.onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }
    
    void FunctionStep23()
    {
        textArea.onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }
    
    void FunctionStep24()
    {
        textArea.onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }

    void FunctionStep25()
    {
        textArea.onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }

    void FunctionStep26()
    {
        textArea.onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }

    /// <summary>
    /// Nothing is bound here, so the text-area handler assigned in step26 is left in place.
    /// </summary>
    void FunctionStep27()
    {
    }

    void FunctionStep28()
    {
        textArea.onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }

    void FunctionStep29()
    {
        textArea.onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }

    void FunctionStep30()
    {
        textArea.onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }

    void FunctionStep31()
    {
        textArea.onTapedEvent = (Control c, int a, int b) => {
            StepAdd();
        };
    }

    /// <summary>
    /// Steps 32 and 33 bind nothing either; step32 is the one phase for which FingerPos gives its
    /// own pointer position.
    /// </summary>
    void FunctionStep32()
    {
    }

    void FunctionStep33()
    {
    }

    /// <summary>
    /// Shows only picture 0 and hides its three texts so Step3Init to Step5Init can reveal them one
    /// at a time; flag 0 also hides the plate, and any other value leaves the plate as it is.
    /// </summary>
    public void Step2Init( int flag )
    {
        // picutureObject群を表示
        tap_pictureObject[0].gameObject.SetActive(true);
        tap_pictureObject[1].gameObject.SetActive(false);
        tap_pictureObject[2].gameObject.SetActive(false);
        tap_pictureObject[3].gameObject.SetActive(false);

        // 全てのテキストオブジェクトを非表示
        text1_1.SetActive(false);
        text1_2.SetActive(false);
        text1_3.SetActive(false);

        if(flag == 0)
        {
            // ふきだし非表示
            plate.SetActive(false);
        }
    }
    /// <summary>
    /// The reveals are cumulative: nothing hides earlier texts, so after Step5Init all three texts
    /// of picture 0 are visible.
    /// </summary>
    public void Step3Init()
    {
        // テキスト表示
        text1_1.SetActive(true);
    }
    public void Step4Init()
    {
        // テキスト表示
        text1_2.SetActive(true);
    }
    public void Step5Init()
    {
        // テキスト表示
        text1_3.SetActive(true);
    }
    /// <summary>
    /// Hand-over pattern repeated in Step10Init and Step14Init: hide the previous picture, show the
    /// next one and reset its texts to hidden.
    /// </summary>
    public void Step6Init()
    {
        // オブジェクト、テキストを表示と非表示の切り替え
        tap_pictureObject[0].gameObject.SetActive(false);
        tap_pictureObject[1].gameObject.SetActive(true);
        text2_1.SetActive(false);
        text2_2.SetActive(false);
        text2_3.SetActive(false);
    }
    public void Step7Init()
    {
        // テキスト表示
        text2_1.SetActive(true);
    }
    public void Step8Init()
    {
        // テキスト表示
        text2_2.SetActive(true);
    }
    public void Step9Init()
    {
        // テキスト表示
        text2_3.SetActive(true);
    }
    public void Step10Init()
    {
        // オブジェクト、テキストを表示と非表示の切り替え
        tap_pictureObject[1].gameObject.SetActive(false);
        tap_pictureObject[2].gameObject.SetActive(true);
        text3_1.SetActive(false);
        text3_2.SetActive(false);
        text3_3.SetActive(false);
    }
    public void Step11Init()
    {
        // テキスト表示
        text3_1.SetActive(true);
    }
    public void Step12Init()
    {
        // テキスト表示
        text3_2.SetActive(true);
    }
    public void Step13Init()
    {
        // テキスト表示
        text3_3.SetActive(true);
    }
    public void Step14Init()
    {
        // オブジェクト、テキストを表示と非表示の切り替え
        tap_pictureObject[2].gameObject.SetActive(false);
        tap_pictureObject[3].gameObject.SetActive(true);
        text4_1.SetActive(false);
        text4_2.SetActive(false);
        text4_3.SetActive(false);

    }
    public void Step15Init()
    {
        // テキスト表示
        text4_1.SetActive(true);
        return;
    }
    public void Step16Init()
    {
        // テキスト表示
        text4_2.SetActive(true);
        return;
    }
    public void Step17Init()
    {
        // テキスト表示
        text4_3.SetActive(true);
        return;
    }
    /// <summary>
    /// Leaves the picture steps: hides the last picture, plate and info, then shows the dialogue
    /// and background with tutorial text 1 and face 0.
    /// </summary>
    public void Step18Init()
    {
        tap_pictureObject[3].gameObject.SetActive(false);
        plate.SetActive(false);
        info.SetActive(false);
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(1);
        princessOn();
        background.SetActive(true);
        princessFaceChange(0);
        return;
    }
    /// <summary>
    /// Steps 19 to 26 each load tutorial text number step minus 17 (step19 gives 2, step26 gives 9)
    /// and pick one of faces 0 to 4.
    /// </summary>
    public void Step19Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(2);
        princessFaceChange(2);
        return;
    }
    public void Step20Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(3);
        princessFaceChange(3);
        return;
    }
    public void Step21Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(4);
        princessFaceChange(2);
        return;
    }
    public void Step22Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(5);
        princessFaceChange(3);
        return;
    }
    public void Step23Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(6);
        princessFaceChange(2);
        return;
    }
    public void Step24Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(7);
        princessFaceChange(3);
        return;
    }
    public void Step25Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(8);
        princessFaceChange(1);
        return;
    }
    public void Step26Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(9);
        princessFaceChange(4);
        return;
    }
    /// <summary>
    /// Hides the dialogue and background; no text is shown during step27.
    /// </summary>
    public void Step27Init()
    {
        allOff();
        return;
    }
    /// <summary>
    /// Brings the dialogue back with princessmask on, while the background stays off after allOff.
    /// Text numbering resumes at 10, so here it is step minus 18 (step28 gives 10, step31 gives
    /// 13).
    /// </summary>
    public void Step28Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(10);
        princessOn();
        princessmask.SetActive(true);
        princessFaceChange(0);
        return;
    }
    public void Step29Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(11);
        princessFaceChange(0);
        return;
    }
    public void Step30Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(12);
        princessFaceChange(4);
        return;
    }
    public void Step31Init()
    {
        tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(13);
        princessFaceChange(4);
        return;
    }
    /// <summary>
    /// Hides the dialogue and shows the mask with its mask1_22 child; FingerDialog places the
    /// step32 pointer at its own position.
    /// </summary>
    public void Step32Init()
    {
        princessOff();
        maskEntry(22);
        return;
    }
    public void Step33Init()
    {
        return;
    }

    private void princessOn()
    {
        princessText.SetActive(true);
    }

    private void princessOff()
    {
        princessText.SetActive(false);
    }

    /// <summary>
    /// Keeps at most one pointer. If the current one already sits at the position FingerPos gives
    /// for the step (Vector3 == compares approximately), it is kept; otherwise it is destroyed and
    /// rebuilt. Example: step31 to step32 moves the target from (-999,-999,-999) to (22,-4,-41), so
    /// a new pointer is built; step32 to step33 rebuilds it at the none position; step20 to step21
    /// keeps it.
    /// </summary>
    public void FingerDialog( TutorialPhase step )
    {
        if (finger_dialog != null) {
            if( FingerPos(step) == finger_dialog.transform.localPosition )
            {
                return;
            }
            finger_dialog.destroy();
            finger_dialog = null;
        }
        // Reached with null both on the first call and right after the destroy above; parenting
        // before setting localPosition makes the position relative to this object.
        if (finger_dialog == null) {
            finger_dialog = CommonDialog.show(fingerPrefab);
            finger_dialog.transform.parent = transform;
            finger_dialog.transform.localPosition = FingerPos(step);
        }
    }

    /// <summary>
    /// Only step32 has its own position; every other phase, including out-of-range values, gets
    /// NONE_FINGER_POS.
    /// </summary>
    public Vector3 FingerPos( TutorialPhase step )
    {
        switch( step )
        {
            case TutorialPhase.step32:
                {
                    return NEXT_STAGE_FINGER_POS;
                }
        }
        return NONE_FINGER_POS;
    }

	// 素材全OFF
    private void allOff()
    {
        // Called by Step27Init; it leaves princessmask and mask untouched, which is why Step28Init
        // turns princessmask on explicitly.
        princessText.SetActive(false);
        background.SetActive(false);
    }

    //プリンセスの表情
    private void princessFaceChange( int num )
    {
        // Enables exactly the chosen face among 0 to 4 and hides the other four; any other number
        // leaves all faces unchanged.
        switch (num)
        {
            case 0:
                face_0.SetActive(true); face_1.SetActive(false); face_2.SetActive(false); face_3.SetActive(false); face_4.SetActive(false);
                break;
            case 1:
                face_0.SetActive(false); face_1.SetActive(true); face_2.SetActive(false); face_3.SetActive(false); face_4.SetActive(false);
                break;
            case 2:
                face_0.SetActive(false); face_1.SetActive(false); face_2.SetActive(true); face_3.SetActive(false); face_4.SetActive(false);
                break;
            case 3:
                face_0.SetActive(false); face_1.SetActive(false); face_2.SetActive(false); face_3.SetActive(true); face_4.SetActive(false);
                break;
            case 4:
                face_0.SetActive(false); face_1.SetActive(false); face_2.SetActive(false); face_3.SetActive(false); face_4.SetActive(true);
                break;
            default:
                break;
        }
    }

    //プリンセスのふきだし
    private void maskEntry( int num )
    {
        // Shows the mask container first; only 22 has a child to reveal, and other numbers show
        // just the container.
        mask.SetActive(true);
        switch (num)
        {
            case 22:
                mask1_22.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hides the container but leaves the active flag of mask1_22 set, so a later maskEntry with
    /// any number shows it again.
    /// </summary>
    private void maskDelete()
    {
        mask.SetActive(false);
    }

    /// <summary>
    /// Enables the BoxCollider2D on pictures 0 to 3 so they receive taps again; picture 4 is not
    /// touched. Each of these pictures needs a BoxCollider2D, or GetComponent returns null and the
    /// assignment throws.
    /// </summary>
    public void touchOn()
    {
        tap_pictureObject[0].gameObject.GetComponent<BoxCollider2D>().enabled = true;
        tap_pictureObject[1].gameObject.GetComponent<BoxCollider2D>().enabled = true;
        tap_pictureObject[2].gameObject.GetComponent<BoxCollider2D>().enabled = true;
        tap_pictureObject[3].gameObject.GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// Counterpart of touchOn; disabling the colliders blocks taps without clearing the handlers
    /// bound by the step methods.
    /// </summary>
    public void touchOff()
    {
        tap_pictureObject[0].gameObject.GetComponent<BoxCollider2D>().enabled = false;
        tap_pictureObject[1].gameObject.GetComponent<BoxCollider2D>().enabled = false;
        tap_pictureObject[2].gameObject.GetComponent<BoxCollider2D>().enabled = false;
        tap_pictureObject[3].gameObject.GetComponent<BoxCollider2D>().enabled = false;
    }

    /// <summary>
    /// Does what the flag-0 branch of Step2Init does, for outside callers.
    /// </summary>
    public void plateOff()
    {
        plate.SetActive(false);
    }

}
