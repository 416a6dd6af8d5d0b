/*
 * Runs a numbered tutorial sequence that the party menu drives: the phase runs from init (100) to
 * step110 and moves one step at a time through StepAdd and StepBack. After each move, the arrow
 * and finger dialogs are placed for the new phase and the static party menu reference is told the
 * new step. doUpdate runs the handler for the current phase, and in some phases that handler makes
 * a tap on the text area advance the step. The StepNInit methods set the princess text, face and
 * mask for their step. Start must run first, because it looks up the child objects that the other
 * methods use.
 */
using UnityEngine;

public class newtutorial_3_4 : MonoBehaviour {

	[SerializeField] private GameObject arrowPrefab;
	[SerializeField] private GameObject fingerPrefab;
	[SerializeField] private GameObject princessText;
	[SerializeField] private Control textArea;
	[SerializeField] private GameObject tutorialText;
	[SerializeField] private GameObject sankakuPrefab;
	
	
	
	[SerializeField] private GameObject mask;
	
	/// <summary>
	/// These hold the arrow and finger dialogs currently on screen; each is destroyed and shown
	/// again whenever its phase asks for a different local position.
	/// </summary>
	private CommonDialog arrow_dialog;
	private CommonDialog finger_dialog;
	
	// 背景
	private GameObject background;
	// プリンセスの表情
	private GameObject face_0;
	private GameObject face_1;
	private GameObject face_2;
	private GameObject face_3;
	private GameObject face_4;
	
	// マスク
	private GameObject mask3_4;
	private GameObject mask3_27;
	
	// サンカク
	private GameObject sankakuObj;
	
	// ステップ
	public enum TutorialPhase
	{
		/// <summary>
		/// The values run in an unbroken sequence, so NextStep and BackStep can move between phases
		/// by adding or subtracting one from the integer value.
		/// </summary>
		init = 100,
		step101 = 101,
		step102 = 102,
		step103 = 103,
		step104 = 104,
		step105 = 105,
		step106 = 106,
		step107 = 107,
		step108 = 108,
		step109 = 109,
		step110 = 110,
	}
	

	[SerializeField] private TutorialPhase phase = TutorialPhase.init;
	
	/// <summary>
	/// Static, so the party menu reference is shared by every instance; Start registers this
	/// instance on it only if it has already been set.
	/// </summary>
	private static ui_dollmenu_party _party = null;
    public static ui_dollmenu_party ui_dollmenu_party {
		get {
			return _party;
		}
		set {
			_party = value;
		}
	}
	
	// チュートリアル矢印の位置
	private static Vector3 NONE_ARROW_POS = new Vector3 (-999.0f, -999.0f, -999.0f);
	
	// チュートリアル指の位置
	private static Vector3 NONE_FINGER_POS = new Vector3 (-999.0f, -999.0f, -999.0f);
	/// <summary>
	/// FingerPos returns the shortcut position for step105 and the button position for step108.
	/// </summary>
	private static Vector3 SHORTCUT_FINGER_POS = new Vector3 (-10.0f, -18.0f, -41.0f);
	private static Vector3 BUTTON_FINGER_POS = new Vector3 (26.0f, 12.0f, -41.0f);
	
	public TutorialPhase Phase {
		get {
			return phase;
		}
		set {
			phase = value;
		}
	}
	
	// Use this for initialization
	void Start () {
		
		// GameObject.Find only finds active objects, so "Background" must be active when Start
		// runs; it is hidden straight away.
		background = GameObject.Find("Background");
		background.SetActive(false);
		
		
		// プリンセスの表情
		GameObject princess = princessText.transform.FindChild("new_tutorial_princess").gameObject;
		face_0 = princess.transform.FindChild("face_0").gameObject;
		face_1 = princess.transform.FindChild("face_1").gameObject;
		face_2 = princess.transform.FindChild("face_2").gameObject;
		face_3 = princess.transform.FindChild("face_3").gameObject;
		face_4 = princess.transform.FindChild("face_4").gameObject;
		
		// マスク
		mask3_4 = mask.transform.FindChild("mask3_4").gameObject;
		mask3_27 = mask.transform.FindChild("mask3_27").gameObject;
		
		// Hides the princess text and the background until a step init shows the princess again.
		allOff();
		
		// The sankaku is created without a parent, so it is not destroyed with this object;
		// SelfDestroy removes it explicitly.
		sankakuObj = Instantiate(sankakuPrefab) as GameObject;
		MessageSankaku sankaku = sankakuObj.GetComponent<MessageSankaku>();
		// This local textArea is the "text_base" GameObject and hides the serialized Control field
		// of the same name within Start.
		GameObject textArea = princessText.transform.FindChild("text_base").gameObject;
		sankaku.WindowPosSet(textArea);
		
		// Registration also resets the phase to init, so the next doUpdate call moves the phase to
		// step101.
		if (ui_dollmenu_party != null) {
			ui_dollmenu_party.tutorial_scene_3_4 = this;
			Phase = TutorialPhase.init;
		}
	}
	
