/*
 * Runs a seven-step tutorial page with the same machinery: Start caches the princess faces, hides
 * the window, spawns the message triangle and registers on the static DollEnhance_Result object.
 * Outside code then calls doUpdate, which dispatches on the phase. Steps 4 to 6 attach a textArea
 * handler that calls StepAdd, which advances the enum, rebuilds the arrow and finger markers and
 * reports the phase through Tutorial3_FunctionChangeStep. Both marker position lookups have no
 * cases, so the markers stay at the off-screen point.
 */
using UnityEngine;

public class newtutorial_3_6 : MonoBehaviour
{
	[SerializeField] GameObject arrowPrefab;
	[SerializeField] GameObject fingerPrefab;
	[SerializeField] GameObject princessText;
	/// <summary>
	/// Tap target; the handler assigned by steps 4 to 6 stays attached until replaced, as nothing
	/// here clears it.
	/// </summary>
	[SerializeField] Control textArea;
	[SerializeField] GameObject sankakuPrefab;
	[SerializeField] GameObject tutorialText;
	
	private CommonDialog arrow_dialog = null;
	private CommonDialog finger_dialog = null;

	private GameObject background;
	
	private GameObject face_0;
	private GameObject face_1;
	private GameObject face_2;
	private GameObject face_3;
	private GameObject face_4;
	
	/// <summary>
	/// Created at scene root in Start, so SelfDestroy destroys it separately from this object.
	/// </summary>
	private GameObject sankakuObj;
	
	//static ステップ
	static DollEnhance_Result _result = null;
	/// <summary>
	/// Shared static slot that must be filled before Start runs for this instance to register and
	/// reset to init.
	/// </summary>
	public static DollEnhance_Result DollEnhance_Result
	{
		get
		{
			return _result;
		}
		set
		{
			_result = value;
		}
	}
	
	//メインフェーズのget、set
	
	[SerializeField] TutorialPhase phase;
	/// <summary>
	/// Setting this directly skips marker rebuilds and the step callback that StepAdd and StepBack
	/// perform.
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



