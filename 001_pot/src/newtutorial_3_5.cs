/*
 * Runs a numbered tutorial page as a phase value that walks through an ordered enum, where each
 * phase decides which prompt, princess face, highlight mask and pointing finger are shown. Start
 * caches child objects, hides the princess window, spawns the message triangle and hands this
 * instance to the static ui_dollmenu_enhance. Outside code must call doUpdate repeatedly for
 * phases to act. Tap-driven phases install a textArea handler that calls StepAdd, which advances
 * the enum, rebuilds the arrow and finger markers and reports the new phase through
 * Tutorial3_FunctionChangeStep. The public StepNInit methods set the visuals for each phase, and
 * nothing in this class calls them.
 */
using UnityEngine;

public class newtutorial_3_5 : MonoBehaviour
{
	[SerializeField] GameObject arrowPrefab;
	[SerializeField] GameObject fingerPrefab;
	[SerializeField] GameObject princessText;
	/// <summary>
	/// Tap target whose onTapedEvent delegate is replaced by the tap-driven steps; this class never
	/// clears it, so the last assigned handler stays attached.
	/// </summary>
	[SerializeField] Control textArea;
	[SerializeField] GameObject tutorialText;
	[SerializeField] GameObject sankakuPrefab;
	[SerializeField] GameObject mask;

	/// <summary>
	/// Markers created through CommonDialog.show; each one is kept while the next phase wants the
	/// same local position, and destroyed and recreated otherwise.
	/// </summary>
	private CommonDialog arrow_dialog = null;
	private CommonDialog finger_dialog = null;

	private GameObject background;

	/// <summary>
	/// Cached in Start from the princess object's children; princessFaceChange keeps exactly one of
	/// them active for values 0 to 4.
	/// </summary>
	private GameObject face_0;
	private GameObject face_1;
	private GameObject face_2;
	private GameObject face_3;
	private GameObject face_4;

	/// <summary>
	/// Highlight overlays under mask, named by the number maskEntry takes; after a matching
	/// maskEntry call only one of them is active.
	/// </summary>
	private GameObject mask3_30;
	private GameObject mask3_33;
	private GameObject mask3_36;
	private GameObject mask3_37;
	private GameObject mask3_38;
	private GameObject mask3_39;
	private GameObject mask3_42;

	/// <summary>
	/// Spawned by Instantiate with no parent, so it is not a child of this object and SelfDestroy
	/// has to destroy it on its own.
	/// </summary>
	private GameObject sankakuObj;


	//static ステップ
	static ui_dollmenu_enhance _enhance = null;
	/// <summary>
	/// Static, so every instance shares one slot; it must be assigned before Start runs, otherwise
	/// Start skips registration and the phase keeps its serialized value.
	/// </summary>
	public static ui_dollmenu_enhance ui_dollmenu_enhance
	{
		get
		{
			return _enhance;
		}
		set
		{
			_enhance = value;
		}
	}

	//メインフェーズのget、set
	
	[SerializeField] TutorialPhase phase;
	/// <summary>
	/// Plain wrapper over the serialized field; setting it neither rebuilds markers nor notifies
	/// the menu, unlike StepAdd and StepBack.
	/// </summary>
	public TutorialPhase Phase{
		get {
			return phase;
		}
		set
		{
			phase = value;
		}
	}

	
	// 矢印の非表示位置
	static Vector3 NONE_ARROW_POS = new Vector3(-999f, -999f, -999f);
	// ゆびさしの非表示位置
	static Vector3 NONE_FINGER_POS = new Vector3(-999f, -999f, -999f);
	// ゆびさし表示位置：ユニットを決断
	static Vector3 UNIT_FINGER_POS = new Vector3(25, 9, -41);
	// ゆびさし表示位置：ユニットを決断2
	static Vector3 UNIT_SET_FINGER_POS = new Vector3(22, 8, -41);
	//ゆびさし表示位置2-1
	static Vector3 SELECT1_FINGER_POS = new Vector3(-11, 10, -41);
	//ゆびさし表示位置2-2
	static Vector3 SELECT2_FINGER_POS = new Vector3(-2, 10, -41);
	//ゆびさし表示位置2-3
	static Vector3 SELECT3_FINGER_POS = new Vector3(7, 10, -41);
	//ゆびさし表示位置2-4
	static Vector3 SELECT4_FINGER_POS = new Vector3(-29, 1, -41);
	//ゆびさし表示位置2-5
	static Vector3 SET_FINGER_POS = new Vector3(26, -9, -41);