	public void SelfDestroy() {
		Destroy( sankakuObj );
		Destroy( this.gameObject );
	}
	
	/// <summary>
	/// The order matters: the phase changes first, so the dialogs and the party menu all see the
	/// new step. For example, step104 becomes step105, FingerPos gives the shortcut position, and
	/// the finger dialog is rebuilt there.
	/// </summary>
	public void StepAdd() {
		Phase = NextStep( Phase );
		ArrowDialog( Phase );
		FingerDialog( Phase );
		if (ui_dollmenu_party != null) {
			ui_dollmenu_party.Tutorial3_4_FunctionChangeStep( Phase );
		}
	}
	
	/// <summary>
	/// Example: step103 (103) becomes 104, which is step104.
	/// </summary>
	private TutorialPhase NextStep( TutorialPhase phase ) {
		int iTemp = (int) phase;
		iTemp++;
		return (TutorialPhase) iTemp;
	}
	
	public void StepBack() {
		Phase = BackStep( Phase );
		ArrowDialog( Phase );
		FingerDialog( Phase );
		if (ui_dollmenu_party != null) {
			ui_dollmenu_party.Tutorial3_4_FunctionChangeStep( Phase );
		}
	}
	
	private TutorialPhase BackStep( TutorialPhase phase ) {
		int iTemp = (int) phase;
		iTemp--;
		return (TutorialPhase) iTemp;		
	}
	
	/// <summary>
	/// This is not Unity's Update, so it runs only when another object calls it; the handler for
	/// the current phase runs again on every call.
	/// </summary>
	public void doUpdate () {
		switch (phase) {
		case TutorialPhase.init:
			Phase = TutorialPhase.step101;
			break;
			
		// ●●●策戦のお時間ぢゃ 
		case TutorialPhase.step101:
			FunctionStep101();
			break;
			
		// チュートリアル50
		case TutorialPhase.step102:
			FunctionStep102();
			break;
			
		// まだタッチしちゃらめー！
		case TutorialPhase.step103:
			FunctionStep103();
			break;
		
		// チュートリアル59
		case TutorialPhase.step104:
			FunctionStep104();
			break;
			
		// まだタッチしちゃらめー！
		case TutorialPhase.step105:
			FunctionStep105();
			break;
			
		// ショートカットボタンの説明
		case TutorialPhase.step106:
			FunctionStep106();
			break;
			
		// チュートリアル60
		case TutorialPhase.step107:
			FunctionStep107();
			break;
			
		// かたい気持ちじゃだめなんだぢゃ
		case TutorialPhase.step108:
			FunctionStep108();
			break;
			
		// ぼたん 説明 
		case TutorialPhase.step109:
			FunctionStep109();
			break;
			
		// チュートリアル61 陣形
		case TutorialPhase.step110:
			FunctionStep110();
			break;
		}
	}
	
	private void FunctionStep101 () {
	}
	
	private void FunctionStep102 () {
	}
	
	private void FunctionStep103 () {
		// Assigning with = instead of += leaves a single tap handler, even though this runs again
		// on every doUpdate call during the step.
		textArea.onTapedEvent = delegate(Control c, int touchCount, int tapCount) {
			StepAdd();
		};
	}
	
	private void FunctionStep104 () {
		textArea.onTapedEvent = delegate(Control c, int touchCount, int tapCount) {
			StepAdd();
		};
	}
	
	private void FunctionStep105 () {
	}
	