	// Use this for initialization
	void Start()
	{
		// GameObject.Find only sees active objects, so Background must be active when Start runs.
		background = GameObject.Find ("Background");
		background.SetActive (false);
		
		GameObject g = princessText.transform.FindChild ("new_tutorial_princess").gameObject;
		face_0 = g.transform.FindChild ("face_0").gameObject;
		face_1 = g.transform.FindChild ("face_1").gameObject;
		face_2 = g.transform.FindChild ("face_2").gameObject;
		face_3 = g.transform.FindChild ("face_3").gameObject;
		face_4 = g.transform.FindChild ("face_4").gameObject;
		
		allOff ();
		sankakuObj = Instantiate (sankakuPrefab) as GameObject;
		MessageSankaku MesSankaku = sankakuObj.GetComponent<MessageSankaku> ();
		GameObject tBase = princessText.transform.FindChild ("text_base").gameObject;
		MesSankaku.WindowPosSet (tBase);
		
		//staticに自分自身を渡す
		if (DollEnhance_Result != null)
		{
			// Registration and the reset to init both depend on the static being set.
			DollEnhance_Result.tutorial_scene_3_6 = this;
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
		// Phase is updated before markers and callback so they all use the new step.
		Phase = NextStep (Phase);
		ArrowDialog(Phase);
		FingerDialog(Phase);
		if (DollEnhance_Result != null) {
			DollEnhance_Result.Tutorial3_FunctionChangeStep (Phase);
		}
	}
	private TutorialPhase NextStep(TutorialPhase phase)
	{
		// 現在のステップ
		
		int getArray = (int)phase;
		// Integer increment: step4 (value 5) becomes step5 (value 6), following enum declaration
		// order.
		getArray++;
		
		return (TutorialPhase)getArray;
	}
	
	
	public void StepBack()
	{
		Phase = BackStep (Phase);
		ArrowDialog(Phase);
		FingerDialog(Phase);
		if (DollEnhance_Result != null) {
			DollEnhance_Result.Tutorial3_FunctionChangeStep (Phase);
		}
	}
	
	private TutorialPhase BackStep(TutorialPhase phase)
	{
		// 現在のステップ
		int getArray = (int)phase;
		// Integer decrement: step6 (value 7) becomes step5 (value 6).
		getArray--;
		
		return (TutorialPhase)getArray;
	}
	
	
	/*-------------------------*
 * 更新
 *-------------------------*/
	public void doUpdate()
	{
		switch (phase)
		{
		case TutorialPhase.init:
			// Skips StepAdd, so no markers are built and no callback fires for this transition.
			Phase = TutorialPhase.step1;
			break;
			
		case TutorialPhase.step1:
			FunctionStep1 ();
			break;
			
		case TutorialPhase.step2:
			FunctionStep2 ();
			break;

		case TutorialPhase.step3:
			FunctionStep3 ();
			break;
			
		case TutorialPhase.step4:
			FunctionStep4 ();
			break;
			
		case TutorialPhase.step5:
			FunctionStep5 ();
			break;
			
		case TutorialPhase.step6:
			FunctionStep6 ();
			break;
			
		case TutorialPhase.step7:
			FunctionStep7 ();
			break;
		}
	}
	
	private void FunctionStep1 ()
	{
	}
	private void FunctionStep2 ()
	{
	}
	private void FunctionStep3 ()
	{
	}
	/// <summary>
	/// Reassigned on every doUpdate call while in this phase; a tap advances to step5.
	/// </summary>
	private void FunctionStep4 ()
	{
		// アクションを起こせるのはココだけ
		textArea.onTapedEvent = (c, a, b) => {
			StepAdd ();
		};
	}
	private void FunctionStep5 ()
	{
		textArea.onTapedEvent = (c, a, b) => {
			StepAdd ();
		};
	}
	private void FunctionStep6 ()
	{
		textArea.onTapedEvent = (c, a, b) => {
			StepAdd ();
		};
	}
	/// <summary>
	/// No handler is set, so the step-6 handler stays attached in this final phase.
	/// </summary>
	private void FunctionStep7 ()
	{
	}
	
	public void Step2Init()
	{
	}
	public void Step3Init()
	{
	}
	public void Step4Init()
	{
		// Shows the prompt for tutorial text id 70 with face 1.
		tutorialText.GetComponent<TextMesh> ().text = pot.MstData.LibraryTextData.GetTutorialText (70);
		princessOn ();
		princessFaceChange (1);
	}
	public void Step5Init()
	{
		tutorialText.GetComponent<TextMesh> ().text = pot.MstData.LibraryTextData.GetTutorialText (71);		
		princessFaceChange (1);
	}
	public void Step6Init()
	{
		tutorialText.GetComponent<TextMesh> ().text = pot.MstData.LibraryTextData.GetTutorialText (72);
		princessFaceChange (0);
	}
	public void Step7Init()
	{
		// Hides both the princess window and background at the end of the page.
		allOff ();
	}
	
	//============
	//描画エントリー
	//============
	public void ArrowDialog(TutorialPhase step)
	{				
		// Reuses the arrow if the position matches, only refreshing rotation; otherwise destroys
		// and rebuilds it.
		if ( arrow_dialog != null )
		{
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
			// Parent first, so the following localPosition is relative to this object.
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
		if ( finger_dialog != null )
		{
			// FingerPos returns the same point for every step, so after the first build this check
			// keeps the one finger.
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
		}
		// Every step, including init, gets -999 on each axis.
		return NONE_FINGER_POS;
	}
	
	//オフにする
	private void allOff()
	{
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
		// Only 0 to 4 are handled; any other value leaves the faces unchanged.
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

	
	/// <summary>
	/// NextStep and BackStep rely on this declaration order; adding a member shifts later values.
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
	}
}