	// Use this for initialization
	void Start()
	{
		// GameObject.Find only returns active objects, so Background has to be active when Start
		// runs; it is hidden right away.
		background = GameObject.Find ("Background");
		background.SetActive (false);

		GameObject g = princessText.transform.FindChild ("new_tutorial_princess").gameObject;
		face_0 = g.transform.FindChild ("face_0").gameObject;
		face_1 = g.transform.FindChild ("face_1").gameObject;
		face_2 = g.transform.FindChild ("face_2").gameObject;
		face_3 = g.transform.FindChild ("face_3").gameObject;
		face_4 = g.transform.FindChild ("face_4").gameObject;

		mask3_30 = mask.transform.FindChild ("mask3_30").gameObject;
		mask3_33 = mask.transform.FindChild ("mask3_33").gameObject;
		mask3_36 = mask.transform.FindChild ("mask3_36").gameObject;
		mask3_37 = mask.transform.FindChild ("mask3_37").gameObject;
		mask3_38 = mask.transform.FindChild ("mask3_38").gameObject;
		mask3_39 = mask.transform.FindChild ("mask3_39").gameObject;
		mask3_42 = mask.transform.FindChild ("mask3_42").gameObject;

		// Hides the princess window and background until a StepNInit shows the princess again.
		allOff ();
		sankakuObj = Instantiate (sankakuPrefab) as GameObject;
		MessageSankaku MesSankaku = sankakuObj.GetComponent<MessageSankaku> ();
		GameObject tBase = princessText.transform.FindChild ("text_base").gameObject;
		MesSankaku.WindowPosSet (tBase);

		//staticに自分自身を渡す
		if (ui_dollmenu_enhance != null)
		{
			// Registers this instance on the menu object and starts at init, which doUpdate turns
			// into step1 on its first call.
			ui_dollmenu_enhance.tutorial_scene_3_5 = this;
			Phase = TutorialPhase.init;
		}
	}

	public void SelfDestroy ()
	{
		GameObject.Destroy( sankakuObj );
		GameObject.Destroy(this.gameObject);
	}
	
	public void StepAdd()
	{
		// The phase changes first, so both marker rebuilds and the menu's step callback see the
		// new value.
		Phase = NextStep (Phase);
		ArrowDialog(Phase);
		FingerDialog(Phase);
		if (ui_dollmenu_enhance != null) {
			ui_dollmenu_enhance.Tutorial3_FunctionChangeStep (Phase);
		}
	}
	private TutorialPhase NextStep(TutorialPhase phase)
	{
		// 現在のステップ
		
		int getArray = (int)phase;
		// Plain integer step on the enum: step3 (value 4) becomes step4 (value 5), so the
		// declaration order of TutorialPhase is the tutorial order.
		getArray++;
		
		return (TutorialPhase)getArray;
	}
	
	
	public void StepBack()
	{
		Phase = BackStep (Phase);
		ArrowDialog(Phase);
		FingerDialog(Phase);
		if (ui_dollmenu_enhance != null) {
			ui_dollmenu_enhance.Tutorial3_FunctionChangeStep (Phase);
		}
	}
	
