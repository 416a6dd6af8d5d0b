/*
 * Runs a scripted tutorial as a numbered phase machine. The phase starts at init, doUpdate turns
 * it into step1 and then calls the matching FunctionStep method on every run, and StepAdd or
 * StepBack move the phase one value up or down. On each such move, a pointing arrow and a finger
 * sprite are placed again from per-phase position tables, and the shared MainUpdate object,
 * reached through a static reference, is told the new phase. In the phases whose StepNInit writes
 * tutorial text, the matching FunctionStep binds a tap on the text area to StepAdd. The public
 * StepNInit methods set each phase's visuals (text by id, princess panel and face, one mask
 * highlight), while doUpdate loops a moving finger toward the arrow.
 */
using UnityEngine;

public class newtutorial_5_1 : MonoBehaviour
{
	// 必須項目 //
	public enum TutorialPhase
	{
		/// <summary>
		/// init has value 0 and each stepN has value N, which NextStep and BackStep rely on when
		/// they add or subtract one on the integer value; init is only a starting state that
		/// doUpdate replaces with step1 on its next run.
		/// </summary>
		init,
		step1,
		step2,
		step3,
		step4,
		step5,
		step6,
		step7,
		step8,
		step9,
		step10,
		step11,
		step12,
		step13,
		step14,
		step15,
		step16,
		step17,
		step18,
		step19,
		step20,
		step21,
		step22,
		step23,
		step24,
		step25,
		step26,
		step27,
		step28,
		step29,
		step30,
		step31,
		step32,
		step33,
		step34,
		step35,
		step36,
		step37,
		step38,
		step39,
		step40,
		step41,
		step42,
		step43,
		step44,
		step45,
		step46,
		step47,
		step48,
		step49,
		step50,
		step51,
		step52,
		step53,
		step54,
		step55,
		step56,
		step57,
		step58,
		step59,
		step60,
		step61,
		step62,
		step63,
		step64,
		step65,
		step66,
		step67,
		step68,
		step69,
		step70,
		step71,
		step72
	}
	/// <summary>
	/// Static, so shared by every instance; when it is null, Start neither registers this object
	/// nor resets Phase, and StepAdd and StepBack skip the phase notification.
	/// </summary>
	static private MainUpdate _main = null;       // メインスクリプトへの参照
	public static MainUpdate MainUpdate
	{
		get { return _main; } set { _main = value; }
	}

	/// <summary>
	/// Serialized, so the value is kept with the object; Start overwrites it with init only when
	/// MainUpdate is set, and doUpdate switches on this field directly.
	/// </summary>
	[SerializeField]
	private TutorialPhase phase;
	/// <summary>
	/// Setting Phase only changes the value; unlike StepAdd and StepBack it neither moves the arrow
	/// and finger nor notifies MainUpdate.
	/// </summary>
	public TutorialPhase Phase
	{
		get { return phase; } set { phase = value; }
	}

	/// <summary>
	/// Arrow positions are local to this object, because ArrowDialog parents the arrow here before
	/// setting localPosition. NONE_ARROW_POS puts the arrow at -999 on every axis for phases with
	/// no target; every other entry uses z = -41.
	/// </summary>
	static private Vector3 NONE_ARROW_POS      = new Vector3( -999f,   -999f,      -999f);
	static private Vector3 UNIT1_ARROW_POS     = new Vector3(   13.6f,   0f,      -41f);
	static private Vector3 UNIT2_ARROW_POS     = new Vector3(  -13.5f,  11f,      -41f);
	static private Vector3 UNIT3_ARROW_POS     = new Vector3(    2.8f,   5f,      -41f);
	static private Vector3 UNIT4_ARROW_POS     = new Vector3(  -18.6f,  11f,      -41f);
	static private Vector3 FRIEND_ARROW_POS    = new Vector3(    2.8f,  16f,      -41f);
	static private Vector3 ORB_ARROW_POS       = new Vector3(   17f,    21f,      -41f);
	static private Vector3 DELETE1_ARROW_POS   = new Vector3(   21f,   -19f,      -41f);
	static private Vector3 DELETE2_ARROW_POS   = new Vector3(   10f,   -19f,      -41f);
	static private Vector3 INC1_ARROW_POS      = new Vector3(  -32.5f, -12f,      -41f);
	static private Vector3 ITEM1_ARROW_POS     = new Vector3(   32f,    20f,      -41f);
	static private Vector3 ITEM2_ARROW_POS     = new Vector3(    3f,    20.5f,    -41f);
	static private Vector3 ITEM3_ARROW_POS     = new Vector3(   -0.5f, -12f,      -41f);
	static private Vector3 SOUL_CRYSTAL_ARROW_POS   = new Vector3(  -24.5f,  8f,  -41f);
	static private Vector3 MOVE_ARROW_POS        = new Vector3(  -24.4f, 5f,      -41f);

