/*
 * Runs the quest stage-select scene: it loads the quest assets and the leader unit, clamps the
 * saved last-played stage and map against the player's progress, then builds the stage list prefab
 * and sends taps on it to adv_onTapedEvent. Two scripted tutorial sequences can run on top of the
 * same scene. Each keeps its step in an enum whose property setter runs that step's setup on the
 * paired tutorial object and saves the step number. onUpdate polls the active step every frame,
 * and the tutorial object moves the sequence on by calling the ChangeStep entry points. The static
 * sheet fields outlive the scene, so other scenes can choose the sheet shown next time.
 */
using UnityEngine;

/// <summary>
/// Scene lifecycle runs in order: onLoad starts loading, onLoading waits for it, onRequest and
/// onRequesting wait for the player status call, then onInit builds the UI and onUpdate runs each
/// frame.
/// </summary>
public class ui_quest : SceneBase {
	[SerializeField] GameObject uiQuestPrefabObject;
	[SerializeField] GameObject dollSurplusDialogPrefab;
	[SerializeField] GameObject skipObject;
	/// <summary>
	/// Skip-tutorial confirmation dialog; it is non-null only while the dialog is open, and
	/// Tutorial1_gotoGacha opens at most one at a time because of this.
	/// </summary>
	private CommonDialog skip_dialog;
	/// <summary>
	/// True while the skip dialog is open; TutorialUpdate_1 checks it to stop driving the tutorial
	/// object's doUpdate so the tutorial pauses behind the dialog.
	/// </summary>
	private bool skipFlag;
	private UiQuestPrefab ui_quest_prefab;
	private DollSurplusDialog doll_surplus_dialog;
	/// <summary>
	/// Static, so it keeps its value across scene loads; -1 means no sheet was requested, and
	/// onInit turns any value below 1 into 1.
	/// </summary>
	private static int open_sheet = -1;
	/// <summary>
	/// The sheet this scene actually shows, copied from open_sheet in onInit and returned by
	/// getOpenSheet.
	/// </summary>
	private static int quest_sheet_id = 1;
	/// <summary>
	/// Leader character id read in onLoad; its unit is loaded there and the same id is passed to
	/// the quest prefab in onInit.
	/// </summary>
	private int supportMstId;

	#region Tutorial