	private TutorialPhase BackStep(TutorialPhase phase)
	{
		// 現在のステップ
		int getArray = (int)phase;
		// Mirror of NextStep: step5 (value 6) becomes step4 (value 5).
		getArray--;

		return (TutorialPhase)getArray;
	}

	
/*-------------------------*
 * 更新
 *-------------------------*/
	public void doUpdate()
	{
		// Reads the field directly, so a phase changed by a tap handler is acted on at the next
		// doUpdate call.
		switch (phase)
		{
		// ぷりんせすが出る直前。
		case TutorialPhase.init:
			// Moves on without StepAdd, so no markers are built and the menu is not notified for
			// this transition.
			Phase = TutorialPhase.step1;
			break;
			
			// コレの後ろに「タップすると」という文章。
		case TutorialPhase.step1:
			FunctionStep1 ();
			break;
			
			// タップすると「説明が始まるよ」
		case TutorialPhase.step2:
			FunctionStep2 ();
			break;
			//背景が切り替わって、練習モード中の説明開始。
			// ここから3行。
		case TutorialPhase.step3:
			FunctionStep3 ();
			break;
			
			//タップすると
		case TutorialPhase.step4:
			FunctionStep4 ();
			break;
			
			// 「ユニットを選択してみましょう」
		case TutorialPhase.step5:
			FunctionStep5 ();
			break;
			
			//「決定ボタンをタップして決断しよう」
		case TutorialPhase.step6:
			FunctionStep6 ();
			break;
			
			//タップ
		case TutorialPhase.step7:
			FunctionStep7 ();
			break;
			
			//「ユニットを決まったよ」
		case TutorialPhase.step8:
			FunctionStep8 ();
			break;
			
			//「決まったユニットに、この経験値を上げるという意味です」
		case TutorialPhase.step9:
			FunctionStep9 ();
			break;
			
		case TutorialPhase.step10:
			FunctionStep10 ();
			break;
			
			//タップ
		case TutorialPhase.step11:
			FunctionStep11 ();
			break;
			
			//「この練兵アイテムで、育成してみよう」
		case TutorialPhase.step12:
			FunctionStep12 ();
			break;
			
			// 点滅画位置のチェック
		case TutorialPhase.step13:
			FunctionStep13 ();
			break;
		
		// 並び替えボタンだよ
		case TutorialPhase.step14:
			FunctionStep14 ();
			break;
			
			// 演出
		case TutorialPhase.step15:
			FunctionStep15 ();
			break;			

		//============
		//演出による追加エントリー
		//============			
		case TutorialPhase.step16:
			FunctionStep16 ();
			break;
			
		// 演出
		case TutorialPhase.step17:
			FunctionStep17 ();
			break;
			
		//「ユニットの能力を見てみよう」
		case TutorialPhase.step18:
			FunctionStep18 ();
			break;
			
			//演出
		case TutorialPhase.step19:
			FunctionStep19 ();
			break;
			
		//「それぞれの面についている数値が上がったね」
		case TutorialPhase.step20:
			FunctionStep20 ();
			break;
			
			//タップ
		case TutorialPhase.step21:
			FunctionStep21 ();
			break;

			//タップ
		case TutorialPhase.step22:
			FunctionStep22 ();
			break;			

		//初期戻り位置
		case TutorialPhase.step23:
			FunctionStep23 ();
			break;
		}
	}

	private void FunctionStep1()
	{
	}
	private void FunctionStep2()
	{
	}
	/// <summary>
	/// Reassigned on every doUpdate call while in this phase; a tap then goes through StepAdd and
	/// moves to step4.
	/// </summary>
	private void FunctionStep3()
	{
		// アクションを起こせるのはココだけ
		textArea.onTapedEvent = (c, a, b) => 
		{
			StepAdd();
		};
	}
	private void FunctionStep4()
	{
		// アクションを起こせるのはココだけ
		textArea.onTapedEvent = (c, a, b) => 
		{
			StepAdd();
		};
	}
	/// <summary>
	/// Sets no handler, so whatever handler an earlier step assigned stays attached while in this
	/// phase.
	/// </summary>
	private void FunctionStep5()
	{
	}
	private void FunctionStep6()
	{
	}
	private void FunctionStep7()
	{
		textArea.onTapedEvent = (c, a, b) => 
		{
			StepAdd();
		};
	}
	private void FunctionStep8()
	{
		textArea.onTapedEvent = (c, a, b) => 
		{
			StepAdd();
		};
	}
	private void FunctionStep9()
	{
		//「決まったユニットに、この経験値を上げるという意味です」
	}
	private void FunctionStep10()
	{
	}
	private void FunctionStep11()
	{
		textArea.onTapedEvent = (c, a, b) => 
		{
			StepAdd();
		};
	}
	private void FunctionStep12()
	{
		textArea.onTapedEvent = (c, a, b) => 
		{
			StepAdd();
		};
	}
	private void FunctionStep13()
	{
		
	}
	private void FunctionStep14()
	{
	
	}
	private void FunctionStep15()
	{
	
	}
	