	/// <summary>
	/// Finger positions are local too and use z = -41.1, 0.1 lower than the arrows. FingerDialog
	/// tests x against -999 to recognise NONE_FINGER_POS, so no real finger position may use x =
	/// -999 or it would never animate.
	/// </summary>
	static private Vector3 NONE_FINGER_POS    = new Vector3( -999f,   -999f,    -999f);
	static private Vector3 UNIT1_FINGER_POS   = new Vector3(  -32f,   -16f,    -41.1f);
	static private Vector3 UNIT2_FINGER_POS   = new Vector3(  -24f,   -16f,    -41.1f);
	static private Vector3 UNIT3_FINGER_POS   = new Vector3(  -16f,   -16f,    -41.1f);
	static private Vector3 UNIT4_FINGER_POS   = new Vector3(   -8f,   -16f,    -41.1f);
	static private Vector3 FRIEND_FINGER_POS  = new Vector3(    0f,   -16f,    -41.1f);
	static private Vector3 PRE_SKILL_FINGER_POS   = new Vector3(    3f,    17f,    -41.1f);
	static private Vector3 SKILL_FINGER_POS   = new Vector3(   12f,    16f,    -41.1f);
	static private Vector3 DELETE1_FINGER_POS = new Vector3(   14f,     2f,    -41.1f);
	static private Vector3 DELETE2_FINGER_POS = new Vector3(    3f,     6f,    -41.1f);
	static private Vector3 ITEM_FINGER_POS    = new Vector3(   32.5f, 15.5f,  -41.1f);
	static private Vector3 MOVE_FINGER_POS    = new Vector3(    3f,   15.5f,  -41.1f);

	[SerializeField]
	private GameObject arrowPrefab;
	[SerializeField]
	private GameObject fingerPrefab;
	[SerializeField]
	private GameObject fingerPrefab2;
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
	/// At most one arrow and one finger exist at a time: ArrowDialog and FingerDialog destroy the
	/// old one before showing a new one, or keep it when it already sits at the new phase's
	/// position.
	/// </summary>
	private CommonDialog arrow_dialog;
	private CommonDialog finger_dialog;

	/// <summary>
	/// Filled in Start by name lookups; face_0 to face_4 are switched one at a time by
	/// princessFaceChange, and the mask5_ children one at a time by maskEntry.
	/// </summary>
	private GameObject background;
	private GameObject face_0;
	private GameObject face_1;
	private GameObject face_2;
	private GameObject face_3;
	private GameObject face_4;
	private GameObject mask5_3;
	private GameObject mask5_4;
	private GameObject mask5_10;
	private GameObject mask5_16;
	private GameObject mask5_20;
	private GameObject mask5_21;
	private GameObject mask5_24;
	private GameObject mask5_31;
	private GameObject mask5_32;
	private GameObject mask5_34;
	private GameObject mask5_35;
	private GameObject mask5_39;
	private GameObject mask5_40;
	private GameObject mask5_41;
	private GameObject mask5_42;
	private GameObject mask5_47;
	private GameObject princessMask;
	/// <summary>
	/// Instantiated in Start without a parent, so SelfDestroy has to destroy it on its own.
	/// </summary>
	private GameObject sankakuObj;

	/// <summary>
	/// Finger loop state for doUpdate: the flag says whether the current finger moves, the time
	/// runs from 0 to 2 seconds per loop, and the add vector is the full offset from the finger's
	/// base position to the end of its path.
	/// </summary>
	private bool       finger_move_flag;
	private float      finger_move_time;
	private Vector3    finger_move_add;

	// Use this for initialization
	void Start()
	{
		// Each FindChild lookup below needs the named child to exist, because .gameObject is read
		// straight off its result; a renamed child would stop Start with a null reference.
		background     = GameObject.Find("Background");
		var princessImage = princessText.transform.FindChild("new_tutorial_princess").gameObject;
		face_0         = princessImage.transform.FindChild("face_0").gameObject;
		face_1         = princessImage.transform.FindChild("face_1").gameObject;
		face_2         = princessImage.transform.FindChild("face_2").gameObject;
		face_3         = princessImage.transform.FindChild("face_3").gameObject;
		face_4         = princessImage.transform.FindChild("face_4").gameObject;
		mask5_3        = mask.transform.FindChild("mask5_3").gameObject;
		mask5_4        = mask.transform.FindChild("mask5_4").gameObject;
		mask5_10       = mask.transform.FindChild("mask5_10").gameObject;
		mask5_16       = mask.transform.FindChild("mask5_16").gameObject;
		mask5_20       = mask.transform.FindChild("mask5_20").gameObject;
		mask5_21       = mask.transform.FindChild("mask5_21").gameObject;
		mask5_24       = mask.transform.FindChild("mask5_24").gameObject;
		mask5_31       = mask.transform.FindChild("mask5_31").gameObject;
		mask5_32       = mask.transform.FindChild("mask5_32").gameObject;
		mask5_34       = mask.transform.FindChild("mask5_34").gameObject;
		mask5_35       = mask.transform.FindChild("mask5_35").gameObject;
		mask5_39       = mask.transform.FindChild("mask5_39").gameObject;
		mask5_40       = mask.transform.FindChild("mask5_40").gameObject;
		mask5_41       = mask.transform.FindChild("mask5_41").gameObject;
		mask5_42       = mask.transform.FindChild("mask5_42").gameObject;
		mask5_47       = mask.transform.FindChild("mask5_47").gameObject;
		princessMask   = princessText.transform.FindChild("princess_back").gameObject;

		// Hides the princess panel from the start; it stays hidden until a StepNInit calls
		// princessOn, the first being Step3Init.
		princessOff();

		// The sankakuPrefab copy takes its window position from the text_base child of the
		// princess panel through WindowPosSet.
		sankakuObj         = Instantiate(sankakuPrefab) as GameObject;
		var messageSankaku = sankakuObj.GetComponent<MessageSankaku>();
		var textBase       = princessText.transform.FindChild("text_base").gameObject;
		messageSankaku.WindowPosSet(textBase);

		// Registration and the reset to init happen only when a MainUpdate is present; without
		// one, Phase keeps whatever value was serialized.
		if (MainUpdate != null)
		{
			MainUpdate.tutorial_scene_5 = this;
			Phase                       = TutorialPhase.init;
		}
	}