	#region Phase_1
	/// <summary>
	/// _none is 0 and each stepN has value N, so the int saved to TutorialSubStep equals the step
	/// number; adv_onTapedEvent relies on this when it compares against 32.
	/// </summary>
	public enum Tutorial1Phase{
		_none,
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
	}
	
	
	/// <summary>
	/// Set by step 1 and cleared when the tutorial ends by skip or by a stage tap; while true,
	/// onUpdate drives TutorialUpdate_1.
	/// </summary>
	private bool isTutorial_1;	
	private Tutorial1Phase tutorialStep1;
	/// <summary>
	/// Setting a step runs its one-time setup at once: step 1 opens the tutorial menu, points it
	/// back at this scene and disables root input, and later steps call the matching StepNInit on
	/// the tutorial object.
	/// </summary>
	private Tutorial1Phase TutorialStep1{
		set{	
			tutorialStep1=value;
			switch (tutorialStep1) {
			case Tutorial1Phase.step1:
				isTutorial_1=true;
				newtutorial_1_1.ui_quest = this;
				root.showMenu("newtutorial_1_1");
				root.disableAll();
				break;
			case Tutorial1Phase.step2:
				tutorial_scene_1_1.Step2Init(pot.UsrData.LocalSettings.TutorialFirst);
				break;
			case Tutorial1Phase.step3:
				tutorial_scene_1_1.Step3Init();
				break;
			case Tutorial1Phase.step4:
				tutorial_scene_1_1.Step4Init();
				break;
			case Tutorial1Phase.step5:
				tutorial_scene_1_1.Step5Init();
				break;
			case Tutorial1Phase.step6:
				tutorial_scene_1_1.Step6Init();
				break;
			case Tutorial1Phase.step7:
				tutorial_scene_1_1.Step7Init();
				break;
			case Tutorial1Phase.step8:
				tutorial_scene_1_1.Step8Init();
				break;
			case Tutorial1Phase.step9:
				tutorial_scene_1_1.Step9Init();
				break;
			case Tutorial1Phase.step10:
				tutorial_scene_1_1.Step10Init();
				break;
			case Tutorial1Phase.step11:
				tutorial_scene_1_1.Step11Init();
				break;
			case Tutorial1Phase.step12:
				tutorial_scene_1_1.Step12Init();
				break;
			case Tutorial1Phase.step13:
				tutorial_scene_1_1.Step13Init();
				break;
			case Tutorial1Phase.step14:
				tutorial_scene_1_1.Step14Init();
				break;
			case Tutorial1Phase.step15:
				tutorial_scene_1_1.Step15Init();
				break;
			case Tutorial1Phase.step16:
				tutorial_scene_1_1.Step16Init();
				break;
			case Tutorial1Phase.step17:
				tutorial_scene_1_1.Step17Init();
				break;
			case Tutorial1Phase.step18:
				tutorial_scene_1_1.Step18Init();
				break;
			case Tutorial1Phase.step19:
				tutorial_scene_1_1.Step19Init();
				break;
			case Tutorial1Phase.step20:
				tutorial_scene_1_1.Step20Init();
				break;
			case Tutorial1Phase.step21:
				tutorial_scene_1_1.Step21Init();
				break;
			case Tutorial1Phase.step22:
				tutorial_scene_1_1.Step22Init();
				break;
			case Tutorial1Phase.step23:
				tutorial_scene_1_1.Step23Init();
				break;
			case Tutorial1Phase.step24:
				tutorial_scene_1_1.Step24Init();
				break;
			case Tutorial1Phase.step25:
				tutorial_scene_1_1.Step25Init();
				break;
			case Tutorial1Phase.step26:
				tutorial_scene_1_1.Step26Init();
				break;
			case Tutorial1Phase.step27:
				tutorial_scene_1_1.Step27Init();
				break;
			case Tutorial1Phase.step28:
				tutorial_scene_1_1.Step28Init();
				break;
			case Tutorial1Phase.step29:
				tutorial_scene_1_1.Step29Init();
				break;
			case Tutorial1Phase.step30:
				tutorial_scene_1_1.Step30Init();
				break;
			case Tutorial1Phase.step31:
				tutorial_scene_1_1.Step31Init();
				break;
			case Tutorial1Phase.step32:
				tutorial_scene_1_1.Step32Init();
				break;
			case Tutorial1Phase.step33:
				tutorial_scene_1_1.Step33Init();
				break;
			}
			// Runs for every assigned value, so the saved sub step always matches the newest step;
			// example: step32 is saved as 32.
			pot.UsrData.LocalSettings.TutorialSubStep=(int)value;
		}
	}
	/// <summary>
	/// Each frame, it first lets the tutorial object update (unless the skip dialog is open), then
	/// runs the current step's frame logic, then checks whether the skip dialog has closed.
	/// </summary>
	private void TutorialUpdate_1(){		
		if (tutorialStep1 != Tutorial1Phase._none) {
			if (tutorial_scene_1_1 != null && !skipFlag) {
				tutorial_scene_1_1.doUpdate();
			}
		}
		switch (tutorialStep1) {
		case Tutorial1Phase._none:
			break;
		case Tutorial1Phase.step1:
			Tutorial1_FunctionStep1();
			break;
		case Tutorial1Phase.step2:
			Tutorial1_FunctionStep2();
			break;
		case Tutorial1Phase.step3:
			Tutorial1_FunctionStep3();
			break;
		case Tutorial1Phase.step4:
			Tutorial1_FunctionStep4();
			break;
		case Tutorial1Phase.step5:
			Tutorial1_FunctionStep5();
			break;
		case Tutorial1Phase.step6:
			Tutorial1_FunctionStep6();
			break;
		case Tutorial1Phase.step7:
			Tutorial1_FunctionStep7();
			break;
		case Tutorial1Phase.step8:
			Tutorial1_FunctionStep8();
			break;
		case Tutorial1Phase.step9:
			Tutorial1_FunctionStep9();
			break;
		case Tutorial1Phase.step10:
			Tutorial1_FunctionStep10();
			break;
		case Tutorial1Phase.step11:
			Tutorial1_FunctionStep11();
			break;
		case Tutorial1Phase.step12:
			Tutorial1_FunctionStep12();
			break;
		case Tutorial1Phase.step13:
			Tutorial1_FunctionStep13();
			break;
		case Tutorial1Phase.step14:
			Tutorial1_FunctionStep14();
			break;
		case Tutorial1Phase.step15:
			Tutorial1_FunctionStep15();
			break;
		case Tutorial1Phase.step16:
			Tutorial1_FunctionStep16();
			break;
		case Tutorial1Phase.step17:
			Tutorial1_FunctionStep17();
			break;
		case Tutorial1Phase.step18:
			Tutorial1_FunctionStep18();
			break;
		case Tutorial1Phase.step19:
			Tutorial1_FunctionStep19();
			break;
		case Tutorial1Phase.step20:
			Tutorial1_FunctionStep20();
			break;
		case Tutorial1Phase.step21:
			Tutorial1_FunctionStep21();
			break;
		case Tutorial1Phase.step22:
			Tutorial1_FunctionStep22();
			break;
		case Tutorial1Phase.step23:
			Tutorial1_FunctionStep23();
			break;
		case Tutorial1Phase.step24:
			Tutorial1_FunctionStep24();
			break;
		case Tutorial1Phase.step25:
			Tutorial1_FunctionStep25();
			break;
		case Tutorial1Phase.step26:
			Tutorial1_FunctionStep26();
			break;
		case Tutorial1Phase.step27:
			Tutorial1_FunctionStep27();
			break;
		case Tutorial1Phase.step28:
			Tutorial1_FunctionStep28();
			break;
		case Tutorial1Phase.step29:
			Tutorial1_FunctionStep29();
			break;
		case Tutorial1Phase.step30:
			Tutorial1_FunctionStep30();
			break;
		case Tutorial1Phase.step31:
			Tutorial1_FunctionStep31();
			break;
		case Tutorial1Phase.step32:
			Tutorial1_FunctionStep32();
			break;
		case Tutorial1Phase.step33:
			Tutorial1_FunctionStep33();
			break;
		}
		
		// The dialog is read only after isEnd is set; both answers then close it and give touch
		// back to the tutorial.
		if (skip_dialog != null) {
			if (skip_dialog.isEnd) {
				switch (skip_dialog.result) {
				case CommonDialog.eResult.no:
					break;
				case CommonDialog.eResult.yes:
					// A yes answer ends tutorial 1 early: it stores the skip flag in PlayerPrefs,
					// records the tutorial progress, reloads player status and fades to the home
					// scene.
					PlayerPrefs.SetInt("SkipTutorial",1);
					isTutorial_1=false;
					pot.UsrData.tutolialStep2(6,6);
					pot.UsrData.LocalSettings.TutorialStep2=1;
					pot.UsrData.loadPlayerStatus(null,null);

					fadeToEnd("ui_home");
					tutorial_scene_1_1.SelfDestroy();
					break;
				}
				skip_dialog.destroy();
				skip_dialog=null;
				skipFlag=false;
				tutorial_scene_1_1.touchOn();
			}
		}
	}
	