	private void FunctionStep106 () {
	}
	
	private void FunctionStep107 () {
		textArea.onTapedEvent = delegate(Control c, int touchCount, int tapCount) {
			StepAdd();
		};
	}
	
	private void FunctionStep108 () {
	}
	
	private void FunctionStep109 () {
	}
	
	private void FunctionStep110 () {
	}
	
    public void Step102Init () {
	}
	
	public void Step103Init () {
		// The text comes from master data by tutorial number; Step104Init and Step107Init use 60
		// and 61 in the same way.
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText (59);
		princessOn();
		princessFaceChange(0);
		
	}
	
	public void Step104Init () {
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText (60);
		princessFaceChange(0);
	}
	
	public void Step105Init () {
		// The princess window is hidden while mask 3_4 is shown, and Step106Init removes the mask
		// again.
		princessOff();
		maskEntry(4);
	}
	
	public void Step106Init () {
		maskDelete();
	}
	
	public void Step107Init () {
		
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText (61);
		princessOn();
		princessFaceChange(4);

	}
	
	public void Step108Init () {
		princessOff();
		maskEntry(27);
	}
	
	public void Step109Init () {
	}
	
	public void Step110Init () {
	}
	
	// 指示矢印の表示
	public void ArrowDialog( TutorialPhase step ) {
		if (arrow_dialog != null) {
			if ( ArrowPos( step ) == arrow_dialog.transform.localPosition ) {
				arrow_dialog.transform.localRotation = ArrowRota( step );
				return;
			}
			arrow_dialog.destroy();
			arrow_dialog = null;
		}
		if (arrow_dialog == null) {
			arrow_dialog = CommonDialog.show(arrowPrefab);
			arrow_dialog.transform.parent = this.transform;
			arrow_dialog.transform.localPosition = ArrowPos( step );
			arrow_dialog.transform.localRotation = ArrowRota( step );
		}
	}
	
	public Vector3 ArrowPos( TutorialPhase step ) {
		switch (step) {
		case TutorialPhase.step109:
		default:
			return NONE_ARROW_POS;
		}
	}
	
	public Quaternion ArrowRota( TutorialPhase step ) {
		switch (step) {
		case TutorialPhase.step109:
		default:
			return Quaternion.identity;
		}
	}

	// Figerダイアログの表示
	public void FingerDialog( TutorialPhase step ) {
		if (finger_dialog != null) {
			if ( FingerPos( step ) == finger_dialog.transform.localPosition ) {
				return;
			}
			finger_dialog.destroy();
			finger_dialog = null;
		}
		if (finger_dialog == null) {
			finger_dialog = CommonDialog.show(fingerPrefab);
			finger_dialog.transform.parent = this.transform;
			finger_dialog.transform.localPosition = FingerPos( step );
		}
	}
	
	public Vector3 FingerPos ( TutorialPhase step ) {
		switch (step) {
		case TutorialPhase.step105:
			return SHORTCUT_FINGER_POS;
		case TutorialPhase.step108:
			return BUTTON_FINGER_POS;
		default:
			return NONE_FINGER_POS;
		}
	}

/*-------------------------------------------------*/
	
	
// 表示非表示
	private void allOff() {
		princessText.SetActive(false);
		background.SetActive(false);
	}

	private void princessOn() {
		princessText.SetActive(true);
	}
	private void princessOff() {
		princessText.SetActive(false);
	}

	
// プリンセスの表情
	private void princessFaceChange(int num) {
		// Cases 0 to 4 each leave exactly one face active; any other number leaves the faces as
		// they were.
		switch (num) {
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
		default :
			break;
		}
	}

	
// マスク
	private void maskEntry(int num) {
		// The mask parent is turned on first, and then one child is picked; a number other than 4
		// or 27 keeps whichever child was active before.
		mask.SetActive(true);
		switch (num) {
		case 4:
			mask3_4.SetActive(true);
			mask3_27.SetActive(false);
			break;
		case 27:
			mask3_4.SetActive(false);
			mask3_27.SetActive(true);
			break;
		default :
			break;
		}
	}
	
	private void maskDelete() {
		// Only the parent is hidden, so the children keep their on or off state for the next
		// maskEntry call.
		mask.SetActive(false);
	}
}