	/// <summary>
	/// The sankaku copy has no parent, so destroying this object alone would leave it in the scene;
	/// the arrow and finger are parented to this transform and are destroyed with it.
	/// </summary>
	public void SelfDestroy()
	{
		Destroy(sankakuObj);
		Destroy(gameObject);
	}

	/// <summary>
	/// Order matters: the phase moves first, ArrowDialog runs before FingerDialog because the
	/// finger path is computed from the new arrow position, and MainUpdate is told last with the
	/// new phase. From step4, for example, the phase becomes step5, the arrow goes to
	/// UNIT1_ARROW_POS and a moving finger to UNIT1_FINGER_POS.
	/// </summary>
	public void StepAdd()
	{
		Phase = NextStep(Phase);
		ArrowDialog(Phase);
		FingerDialog(Phase);

		if (MainUpdate != null)
		{
			MainUpdate.Tutorial5_FunctionChangeStep(Phase);
		}
	}

	/// <summary>
	/// Works on the integer value: step4 is 4, plus one is 5, cast back to step5; init (0) becomes
	/// step1.
	/// </summary>
	private TutorialPhase NextStep(TutorialPhase phase)
	{
		var step = (int) phase;
		step++;
		return (TutorialPhase) step;
	}

	/// <summary>
	/// Mirror of StepAdd one phase down. Neither method calls a StepNInit, so the text, face and
	/// mask on screen are not changed by the step itself.
	/// </summary>
	public void StepBack()
	{
		Phase = BackStep(Phase);
		ArrowDialog(Phase);
		FingerDialog(Phase);

		if (MainUpdate != null)
		{
			MainUpdate.Tutorial5_FunctionChangeStep(Phase);
		}
	}

	/// <summary>
	/// Subtracts one from the integer value, so step5 (5) becomes step4 (4).
	/// </summary>
	private TutorialPhase BackStep(TutorialPhase phase)
	{
		var step = (int) phase;
		step--;
		return (TutorialPhase) step;
	}

	/// <summary>
	/// Not a Unity callback name, so it runs only when something calls it; each call first moves
	/// the finger, then dispatches on the phase.
	/// </summary>
	public void doUpdate()
	{
		if (finger_move_flag)
		{
			// Clamping to 2 lets the end-of-loop test below use exact equality; a long frame
			// cannot carry the timer past the reset.
			finger_move_time += Time.deltaTime;
			if (finger_move_time >= 2f)
			{
				finger_move_time = 2f;
			}

			Vector3 pos;
			// One loop: rest at the base until 0.5 s, move linearly by finger_move_add over the
			// next second, then hold at the end until 2 s. For step45 the offset is (-29.5, 0, 0),
			// so at 1.0 s the finger is at (17.75, 15.5) and from 1.5 s it sits at (3, 15.5).
			if (finger_move_time < 0.5f)
			{
				pos = FingerPos(Phase);
			}
			else if (finger_move_time < 1.5f)
			{
				// The factor runs from 0 at 0.5 s to 1 at 1.5 s, so the finger reaches the full
				// offset just where the hold branch begins.
				pos = FingerPos(Phase) + (finger_move_add * (finger_move_time - 0.5f));
			}
			else
			{
				pos = FingerPos(Phase) + finger_move_add;
			}

			// The base is FingerPos(Phase) on every frame, so the path follows the current phase
			// rather than a stored start point.
			finger_dialog.transform.localPosition = pos;

			// Reset only after the end position is drawn, so the frame that hits the clamp shows
			// the finger at its end point before the next call starts from the base again.
			if (finger_move_time == 2f)
			{
				finger_move_time = 0f;
			}
		}


		// init becomes step1 here without calling ArrowDialog, FingerDialog or MainUpdate, unlike
		// a change made through StepAdd.
		switch (phase)
		{
			case TutorialPhase.init:
				Phase = TutorialPhase.step1;
				break;

			// Each case calls its FunctionStep on every doUpdate call while the phase holds, not
			// once on entry.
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
			case TutorialPhase.step39:
				FunctionStep39();
				break;
			case TutorialPhase.step40:
				FunctionStep40();
				break;
			case TutorialPhase.step41:
				FunctionStep41();
				break;
			case TutorialPhase.step42:
				FunctionStep42();
				break;
			case TutorialPhase.step43:
				FunctionStep43();
				break;
			case TutorialPhase.step44:
				FunctionStep44();
				break;
			case TutorialPhase.step45:
				FunctionStep45();
				break;
			case TutorialPhase.step46:
				FunctionStep46();
				break;
			case TutorialPhase.step47:
				FunctionStep47();
				break;
			case TutorialPhase.step48:
				FunctionStep48();
				break;
			case TutorialPhase.step49:
				FunctionStep49();
				break;
			case TutorialPhase.step50:
				FunctionStep50();
				break;
			case TutorialPhase.step51:
				FunctionStep51();
				break;
			case TutorialPhase.step52:
				FunctionStep52();
				break;
			case TutorialPhase.step53:
				FunctionStep53();
				break;
			case TutorialPhase.step54:
				FunctionStep54();
				break;
			case TutorialPhase.step55:
				FunctionStep55();
				break;
			case TutorialPhase.step56:
				FunctionStep56();
				break;
			case TutorialPhase.step57:
				FunctionStep57();
				break;
			case TutorialPhase.step58:
				FunctionStep58();
				break;
			case TutorialPhase.step59:
				FunctionStep59();
				break;
			case TutorialPhase.step60:
				FunctionStep60();
				break;
			case TutorialPhase.step61:
				FunctionStep61();
				break;
			case TutorialPhase.step62:
				FunctionStep62();
				break;
			case TutorialPhase.step63:
				FunctionStep63();
				break;
			case TutorialPhase.step64:
				FunctionStep64();
				break;
			case TutorialPhase.step65:
				FunctionStep65();
				break;
			case TutorialPhase.step66:
				FunctionStep66();
				break;
			case TutorialPhase.step67:
				FunctionStep67();
				break;
			case TutorialPhase.step68:
				FunctionStep68();
				break;
			case TutorialPhase.step69:
				FunctionStep69();
				break;
			case TutorialPhase.step70:
				FunctionStep70();
				break;
			case TutorialPhase.step71:
				FunctionStep71();
				break;
			case TutorialPhase.step72:
				FunctionStep72();
				break;
		}
	}