	//============
	//演出による追加エントリー
	//============	
	private void FunctionStep16()
	{
	}
	private void FunctionStep17()
	{
	}
	private void FunctionStep18()
	{
		textArea.onTapedEvent = (c, a, b) => 
		{
			StepAdd();
		};
	}
	private void FunctionStep19()
	{
	}
	private void FunctionStep20()
	{
	}
	private void FunctionStep21()
	{
		textArea.onTapedEvent = (c, a, b) => 
		{
			StepAdd();
		};
	}
	private void FunctionStep22()
	{
	}
	private void FunctionStep23()
	{
	}
	
	public void Step2Init()
	{
	}
	public void Step3Init()
	{
		// Writes the prompt looked up by tutorial text id, then shows the princess window with
		// face 1.
		tutorialText.GetComponent<TextMesh> ().text = pot.MstData.LibraryTextData.GetTutorialText (62);
		princessOn ();
		princessFaceChange (1);
	}
	public void Step4Init()
	{
		tutorialText.GetComponent<TextMesh> ().text = pot.MstData.LibraryTextData.GetTutorialText (63);
		princessFaceChange (1);
	}
	/// <summary>
	/// Hides the princess and shows highlight 30; for this same phase FingerPos places the finger
	/// at UNIT_FINGER_POS.
	/// </summary>
	public void Step5Init()
	{
		princessOff ();
		maskEntry (30);
	}
	/// <summary>
	/// Only hides the mask parent; the child flags stay as they were until the next maskEntry sets
	/// them.
	/// </summary>
	public void Step6Init()
	{
		maskDelete ();
	}
	public void Step7Init()
	{
		tutorialText.GetComponent<TextMesh> ().text = pot.MstData.LibraryTextData.GetTutorialText (64);
		princessOn();
		princessFaceChange (0);
	}
	public void Step8Init()
	{
		tutorialText.GetComponent<TextMesh> ().text = pot.MstData.LibraryTextData.GetTutorialText (65);
		princessFaceChange (0);
	}
	public void Step9Init()
	{
		princessOff ();
		maskEntry (33);
	}
	public void Step10Init()
	{
		maskDelete ();
	}
	public void Step11Init()
	{
		tutorialText.GetComponent<TextMesh> ().text = pot.MstData.LibraryTextData.GetTutorialText (66);
		princessOn ();
		princessFaceChange (0);
	}
	public void Step12Init()
	{
		tutorialText.GetComponent<TextMesh> ().text = pot.MstData.LibraryTextData.GetTutorialText (67);
		princessFaceChange (0);
	}
	/// <summary>
	/// Steps 13 to 16 switch highlights 38, 39, 37 and 36 in turn while FingerPos moves the finger
	/// through the four SELECT positions.
	/// </summary>
	public void Step13Init()
	{
		princessOff ();
		maskEntry (38);
	}
	public void Step14Init()
	{
		maskEntry (39);
	}
	public void Step15Init()
	{
		maskEntry (37);
	}
	public void Step16Init()
	{
		maskEntry (36);
	}
	public void Step17Init()
	{
		maskDelete ();
	}
	public void Step18Init()
	{
		tutorialText.GetComponent<TextMesh> ().text = pot.MstData.LibraryTextData.GetTutorialText (68);
		princessOn ();
		princessFaceChange (1);
	}
	/// <summary>
	/// Highlight 42 is paired with the finger at SET_FINGER_POS, which FingerPos returns for
	/// step19.
	/// </summary>
	public void Step19Init()
	{
		princessOff ();
		maskEntry (42);
	}
	public void Step20Init()
	{
		maskDelete ();
	}
	public void Step21Init()
	{
		tutorialText.GetComponent<TextMesh> ().text = pot.MstData.LibraryTextData.GetTutorialText (69);
		princessOn ();
		princessFaceChange (4);
	}
	/// <summary>
	/// Repeats the step-19 highlight, and FingerPos gives step22 the same SET_FINGER_POS.
	/// </summary>
	public void Step22Init()
	{
		princessOff ();
		maskEntry (42);
	}
	public void Step23Init()
	{
	}
	