	/// <summary>
	/// Static handle to the tutorial-1 object; step code assumes it is set, and only step 1 checks
	/// it for null.
	/// </summary>
	public static newtutorial_1_1 tutorial_scene_1_1;
	
	/// <summary>
	/// Opens the yes/no skip prompt as a child of this scene, blocks touches on the tutorial object
	/// and sets skipFlag to pause its updates.
	/// </summary>
	public void Tutorial1_gotoGacha(){
		if (skip_dialog == null) {
			skip_dialog = CommonDialog.show(skipObject);
			skip_dialog.title_label.text = "確認";
			skip_dialog.text_label.text = "チュートリアルをスキップして\nガチャまで行きますか？";
			skip_dialog.transform.parent=transform;
			tutorial_scene_1_1.touchOff();
			skipFlag=true;
		}
	}
	/// <summary>
	/// Seconds spent in the current timed step, shared by both tutorials; the ChangeStep methods of
	/// timed steps reset it to 0.
	/// </summary>
	float tutorial_wait;
	#region step
	/// <summary>
	/// Waits until tutorial_scene_1_1 has been assigned, then asks it to advance on every frame
	/// that it is present.
	/// </summary>
	void Tutorial1_FunctionStep1() {
		if(tutorial_scene_1_1!=null){
			tutorial_scene_1_1.StepAdd();
		}
	}
	/// <summary>
	/// Timed step: it adds frame time until one second has passed, then calls StepAdd; example: at
	/// 60 frames per second about 60 frames pass first. StepAdd is then called on every frame until
	/// a ChangeStep resets tutorial_wait.
	/// </summary>
	void Tutorial1_FunctionStep2() {
		if (tutorial_wait >= 1f) {
			tutorial_scene_1_1.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	void Tutorial1_FunctionStep3() {
		if (tutorial_wait >= 1f) {
			tutorial_scene_1_1.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	void Tutorial1_FunctionStep4() {
		if (tutorial_wait >= 1f) {
			tutorial_scene_1_1.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	/// <summary>
	/// Empty step: nothing advances here, so the sequence stays at this step until a ChangeStep
	/// call arrives from the tutorial object.
	/// </summary>
	void Tutorial1_FunctionStep5() {
	}
	void Tutorial1_FunctionStep6() {
		if (tutorial_wait >= 1f) {
			tutorial_scene_1_1.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	void Tutorial1_FunctionStep7() {
		if (tutorial_wait >= 1f) {
			tutorial_scene_1_1.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	void Tutorial1_FunctionStep8() {
		if (tutorial_wait >= 1f) {
			tutorial_scene_1_1.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	void Tutorial1_FunctionStep9() {
	}
	void Tutorial1_FunctionStep10() {
		if (tutorial_wait >= 1f) {
			tutorial_scene_1_1.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	void Tutorial1_FunctionStep11() {
		if (tutorial_wait >= 1f) {
			tutorial_scene_1_1.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	void Tutorial1_FunctionStep12() {
		if (tutorial_wait >= 1f) {
			tutorial_scene_1_1.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	void Tutorial1_FunctionStep13() {
	}
	void Tutorial1_FunctionStep14() {
		if (tutorial_wait >= 1f) {
			tutorial_scene_1_1.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	void Tutorial1_FunctionStep15() {
		if (tutorial_wait >= 1f) {
			tutorial_scene_1_1.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	void Tutorial1_FunctionStep16() {
		if (tutorial_wait >= 1f) {
			tutorial_scene_1_1.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	void Tutorial1_FunctionStep17() {
	}
	void Tutorial1_FunctionStep18() {
	}
	void Tutorial1_FunctionStep19() {
	}
	void Tutorial1_FunctionStep20() {
	}
	void Tutorial1_FunctionStep21() {
	}
	void Tutorial1_FunctionStep22() {
	}
	void Tutorial1_FunctionStep23() {
	}
	void Tutorial1_FunctionStep24() {
	}
	void Tutorial1_FunctionStep25() {
	}
	void Tutorial1_FunctionStep26() {
	}
	/// <summary>
	/// Same timed pattern as the earlier steps, but with a 0.7 second threshold.
	/// </summary>
	void Tutorial1_FunctionStep27() {
		if (tutorial_wait >= 0.7f) {
			tutorial_scene_1_1.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	void Tutorial1_FunctionStep28() {

	}
	void Tutorial1_FunctionStep29() {

	}
	void Tutorial1_FunctionStep30() {
	}
	void Tutorial1_FunctionStep31() {
	}
	void Tutorial1_FunctionStep32() {
	}
	void Tutorial1_FunctionStep33() {
	}
	#endregion
	#region changeStep
	/// <summary>
	/// Entry point that the tutorial object calls to move the scene to a step; it maps its phase
	/// enum onto this scene's ChangeStep methods, and phases with no case are ignored.
	/// </summary>
	public void Tutorial1_FunctionChangeStep(newtutorial_1_1.TutorialPhase step){
		switch (step) {
		case newtutorial_1_1.TutorialPhase.step1:
			Tutorial1_ChangeStep1();
			break;
		case newtutorial_1_1.TutorialPhase.step2:
			Tutorial1_ChangeStep2();
			break;
		case newtutorial_1_1.TutorialPhase.step3:
			Tutorial1_ChangeStep3();
			break;
		case newtutorial_1_1.TutorialPhase.step4:
			Tutorial1_ChangeStep4();
			break;
		case newtutorial_1_1.TutorialPhase.step5:
			Tutorial1_ChangeStep5();
			break;
		case newtutorial_1_1.TutorialPhase.step6:
			Tutorial1_ChangeStep6();
			break;
		case newtutorial_1_1.TutorialPhase.step7:
			Tutorial1_ChangeStep7();
			break;
		case newtutorial_1_1.TutorialPhase.step8:
			Tutorial1_ChangeStep8();
			break;
		case newtutorial_1_1.TutorialPhase.step9:
			Tutorial1_ChangeStep9();
			break;
		case newtutorial_1_1.TutorialPhase.step10:
			Tutorial1_ChangeStep10();
			break;
		case newtutorial_1_1.TutorialPhase.step11:
			Tutorial1_ChangeStep11();
			break;
		case newtutorial_1_1.TutorialPhase.step12:
			Tutorial1_ChangeStep12();
			break;
		case newtutorial_1_1.TutorialPhase.step13:
			Tutorial1_ChangeStep13();
			break;
		case newtutorial_1_1.TutorialPhase.step14:
			Tutorial1_ChangeStep14();
			break;
		case newtutorial_1_1.TutorialPhase.step15:
			Tutorial1_ChangeStep15();
			break;
		case newtutorial_1_1.TutorialPhase.step16:
			Tutorial1_ChangeStep16();
			break;
		case newtutorial_1_1.TutorialPhase.step17:
			Tutorial1_ChangeStep17();
			break;
		case newtutorial_1_1.TutorialPhase.step18:
			Tutorial1_ChangeStep18();
			break;
		case newtutorial_1_1.TutorialPhase.step19:
			Tutorial1_ChangeStep19();
			break;
		case newtutorial_1_1.TutorialPhase.step20:
			Tutorial1_ChangeStep20();
			break;
		case newtutorial_1_1.TutorialPhase.step21:
			Tutorial1_ChangeStep21();
			break;
		case newtutorial_1_1.TutorialPhase.step22:
			Tutorial1_ChangeStep22();
			break;
		case newtutorial_1_1.TutorialPhase.step23:
			Tutorial1_ChangeStep23();
			break;
		case newtutorial_1_1.TutorialPhase.step24:
			Tutorial1_ChangeStep24();
			break;
		case newtutorial_1_1.TutorialPhase.step25:
			Tutorial1_ChangeStep25();
			break;
		case newtutorial_1_1.TutorialPhase.step26:
			Tutorial1_ChangeStep26();
			break;
		case newtutorial_1_1.TutorialPhase.step27:
			Tutorial1_ChangeStep27();
			break;
		case newtutorial_1_1.TutorialPhase.step28:
			Tutorial1_ChangeStep28();
			break;
		case newtutorial_1_1.TutorialPhase.step29:
			Tutorial1_ChangeStep29();
			break;
		case newtutorial_1_1.TutorialPhase.step30:
			Tutorial1_ChangeStep30();
			break;
		case newtutorial_1_1.TutorialPhase.step31:
			Tutorial1_ChangeStep31();
			break;
		case newtutorial_1_1.TutorialPhase.step32:
			Tutorial1_ChangeStep32();
			break;
		case newtutorial_1_1.TutorialPhase.step33:
			Tutorial1_ChangeStep33();
			break;
		default:
			break;
		}
	}
	public void Tutorial1_ChangeStep1(){
	}
	/// <summary>
	/// Timed steps reset tutorial_wait after setting the step, so the new step counts from zero
	/// instead of StepAdd firing on the first frame.
	/// </summary>
	public void Tutorial1_ChangeStep2(){
		TutorialStep1=Tutorial1Phase.step2;
		tutorial_wait = 0;
	}
	public void Tutorial1_ChangeStep3(){
		TutorialStep1=Tutorial1Phase.step3;
		tutorial_wait=0;
	}
	public void Tutorial1_ChangeStep4(){
		TutorialStep1=Tutorial1Phase.step4;
		tutorial_wait=0;
	}
	/// <summary>
	/// No wait reset here because FunctionStep5 is empty and never reads tutorial_wait.
	/// </summary>
	public void Tutorial1_ChangeStep5(){
		TutorialStep1=Tutorial1Phase.step5;
	}
	public void Tutorial1_ChangeStep6(){
		TutorialStep1=Tutorial1Phase.step6;
		tutorial_wait=0;
	}
	public void Tutorial1_ChangeStep7(){
		TutorialStep1=Tutorial1Phase.step7;
		tutorial_wait=0;
	}
	public void Tutorial1_ChangeStep8(){
		TutorialStep1=Tutorial1Phase.step8;
		tutorial_wait=0;
	}
	public void Tutorial1_ChangeStep9(){
		TutorialStep1=Tutorial1Phase.step9;
	}
	public void Tutorial1_ChangeStep10(){
		TutorialStep1=Tutorial1Phase.step10;
		tutorial_wait=0;
	}
	public void Tutorial1_ChangeStep11(){
		TutorialStep1=Tutorial1Phase.step11;
		tutorial_wait=0;
	}
	public void Tutorial1_ChangeStep12(){
		TutorialStep1=Tutorial1Phase.step12;
		tutorial_wait=0;
	}
	public void Tutorial1_ChangeStep13(){
		TutorialStep1=Tutorial1Phase.step13;
	}
	public void Tutorial1_ChangeStep14(){
		TutorialStep1=Tutorial1Phase.step14;
		tutorial_wait=0;
	}
	public void Tutorial1_ChangeStep15(){
		TutorialStep1=Tutorial1Phase.step15;
		tutorial_wait=0;
	}
	public void Tutorial1_ChangeStep16(){
		TutorialStep1=Tutorial1Phase.step16;
		tutorial_wait=0;
	}
	public void Tutorial1_ChangeStep17(){
		TutorialStep1=Tutorial1Phase.step17;
	}
	public void Tutorial1_ChangeStep18(){
		TutorialStep1=Tutorial1Phase.step18;
	}
	public void Tutorial1_ChangeStep19(){
		TutorialStep1=Tutorial1Phase.step19;
	}
	public void Tutorial1_ChangeStep20(){
		TutorialStep1=Tutorial1Phase.step20;
	}
	public void Tutorial1_ChangeStep21(){
		TutorialStep1=Tutorial1Phase.step21;
	}
	public void Tutorial1_ChangeStep22(){
		TutorialStep1=Tutorial1Phase.step22;
	}
	public void Tutorial1_ChangeStep23(){
		TutorialStep1=Tutorial1Phase.step23;
	}
	public void Tutorial1_ChangeStep24(){
		TutorialStep1=Tutorial1Phase.step24;
	}
	public void Tutorial1_ChangeStep25(){
		TutorialStep1=Tutorial1Phase.step25;
	}
	public void Tutorial1_ChangeStep26(){
		TutorialStep1=Tutorial1Phase.step26;
	}
	/// <summary>
	/// Turns root input back on (step 1 disabled it) and hides the telop bar before the last timed
	/// wait.
	/// </summary>
	public void Tutorial1_ChangeStep27(){
		TutorialStep1=Tutorial1Phase.step27;
		root.enableAll();
		root.telopBarOff();
		tutorial_wait=0;
	}
	public void Tutorial1_ChangeStep28(){
		TutorialStep1=Tutorial1Phase.step28;
	}
	public void Tutorial1_ChangeStep29(){
		TutorialStep1=Tutorial1Phase.step29;
	}
	public void Tutorial1_ChangeStep30(){
		TutorialStep1=Tutorial1Phase.step30;
	}
	public void Tutorial1_ChangeStep31(){
		TutorialStep1=Tutorial1Phase.step31;
	}
	public void Tutorial1_ChangeStep32(){
		TutorialStep1=Tutorial1Phase.step32;
	}
	public void Tutorial1_ChangeStep33(){
		TutorialStep1=Tutorial1Phase.step33;
	}
	#endregion

	#endregion


	#region Phase_4
	public enum Tutorial4Phase{
		_none,
		step1,
		step2,
		step3,
		step4,
		step5,
		step6,
	}
	
	
	private bool isTutorial_4;	
	private Tutorial4Phase tutorialStep4;
	/// <summary>
	/// Same pattern as TutorialStep1 for the second sequence; both save into the same
	/// TutorialSubStep slot, and onInit starts only one of them.
	/// </summary>
	private Tutorial4Phase TutorialStep4{
		set{	
			tutorialStep4=value;
			switch (tutorialStep4) {
			case Tutorial4Phase.step1:
				isTutorial_4=true;
				newtutorial_4_3.ui_quest = this;
				root.showMenu("newtutorial_4_3");
				root.disableAll();
				break;
			case Tutorial4Phase.step2:
				tutorial_scene_4_3.Step2Init();
				break;
			case Tutorial4Phase.step3:
				tutorial_scene_4_3.Step3Init();
				break;
			case Tutorial4Phase.step4:
				tutorial_scene_4_3.Step4Init();
				break;
			case Tutorial4Phase.step5:
				tutorial_scene_4_3.Step5Init();
				break;
			case Tutorial4Phase.step6:
				tutorial_scene_4_3.Step6Init();
				break;
			}
			pot.UsrData.LocalSettings.TutorialSubStep=(int)value;
		}
	}
	/// <summary>
	/// Unlike TutorialUpdate_1, there is no skip dialog check here, so the tutorial object is
	/// updated on every frame while a step is set.
	/// </summary>
	private void TutorialUpdate_4(){		
		if (tutorialStep4 != Tutorial4Phase._none) {
			if (tutorial_scene_4_3 != null) {
				tutorial_scene_4_3.doUpdate();
			}
		}
		switch (tutorialStep4) {
		case Tutorial4Phase._none:
			break;
		case Tutorial4Phase.step1:
			Tutorial4_FunctionStep1();
			break;
		case Tutorial4Phase.step2:
			Tutorial4_FunctionStep2();
			break;
		case Tutorial4Phase.step3:
			Tutorial4_FunctionStep3();
			break;
		case Tutorial4Phase.step4:
			Tutorial4_FunctionStep4();
			break;
		case Tutorial4Phase.step5:
			Tutorial4_FunctionStep5();
			break;
		case Tutorial4Phase.step6:
			Tutorial4_FunctionStep6();
			break;
		}
	}	
	/// <summary>
	/// Static handle to the tutorial-4 object; step 1 waits until it is assigned.
	/// </summary>
	public static newtutorial_4_3 tutorial_scene_4_3;	
	#region step
	void Tutorial4_FunctionStep1() {
		if(tutorial_scene_4_3!=null){
			tutorial_scene_4_3.StepAdd();
		}
	}
	/// <summary>
	/// Timed step with a 0.7 second threshold, sharing tutorial_wait with tutorial 1.
	/// </summary>
	void Tutorial4_FunctionStep2() {
		if (tutorial_wait >= 0.7f) {
			tutorial_scene_4_3.StepAdd();
		} else {
			tutorial_wait += Time.deltaTime;
		}
	}
	/// <summary>
	/// Steps 3 to 6 have no frame logic and wait for calls from the tutorial object.
	/// </summary>
	void Tutorial4_FunctionStep3() {
	}
	void Tutorial4_FunctionStep4() {
	}
	void Tutorial4_FunctionStep5() {
	}
	void Tutorial4_FunctionStep6() {
	}
	#endregion
	#region changeStep
	/// <summary>
	/// Callback from the tutorial-4 object; phases with no case are ignored.
	/// </summary>
	public void Tutorial4_FunctionChangeStep(newtutorial_4_3.TutorialPhase step){
		switch (step) {
		case newtutorial_4_3.TutorialPhase.step1:
			Tutorial4_ChangeStep1();
			break;
		case newtutorial_4_3.TutorialPhase.step2:
			Tutorial4_ChangeStep2();
			break;
		case newtutorial_4_3.TutorialPhase.step3:
			Tutorial4_ChangeStep3();
			break;
		case newtutorial_4_3.TutorialPhase.step4:
			Tutorial4_ChangeStep4();
			break;
		case newtutorial_4_3.TutorialPhase.step5:
			Tutorial4_ChangeStep5();
			break;
		case newtutorial_4_3.TutorialPhase.step6:
			Tutorial4_ChangeStep6();
			break;
		default:
			break;
		}
	}
	public void Tutorial4_ChangeStep1(){
	}
	public void Tutorial4_ChangeStep2(){
		TutorialStep4=Tutorial4Phase.step2;
		tutorial_wait = 0;
	}
	public void Tutorial4_ChangeStep3(){
		TutorialStep4=Tutorial4Phase.step3;
	}
	public void Tutorial4_ChangeStep4(){
		TutorialStep4=Tutorial4Phase.step4;
	}
	public void Tutorial4_ChangeStep5(){
		TutorialStep4=Tutorial4Phase.step5;
	}
	public void Tutorial4_ChangeStep6(){
		TutorialStep4=Tutorial4Phase.step6;
	}
	#endregion
	#endregion
	#endregion




	/// <summary>
	/// 戻る先のクエストシート設定
	/// </summary>
	/// <param name="sheet_id">Sheet identifier.</param>
	public static void setOpenSheet(int sheet_id) {
		// This value only takes effect the next time onInit runs; onBackTaped also reads it to
		// choose where back leads.
		open_sheet = sheet_id;
	}

	// Quest Sheetのクエストを継続して戻る
	public static int getOpenSheet() {
		// Returns the sheet chosen during the last onInit, not the value just passed to
		// setOpenSheet.
		return quest_sheet_id;
	}

	/// <summary>
	/// 選択したクエストを最後に選んだクエストとして保存する
	/// </summary>
	public static void setSelect(int r_map_id) {
		// Splits the reference map id into its sheet, map and stage numbers; the variable stage
		// holds the map number and stage_sub holds the stage number.
		var sheet = pot.MstData.ReferenceMapIdConvertSheetNumber(r_map_id);
		var stage = pot.MstData.ReferenceMapIdConvertMapNumber(r_map_id);
		var stage_sub = pot.MstData.ReferenceMapIdConvertStageNumber(r_map_id);

		// Arguments go in the order sheet, stage number, map number.
		pot.UsrData.LocalSettings.LibraryQuestPlayData.SaveLastQuest(sheet, stage_sub, stage);

	}

	/// <summary>
	/// Saves local settings on scene disposal, so the tutorial sub step and last-played quest data
	/// written here are kept.
	/// </summary>
	public override void dispose() {
		pot.UsrData.saveLocalSettings();
	}

	/// <summary>
	/// Only requests the loads and starts the loader coroutine; onLoading reports completion.
	/// </summary>
	protected override bool onLoad() {
		RuntimeData.requestLoadBundle("quest", null);
		RuntimeData.requestLoadBundle("mapSelect", null);

		// Keeps the leader id for onInit, which passes it to the quest prefab.
		supportMstId = CommonFunction.LeaderCharaLoad ();
		RuntimeData.requestLoadUnit(pot.MstData.LibraryUnit.Get(supportMstId), null);
		StartCoroutine(RuntimeData.loadResource());

		return true;
	}

	/// <summary>
	/// The scene stays in the loading phase while RuntimeData.isLoading is true.
	/// </summary>
	protected override bool onLoading() {
		return !RuntimeData.isLoading;
	}

	/// <summary>
	/// Requests fresh player status before onInit reads quest progress from pot.UsrData.Status.
	/// </summary>
	protected override bool onRequest() {
		pot.UsrData.loadPlayerStatus(null, null);
		return base.onRequest();
	}

	/// <summary>
	/// Holds the scene until the API call has finished.
	/// </summary>
	protected override bool onRequesting() {
		return !ApiService.isBusy;
	}

	protected override bool onInit()
	{
		// Example: open_sheet still at its starting -1 becomes 1, so sheet 1 is shown.
		if (open_sheet < 1) {
			open_sheet = 1;
		}
		quest_sheet_id = open_sheet;

		// Stores this scene's object name so a battle can return here.
		root.sceneBattleReturn = gameObject.name;

		// Resets the pending quest to the default map id with fixed stage and map ids; a stage tap
		// replaces it with the chosen one.
		pot.UsrData.createQuestGame(pot.MstData.DefaultReferenceMapID,
									1,
									101);

		headerBar.onInit();
		headerBar.show();
		this.commonButtons.show(commonButtons.eState.quest_stage);
		telopBar.hide();
		shortcutBar.show();
		root.BGM("62_Stage_Select");

		#region キャットハンド情報の調整
		// Clamps the saved last stage down to the player's reached stage; example: reached stage 5
		// and saved 7 gives 5. The map is clamped the same way, but only inside this branch.
		if (pot.UsrData.Status.QuestAdvance.GetAdvanceStageNumber(quest_sheet_id) <= pot.UsrData.LocalSettings.LibraryQuestPlayData.GetLastStageNumber(quest_sheet_id))
		{
			pot.UsrData.LocalSettings.LibraryQuestPlayData.SaveLastStage(quest_sheet_id, pot.UsrData.Status.QuestAdvance.GetAdvanceStageNumber(quest_sheet_id));
			if (pot.UsrData.Status.QuestAdvance.GetAdvanceMapNumber(quest_sheet_id) <= pot.UsrData.LocalSettings.LibraryQuestPlayData.GetLastMapNumber(quest_sheet_id))
			{
				pot.UsrData.LocalSettings.LibraryQuestPlayData.SaveLastMap(quest_sheet_id, pot.UsrData.Status.QuestAdvance.GetAdvanceMapNumber(quest_sheet_id));
			}
		}
		// Hard stage cap for the clamp below and the advance check that follows.
		var maximumStageNumber = 20;
		if (maximumStageNumber < pot.UsrData.LocalSettings.LibraryQuestPlayData.GetLastStageNumber(quest_sheet_id))
		{
			pot.UsrData.LocalSettings.LibraryQuestPlayData.SaveLastStage(quest_sheet_id, maximumStageNumber);
			// After capping, the last map is set to the capped stage's map count; it is left
			// unchanged if the stage has no data.
			var stageData = pot.MstData.LibraryStageManagementData.getStageData(quest_sheet_id, pot.UsrData.LocalSettings.LibraryQuestPlayData.GetLastStageNumber(quest_sheet_id));
			if (stageData != null)
			{
				pot.UsrData.LocalSettings.LibraryQuestPlayData.SaveLastMap(quest_sheet_id, stageData.MapCount);
			}
		}

		#endregion
		// Runs after the clamping, for stages 1 to 20 of this sheet.
		pot.UsrData.Status.QuestAdvance.CheckAdvanceStage(quest_sheet_id, 1, maximumStageNumber);

		UiQuestPrefab.CreateArgument arg = new UiQuestPrefab.CreateArgument(quest_sheet_id);
		
		// When the root flag is set, the prefab opens on sheet 1, stage 1, map 1 with a fixed map
		// id instead of the saved position.
		if (root.getUiQuestFlag()) {
			arg.sheet_id = 1;
			arg.noLockStage = 1;
			arg.open_stage_number = 1;
			arg.open_map_number	  = 1;
			arg.adv_r_map_id	  = 1000101;
		}
		// Every tap on a stage entry is sent to adv_onTapedEvent.
		ui_quest_prefab = UiQuestPrefab.show(
			uiQuestPrefabObject, 
			arg,
			supportMstId,
			delegate(int r_map_id) {
				adv_onTapedEvent(r_map_id);
			});
		ui_quest_prefab.transform.parent = transform;

		// ドールの所持数をチェック
		DollSurplusCheck(dollSurplusDialogPrefab, out doll_surplus_dialog);

		#region tutorial
		// Only tutorial steps 1 and 4 start a sequence here; any other step just shows the
		// title-only buttons.
		if(pot.UsrData.LocalSettings.isTutorial){
			this.commonButtons.showTitleOnly(commonButtons.eState.quest_stage);
			if(pot.UsrData.LocalSettings.TutorialStep==1){
				TutorialStep1=Tutorial1Phase.step1;
			}
			else if(pot.UsrData.LocalSettings.TutorialStep==4){
				TutorialStep4=Tutorial4Phase.step1;
			}
			// The flag is cleared only while a tutorial is active, so outside the tutorial
			// onUpdate still sees it.
			root.setUiQuestFlag(false);
		}
		#endregion

		return true;
	}

	/// <summary>
	/// Only one tutorial sequence is updated per frame; tutorial 1 takes priority.
	/// </summary>
	protected override bool onUpdate()
	{
		#region tutorial
		if(isTutorial_1){
			TutorialUpdate_1();
		}
		else if(isTutorial_4){
			TutorialUpdate_4();
		}

		// Hides the back button again on every frame for as long as the tutorial is active.
		if(pot.UsrData.LocalSettings.isTutorial){		
			commonButtons.backButton.gameObject.SetActive(false);
		}
		#endregion

		// While the root flag is still set, each frame requests a fade to this same scene.
		if (root.getUiQuestFlag()) {
			fadeToEnd2("ui_quest");
		}
		// The prefab and the doll surplus dialog are updated after the tutorial logic on every
		// frame.
		ui_quest_prefab.onUpdate();
		DollSurplusDialogUpdate (doll_surplus_dialog);

		return true;
	}

	/// <summary>
	/// Back does nothing during the tutorial or for sheet 30.
	/// </summary>
	public override void onBackTaped()
	{
		if(pot.UsrData.LocalSettings.isTutorial){
			return;
		}
		// Sheets 0 to 3 go to difficulty select, passing ui_home as a second scene name; every
		// other sheet goes straight home.
		if (open_sheet >= 0 && open_sheet <= 3) {
			fadeToEnd("ui_quest_difficulty_select", "ui_home");
		}else if(open_sheet == 30){
			return;
		}
		else {
			fadeToEnd("ui_home");
		}
	}

	/// <summary>
	/// Turns a stage tap into a quest start, or during the tutorial into the end of the active
	/// tutorial sequence.
	/// </summary>
	private void adv_onTapedEvent(int r_map_id)
	{
		#region tutorial
		// During the tutorial, taps count only at the step that expects them: sub step 32 for
		// tutorial 1 and 5 for tutorial 4. If the tutorial is active but neither sequence is
		// running, the lookup still runs, but the tap has no effect.
		if(pot.UsrData.LocalSettings.isTutorial){
			if(isTutorial_1){
				if(pot.UsrData.LocalSettings.TutorialSubStep!=32){
					return;
				}
			}
			else if(isTutorial_4){
				if(pot.UsrData.LocalSettings.TutorialSubStep!=5){
					return;
				}
			}
		}
		#endregion

		// The map number is 1-based and is used below as an index into stageData.Data.
		var sheet_num = pot.MstData.ReferenceMapIdConvertSheetNumber(r_map_id);
		var map_num = pot.MstData.ReferenceMapIdConvertMapNumber(r_map_id);
		var stage_sub_num = pot.MstData.ReferenceMapIdConvertStageNumber(r_map_id);

		var stageData = pot.MstData.LibraryStageManagementData.getStageData(sheet_num, stage_sub_num);

		// Taps on a stage with no management data are ignored.
		if (stageData == null)
		{
			return;
		}

		#region tutorial
		// Ending a tutorial records its progress and destroys its tutorial object; tutorial 1 goes
		// to party select and tutorial 4 to friend select, and neither creates a quest game here.
		if(pot.UsrData.LocalSettings.isTutorial){
			if(isTutorial_1){
				isTutorial_1=false;
				pot.UsrData.tutolialStep(1,1);
				pot.UsrData.LocalSettings.TutorialStep2=4;
				fadeToEnd("ui_quest_party_select");
				tutorial_scene_1_1.SelfDestroy();
			}
			else if(isTutorial_4){
				isTutorial_4=false;
				pot.UsrData.tutolialStep(4,1);
				pot.UsrData.LocalSettings.TutorialStep2=4;
				fadeToEnd("ui_quest_friend_select");
				tutorial_scene_4_3.SelfDestroy();
			}
		}
		else{
		#endregion

		#region TL -101
			// Example: map_num 3 reads Data[2] for the stage and map ids; the tap is then saved as
			// the last quest before the scene fades to friend select.
			pot.UsrData.createQuestGame(r_map_id, stageData.Data[map_num - 1].StageId, stageData.Data[map_num - 1].MapId);
			setSelect(r_map_id);
			fadeToEnd("ui_quest_friend_select");
		#endregion
		#region tutorial
		}
		#endregion
	}
}