	/*--- ステップ1 ---*/
	private void FunctionStep1()
	{
	}

	private void FunctionStep2()
	{
	}

	private void FunctionStep3()
	{
		// Plain assignment rather than +=, so calling this on every pass sets the same handler
		// again instead of adding more. The parameters are ignored; any tap on the text area
		// advances one phase. The phases that bind it are exactly those whose StepNInit writes
		// tutorial text: 3, 4, 8, 10 to 12, 15 to 19, 22 to 25, 28, 31 to 34, 38, 40, 43, 44, 47
		// to 50 and 52 to 55.
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep4()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	/// <summary>
	/// Empty FunctionStep methods assign nothing, so the text-area handler is left as the previous
	/// phase set it.
	/// </summary>
	private void FunctionStep5()
	{
	}

	private void FunctionStep6()
	{
	}

	private void FunctionStep7()
	{
	}

	private void FunctionStep8()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep9()
	{
	}

	private void FunctionStep10()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep11()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep12()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep13()
	{
	}

	private void FunctionStep14()
	{
	}

	private void FunctionStep15()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep16()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep17()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep18()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep19()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep20()
	{
	}

	private void FunctionStep21()
	{
	}

	private void FunctionStep22()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep23()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep24()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep25()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep26()
	{
	}

	private void FunctionStep27()
	{
	}

	private void FunctionStep28()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep29()
	{
	}

	private void FunctionStep30()
	{
	}

	private void FunctionStep31()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep32()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep33()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep34()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep35()
	{
	}

	private void FunctionStep36()
	{
	}

	private void FunctionStep37()
	{
	}

	private void FunctionStep38()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep39()
	{
	}

	private void FunctionStep40()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep41()
	{
	}

	private void FunctionStep42()
	{
	}

	private void FunctionStep43()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep44()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep45()
	{
	}

	private void FunctionStep46()
	{
	}

	private void FunctionStep47()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep48()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep49()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep50()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep51()
	{
	}

	private void FunctionStep52()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep53()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep54()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	private void FunctionStep55()
	{
		textArea.onTapedEvent = delegate(Control c, int a, int b) { StepAdd(); };
	}

	/// <summary>
	/// From step56 on every FunctionStep is empty, and so is every StepNInit from Step58Init;
	/// Step56Init and Step57Init are the last ones that change visuals.
	/// </summary>
	private void FunctionStep56()
	{
	}

	private void FunctionStep57()
	{
	}

	private void FunctionStep58()
	{
	}

	private void FunctionStep59()
	{
	}

	private void FunctionStep60()
	{
	}

	private void FunctionStep61()
	{
	}

	private void FunctionStep62()
	{
	}

	private void FunctionStep63()
	{
	}

	private void FunctionStep64()
	{
	}

	private void FunctionStep65()
	{
	}

	private void FunctionStep66()
	{
	}

	private void FunctionStep67()
	{
	}

	private void FunctionStep68()
	{
	}

	private void FunctionStep69()
	{
	}

	private void FunctionStep70()
	{
	}

	private void FunctionStep71()
	{
	}

	private void FunctionStep72()
	{
	}

	/* Step2での処理 */
	public void Step2Init()
	{
	}

	/* Step3での処理 */
	public void Step3Init()
	{
		// The argument is an id into the tutorial text table; ids rise by one in phase order, from
		// 88 here to 119 in Step55Init. This is the first phase to show the princess panel, hidden
		// since Start.
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(88);
		princessOn();
		princessFaceChange(0);
	}

	/* Step4での処理 */
	public void Step4Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(89);
		princessOn();
		princessFaceChange(0);
	}