	//============
	//描画エントリー
	//============
	public void ArrowDialog(TutorialPhase step)
	{				
		// Keeps the existing arrow when the new phase wants the same local position and only
		// updates its rotation; otherwise it is destroyed and rebuilt.
		if ( arrow_dialog != null )
		{
			// Unity's Vector3 equality is approximate, so tiny float differences still count as
			// the same position.
			if ( ArrowPos(step) == arrow_dialog.transform.localPosition )
			{
				arrow_dialog.transform.localRotation = ArrowRota(step);			
				return;
			}
			arrow_dialog.destroy();
			arrow_dialog = null;
		}

		
		if ( arrow_dialog == null )
		{
			arrow_dialog = CommonDialog.show( arrowPrefab );
			// Parent is set before localPosition so the position is taken relative to this object.
			arrow_dialog.transform.parent = this.transform;
			arrow_dialog.transform.localPosition = ArrowPos(step);
			arrow_dialog.transform.localRotation = ArrowRota(step);			
		}
	}
	
	public Vector3 ArrowPos(TutorialPhase step)
	{
		//何もない時は-999, -999, -999の位置にご移動
		switch(step)
		{
		}
		// With no cases, every step gets the off-screen point, so after the first build the same
		// arrow is reused.
		return NONE_ARROW_POS;
	}

	public Quaternion ArrowRota(TutorialPhase step)
	{
		//通常は回転させない
		switch(step)
		{

		}
		return Quaternion.identity;
	}
	
	public void FingerDialog(TutorialPhase step)
	{
		// Same keep-or-rebuild rule as ArrowDialog, without rotation.
		if ( finger_dialog != null )
		{
			// Example: step13 to step14 moves the target from (-11,10,-41) to (-2,10,-41), so the
			// finger is destroyed and shown again; step5 to step6 changes to NONE_FINGER_POS and
			// rebuilds the same way.
			if ( FingerPos(step) == finger_dialog.transform.localPosition )
			{
				return;
			}
			finger_dialog.destroy();
			finger_dialog = null;
		}
		
		
		if ( finger_dialog == null )
		{
			finger_dialog = CommonDialog.show( fingerPrefab );
			finger_dialog.transform.parent = this.transform;
			finger_dialog.transform.localPosition = FingerPos(step);
		}
	}
	
	public Vector3 FingerPos(TutorialPhase step)
	{
		//何もない時は-999, -999, -999の位置にご移動
		switch(step)
		{
		case TutorialPhase.step5:
			return UNIT_FINGER_POS;
		case TutorialPhase.step9:
			return UNIT_SET_FINGER_POS;
		case TutorialPhase.step13:
			return SELECT1_FINGER_POS;
		case TutorialPhase.step14:
			return SELECT2_FINGER_POS;
		case TutorialPhase.step15:
			return SELECT3_FINGER_POS;
		case TutorialPhase.step16:
			return SELECT4_FINGER_POS;
		case TutorialPhase.step19:
			return SET_FINGER_POS;
		case TutorialPhase.step22:
			return SET_FINGER_POS;
		}
		// Phases without a case, including init, park the finger at -999 on every axis rather than
		// leaving it unbuilt.
		return NONE_FINGER_POS;
	}
	