	/* Step5での処理 */
	public void Step5Init()
	{
		// The numbers passed to maskEntry are the suffixes of mask5_ children, not phase numbers:
		// Step5Init uses 3 and Step6Init uses 4.
		princessOff();
		maskEntry(3);
	}

	/* Step6での処理 */
	public void Step6Init()
	{
		// Only the visible highlight changes; the mask parent stays on.
		maskEntry(4);
	}

	/* Step7での処理 */
	public void Step7Init()
	{
		// Hides the whole mask; the child last turned on stays active under the hidden parent
		// until the next maskEntry sets every child again.
		maskDelete();
	}

	/* Step8での処理 */
	public void Step8Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(90);
		princessOn();
		princessFaceChange(0);
	}

	/* Step9での処理 */
	public void Step9Init()
	{
		princessOff();
	}

	/* Step10での処理 */
	public void Step10Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(91);
		princessOn();
		princessFaceChange(2);
	}

	/* Step11での処理 */
	public void Step11Init()
	{
		// Only text and face change; the panel is still shown from Step10Init. Every text step
		// that skips princessOn depends in the same way on the phase before it having left the
		// panel on.
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(92);
		princessFaceChange(2);
	}

	/* Step12での処理 */
	public void Step12Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(93);
		princessFaceChange(2);
	}

	/* Step13での処理 */
	public void Step13Init()
	{
		princessOff();
		maskEntry(10);
	}

	/* Step14での処理 */
	public void Step14Init()
	{
		maskDelete();
	}

	/* Step15での処理 */
	public void Step15Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(94);
		princessOn();
		princessFaceChange(2);
	}

	/* Step16での処理 */
	public void Step16Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(95);
		princessFaceChange(2);
	}

	/* Step17での処理 */
	public void Step17Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(96);
		princessFaceChange(2);
	}

	/* Step18での処理 */
	public void Step18Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(97);
		princessFaceChange(2);
	}

	/* Step19での処理 */
	public void Step19Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(98);
		princessFaceChange(2);
	}

	/* Step20での処理 */
	public void Step20Init()
	{
		princessOff();
		maskEntry(16);
	}

	/* Step21での処理 */
	public void Step21Init()
	{
		maskDelete();
	}

	/* Step22での処理 */
	public void Step22Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(99);
		princessOn();
		princessFaceChange(2);
	}

	/* Step23での処理 */
	public void Step23Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(100);
		princessFaceChange(2);
	}

	/* Step24での処理 */
	public void Step24Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(101);
		princessFaceChange(2);
		// Hides princess_back while mask 20 is shown together with the text; Step28Init turns it
		// back on.
		princessMask.SetActive(false);
		maskEntry(20);
	}

	/* Step25での処理 */
	public void Step25Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(102);
		princessFaceChange(2);
	}

	/* Step26での処理 */
	public void Step26Init()
	{
		// Phase 26 has no arrow target but a still finger at PRE_SKILL_FINGER_POS, made from
		// fingerPrefab.
		princessOff();
		maskEntry(21);
	}

	/* Step27での処理 */
	public void Step27Init()
	{
		maskDelete();
	}

	/* Step28での処理 */
	public void Step28Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(103);
		princessOn();
		// Restores princess_back, hidden since Step24Init.
		princessMask.SetActive(true);
		princessFaceChange(2);
	}

	/* Step29での処理 */
	public void Step29Init()
	{
		// Like phase 26, phase 29 shows a still finger, here at SKILL_FINGER_POS, with no arrow
		// target.
		princessOff();
		maskEntry(24);
	}

	/* Step30での処理 */
	public void Step30Init()
	{
		maskDelete();
	}

	/* Step31での処理 */
	public void Step31Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(104);
		princessOn();
		princessFaceChange(1);
	}

	/* Step32での処理 */
	public void Step32Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(105);
		princessFaceChange(2);
	}

	/* Step33での処理 */
	public void Step33Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(106);
		princessFaceChange(2);
	}

	/* Step34での処理 */
	public void Step34Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(107);
		princessFaceChange(0);
	}

	/* Step35での処理 */
	public void Step35Init()
	{
		// Phases 35 and 36 pair masks 31 and 32 with arrows rotated 270 degrees and fingers that
		// move only vertically, as set up in ArrowDialog and FingerDialog.
		princessOff();
		maskEntry(31);
	}

	/* Step36での処理 */
	public void Step36Init()
	{
		maskEntry(32);
	}

	/* Step37での処理 */
	public void Step37Init()
	{
		maskDelete();
	}

	/* Step38での処理 */
	public void Step38Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(108);
		princessOn();
		princessFaceChange(4);
	}

	/* Step39での処理 */
	public void Step39Init()
	{
		princessOff();
		// Mask 35 is used in phase 39 and mask 34 in phase 41, so mask numbers do not rise with
		// the phase here.
		maskEntry(35);
	}

	/* Step40での処理 */
	public void Step40Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(109);
		princessOn();
		princessFaceChange(2);
	}

	/* Step41での処理 */
	public void Step41Init()
	{
		princessOff();
		maskEntry(34);
	}

	/* Step42での処理 */
	public void Step42Init()
	{
		maskDelete();
	}

	/* Step43での処理 */
	public void Step43Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(110);
		princessOn();
		princessFaceChange(0);
		// As in Step24Init, princess_back is hidden while text and a mask are visible together;
		// Step49Init restores it.
		princessMask.SetActive(false);
		maskEntry(39);
	}

	/* Step44での処理 */
	public void Step44Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(111);
		princessFaceChange(0);
	}

	/* Step45での処理 */
	public void Step45Init()
	{
		princessOff();
		maskEntry(40);
	}

	/* Step46での処理 */
	public void Step46Init()
	{
		// Only the highlight changes; the arrow moves to ITEM3_ARROW_POS and the finger, which has
		// no position for phase 46, goes to the NONE position.
		maskEntry(41);
	}

	/* Step47での処理 */
	public void Step47Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(112);
		princessOn();
		princessFaceChange(1);
		// Text and mask 42 are shown together; the mask stays through step48 and is removed in
		// Step49Init.
		maskEntry(42);
	}

	/* Step48での処理 */
	public void Step48Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(113);
		princessFaceChange(1);
	}

	/* Step49での処理 */
	public void Step49Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(114);
		princessMask.SetActive(true);
		princessFaceChange(2);
		maskDelete();
	}

	/* Step50での処理 */
	public void Step50Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(115);
		princessFaceChange(2);
	}

	/* Step51での処理 */
	public void Step51Init()
	{
		// Hides the panel without showing any mask.
		princessOff();
	}

	/* Step52での処理 */
	public void Step52Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(116);
		princessOn();
		princessFaceChange(3);
	}

	/* Step53での処理 */
	public void Step53Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(117);
		princessFaceChange(3);
	}

	/* Step54での処理 */
	public void Step54Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(118);
		princessFaceChange(0);
	}

	/* Step55での処理 */
	public void Step55Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(119);
		princessFaceChange(0);
	}

	/* Step56での処理 */
	public void Step56Init()
	{
		princessOff();
		maskEntry(47);
	}

	/* Step57での処理 */
	public void Step57Init()
	{
		maskDelete();
	}

	/* Step58での処理 */
	public void Step58Init()
	{

	}

	/* Step59での処理 */
	public void Step59Init()
	{

	}

	/* Step60での処理 */
	public void Step60Init()
	{

	}

	/* Step61での処理 */
	public void Step61Init()
	{

	}

	/* Step62での処理 */
	public void Step62Init()
	{

	}

	/* Step63での処理 */
	public void Step63Init()
	{

	}

	/* Step64での処理 */
	public void Step64Init()
	{

	}

	/* Step65での処理 */
	public void Step65Init()
	{

	}

	/* Step66での処理 */
	public void Step66Init()
	{

	}

	/* Step67での処理 */
	public void Step67Init()
	{

	}

	/* Step68での処理 */
	public void Step68Init()
	{

	}

	/* Step69での処理 */
	public void Step69Init()
	{

	}

	/* Step70での処理 */
	public void Step70Init()
	{

	}

	/* Step71での処理 */
	public void Step71Init()
	{

	}

	/* Step72での処理 */
	public void Step72Init()
	{

	}

	/* アローダイアログ表示非表示設定 */
	public void ArrowDialog(TutorialPhase step)
	{
		// An existing arrow is kept only when it already sits at the new phase's position, tested
		// with Unity's Vector3 ==, which allows a tiny tolerance. Only position is compared, so a
		// kept arrow keeps its rotation; the pairs 24/25, 43/44 and 47/48 share both, so the arrow
		// stays put across them.
		if (arrow_dialog != null)
		{
			if (ArrowPos(step) == arrow_dialog.transform.localPosition)
			{
				return;
			}
			else
			{
				arrow_dialog.destroy();
				// Clearing the reference sends control into the creation branch below.
				arrow_dialog = null;
			}
		}
		// Reached when no arrow existed or the old one was just removed. An arrow is made for
		// every phase, including those mapped to NONE_ARROW_POS, where it is placed at -999.
		if (arrow_dialog == null)
		{
			arrow_dialog = CommonDialog.show(arrowPrefab);
			// Parenting first makes the localPosition and localRotation below relative to this
			// object, which the position tables assume.
			arrow_dialog.transform.parent = this.transform;
			arrow_dialog.transform.localPosition = ArrowPos(step);
			arrow_dialog.transform.localRotation = ArrowRota(step);
		}
	}

	/// <summary>
	/// Phases not listed fall to NONE_ARROW_POS. The pairs 24/25, 43/44 and 47/48 map to one point
	/// each, so ArrowDialog keeps the arrow within each pair.
	/// </summary>
	public Vector3 ArrowPos(TutorialPhase step)
	{
		switch (step)
		{
			case TutorialPhase.step5:
			{
				return UNIT1_ARROW_POS;		// 1
			}
			case TutorialPhase.step6:
			{
				return UNIT2_ARROW_POS;		// 2
			}
			case TutorialPhase.step13:
			{
				return UNIT3_ARROW_POS;		// 3
			}
			case TutorialPhase.step20:
			{
				return FRIEND_ARROW_POS;		// フレンド
			}
			case TutorialPhase.step24:
			case TutorialPhase.step25:
			{
				return ORB_ARROW_POS;		// オーブ
			}
			case TutorialPhase.step35:
			{
				return DELETE1_ARROW_POS;	// 削除1
			}
			case TutorialPhase.step36:
			{
				return DELETE2_ARROW_POS;	// 削除2
			}
			case TutorialPhase.step39:
			{
				return INC1_ARROW_POS;		// 進む1
			}
			case TutorialPhase.step41:
			{
				return UNIT4_ARROW_POS;		// 4
			}
			case TutorialPhase.step43:
			case TutorialPhase.step44:
			{
				return ITEM1_ARROW_POS;		// アイテム1
			}
			case TutorialPhase.step45:
			{
				return ITEM2_ARROW_POS;		// アイテム2
			}
			case TutorialPhase.step46:
			{
				return ITEM3_ARROW_POS;		// アイテム3
			}
			case TutorialPhase.step47:
			case TutorialPhase.step48:
			{
				return SOUL_CRYSTAL_ARROW_POS;	// 召魔の魂玉
			}
			
			case TutorialPhase.step56:
			{
				return MOVE_ARROW_POS;		// 移動
			}
			default:
			{
				return NONE_ARROW_POS;
			}
		}
	}

	/// <summary>
	/// Angles are in degrees about the z axis: 270 for phases 24, 25, 35 and 36, 180 for 47 and 48,
	/// and no rotation for every other phase.
	/// </summary>
	public Quaternion ArrowRota(TutorialPhase step)
	{
		switch (step)
		{
			case TutorialPhase.step24:
			case TutorialPhase.step25:
			case TutorialPhase.step35:
			case TutorialPhase.step36:
			{
				return Quaternion.AngleAxis(270, new Vector3(0, 0, 1));	// オーブ、アイテム削除
			}
			case TutorialPhase.step47:
			case TutorialPhase.step48:
			{
				return Quaternion.AngleAxis(180, new Vector3(0, 0, 1));	// 召魔の魂玉
			}
			default:
			{
				return Quaternion.identity;
			}

		}
	}

	/* フィンガーダイアログ表示非表示設定 */
	public void FingerDialog(TutorialPhase step)
	{
		// Same keep-or-replace rule as ArrowDialog, but tested against the finger's current
		// position, which doUpdate moves during its loop; a moving finger usually fails the test
		// and is rebuilt with its timer back at 0.
		if (finger_dialog != null)
		{
			if (FingerPos(step) == finger_dialog.transform.localPosition)
			{
				return;
			}
			else
			{
				finger_dialog.destroy();
				finger_dialog = null;
			}
		}
		if (finger_dialog == null)
		{
			// Steps 26 and 29 use fingerPrefab and stay still; every other phase uses
			// fingerPrefab2 and is marked to move, unless its position is the NONE value.
			bool moveflag = false;
			if (step == TutorialPhase.step26 || step == TutorialPhase.step29)
			{
				finger_dialog = CommonDialog.show(fingerPrefab);
			}
			else
			{
				moveflag      = true;
				finger_dialog = CommonDialog.show(fingerPrefab2);
			}
			finger_dialog.transform.parent    = this.transform;
			finger_dialog.transform.localPosition = FingerPos(step);
			// x == -999 marks NONE_FINGER_POS; such a finger is created but not animated.
			if (finger_dialog.transform.localPosition.x != -999f && moveflag == true)
			{
				finger_move_flag = true;
				finger_move_time = 0f;
				// Reads arrow_dialog, so ArrowDialog must already have run for this phase, as
				// StepAdd and StepBack ensure. For step5: (13.6, 0, -41) minus (-32, -16, -41.1)
				// is (45.6, 16, 0.1); with z set to 0 and y lowered by 5 the offset is (45.6, 11,
				// 0), so the finger travels from (-32, -16) to (13.6, -5), 5 units below the
				// arrow.
				finger_move_add = (arrow_dialog.transform.localPosition - finger_dialog.transform.localPosition);
				finger_move_add.z  = 0f;
				finger_move_add.y -= 5f;
				// For the delete phases the path is vertical only: in step35, (21, -19) minus (14,
				// 2) is (7, -21), and after the y shift and zeroing x the offset is (0, -26, 0),
				// so the finger drops from (14, 2) to (14, -24).
				if (step == TutorialPhase.step35 || step == TutorialPhase.step36)
				{
					finger_move_add.x = 0f;
				}
			}
			else
			{
				// With the flag off, doUpdate leaves a still or parked finger where it is.
				finger_move_flag = false;
			}
		}
	}

	/// <summary>
	/// Covers fewer phases than ArrowPos: 24, 25, 39, 43, 44, 46, 47 and 48 have an arrow but get
	/// NONE_FINGER_POS, while 26 and 29 have a finger but no arrow target.
	/// </summary>
	public Vector3 FingerPos(TutorialPhase step)
	{
		switch (step)
		{
			case TutorialPhase.step5:
			{
				return UNIT1_FINGER_POS;		// 1
			}
			case TutorialPhase.step6:
			{
				return UNIT2_FINGER_POS;		// 2
			}
			case TutorialPhase.step13:
			{
				return UNIT3_FINGER_POS;		// 3
			}
			case TutorialPhase.step20:
			{
				return FRIEND_FINGER_POS;	// フレンド
			}
			case TutorialPhase.step26:
			{
				return PRE_SKILL_FINGER_POS;	// スキル発動前
			}
			case TutorialPhase.step29:
			{
				return SKILL_FINGER_POS;	// スキル発動後
			}
			case TutorialPhase.step35:
			{
				return DELETE1_FINGER_POS;	// 削除1
			}
			case TutorialPhase.step36:
			{
				return DELETE2_FINGER_POS;	// 削除2
			}
			case TutorialPhase.step41:
			{
				return UNIT4_FINGER_POS;		// 4
			}
			case TutorialPhase.step45:
			{
				return ITEM_FINGER_POS;		// アイテム
			}
			case TutorialPhase.step56:
			{
				return MOVE_FINGER_POS;		// 移動
			}
			default:
			{
				return NONE_FINGER_POS;
			}
		}
	}

	/// <summary>
	/// Hides both the princess panel and the object found as Background in Start.
	/// </summary>
	private void allOff()
	{
		princessText.SetActive(false);
		background.SetActive(false);
	}

	private void princessOn()
	{
		princessText.SetActive(true);
	}

	/// <summary>
	/// Deactivating princessText also hides its children, including the faces and text_base.
	/// </summary>
	private void princessOff()
	{
		princessText.SetActive(false);
	}

	/// <summary>
	/// After a call with 0 to 4 exactly one of the five faces is active; any other number leaves
	/// them as they were. Face states persist while the panel is hidden, so the next princessOn
	/// shows the last face set.
	/// </summary>
	private void princessFaceChange(int num)
	{
		switch (num)
		{
			case 0:
			{
				face_0.SetActive(true);
				face_1.SetActive(false);
				face_2.SetActive(false);
				face_3.SetActive(false);
				face_4.SetActive(false);
				break;
			}
			case 1:
			{
				face_0.SetActive(false);
				face_1.SetActive(true);
				face_2.SetActive(false);
				face_3.SetActive(false);
				face_4.SetActive(false);
				break;
			}
			case 2:
			{
				face_0.SetActive(false);
				face_1.SetActive(false);
				face_2.SetActive(true);
				face_3.SetActive(false);
				face_4.SetActive(false);
				break;
			}
			case 3:
			{
				face_0.SetActive(false);
				face_1.SetActive(false);
				face_2.SetActive(false);
				face_3.SetActive(true);
				face_4.SetActive(false);
				break;
			}
			case 4:
			{
				face_0.SetActive(false);
				face_1.SetActive(false);
				face_2.SetActive(false);
				face_3.SetActive(false);
				face_4.SetActive(true);
				break;
			}
		}
	}

	/// <summary>
	/// Turns the mask parent on, then exactly one of the sixteen mask5_ children whose suffix
	/// equals num: 3, 4, 10, 16, 20, 21, 24, 31, 32, 34, 35, 39, 40, 41, 42 or 47. Any other num
	/// shows the parent with the children left as they were.
	/// </summary>
	private void maskEntry(int num)
	{
		mask.SetActive(true);
		switch (num)
		{
			case 3:
			{
				mask5_3.SetActive(true);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 4:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(true);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 10:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(true);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 16:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(true);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 20:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(true);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 21:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(true);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 24:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(true);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 31:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(true);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 32:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(true);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 34:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(true);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 35:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(true);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 39:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(true);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 40:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(true);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 41:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(true);
				mask5_42.SetActive(false);
				mask5_47.SetActive(false);
				break;
			}
			case 42:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(true);
				mask5_47.SetActive(false);
				break;
			}
			case 47:
			{
				mask5_3.SetActive(false);
				mask5_4.SetActive(false);
				mask5_10.SetActive(false);
				mask5_16.SetActive(false);
				mask5_20.SetActive(false);
				mask5_21.SetActive(false);
				mask5_24.SetActive(false);
				mask5_31.SetActive(false);
				mask5_32.SetActive(false);
				mask5_34.SetActive(false);
				mask5_35.SetActive(false);
				mask5_39.SetActive(false);
				mask5_40.SetActive(false);
				mask5_41.SetActive(false);
				mask5_42.SetActive(false);
				mask5_47.SetActive(true);
				break;
			}
		}
	}

	/// <summary>
	/// Deactivates only the parent; child states remain, and maskEntry sets every child in the same
	/// call that turns the parent back on.
	/// </summary>
	private void maskDelete()
	{
		mask.SetActive(false);
	}
}