	//オフにする
	private void allOff()
	{
		// Background is the scene object found in Start, so this relies on Start having run.
		princessText.SetActive (false);
		background.SetActive (false);
	}
	private void princessOn()
	{
		princessText.SetActive (true);
	}
	private void princessOff()
	{
		princessText.SetActive (false);
	}
	private void princessFaceChange(int num)
	{
		// Values outside 0 to 4 leave every face as it was.
		switch (num)
		{
		case 0:
			face_0.SetActive (true);
			face_1.SetActive (false);
			face_2.SetActive (false);
			face_3.SetActive (false);
			face_4.SetActive (false);
			break;
		case 1:
			face_0.SetActive (false);
			face_1.SetActive (true);
			face_2.SetActive (false);
			face_3.SetActive (false);
			face_4.SetActive (false);
			break;
		case 2:
			face_0.SetActive (false);
			face_1.SetActive (false);
			face_2.SetActive (true);
			face_3.SetActive (false);
			face_4.SetActive (false);
			break;
		case 3:
			face_0.SetActive (false);
			face_1.SetActive (false);
			face_2.SetActive (false);
			face_3.SetActive (true);
			face_4.SetActive (false);
			break;
		case 4:
			face_0.SetActive (false);
			face_1.SetActive (false);
			face_2.SetActive (false);
			face_3.SetActive (false);
			face_4.SetActive (true);
			break;
		}
	}
	private void maskEntry(int num)
	{
		// The parent is switched on first; a number with no case leaves the children as they were.
		mask.SetActive (true);
		switch(num)
		{
		case 30:
			mask3_30.SetActive( true);
			mask3_33.SetActive( false );
			mask3_36.SetActive( false );
			mask3_37.SetActive( false );
			mask3_38.SetActive( false );
			mask3_39.SetActive( false );
			mask3_42.SetActive( false );
			break;
		case 33:
			mask3_30.SetActive( false );
			mask3_33.SetActive( true );
			mask3_36.SetActive( false );
			mask3_37.SetActive( false );
			mask3_38.SetActive( false );
			mask3_39.SetActive( false );
			mask3_42.SetActive( false );
			break;
		case 36:
			mask3_30.SetActive( false );
			mask3_33.SetActive( false );
			mask3_36.SetActive( true );
			mask3_37.SetActive( false );
			mask3_38.SetActive( false );
			mask3_39.SetActive( false );
			mask3_42.SetActive( false );
			break;
		case 37:
			mask3_30.SetActive( false );
			mask3_33.SetActive( false );
			mask3_36.SetActive( false );
			mask3_37.SetActive( true );
			mask3_38.SetActive( false );
			mask3_39.SetActive( false );
			mask3_42.SetActive( false );
			break;
		case 38:
			mask3_30.SetActive( false );
			mask3_33.SetActive( false );
			mask3_36.SetActive( false );
			mask3_37.SetActive( false );
			mask3_38.SetActive( true );
			mask3_39.SetActive( false );
			mask3_42.SetActive( false );
			break;
		case 39:
			mask3_30.SetActive( false );
			mask3_33.SetActive( false );
			mask3_36.SetActive( false );
			mask3_37.SetActive( false );
			mask3_38.SetActive( false );
			mask3_39.SetActive( true );
			mask3_42.SetActive( false );
			break;
		case 42:
			mask3_30.SetActive( false );
			mask3_33.SetActive( false );
			mask3_36.SetActive( false );
			mask3_37.SetActive( false );
			mask3_38.SetActive( false );
			mask3_39.SetActive( false );
			mask3_42.SetActive( true );
			break;
		}
	}
	/// <summary>
	/// Leaves the child flags as they are; only the parent is switched off.
	/// </summary>
	private void maskDelete()
	{
		mask.SetActive (false);
	}

	
	/// <summary>
	/// Order matters: NextStep and BackStep add or subtract one on the int value, so inserting a
	/// member shifts every later step and the phase values the menu receives.
	/// </summary>
	public enum TutorialPhase
	{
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
		step23
	}
}
