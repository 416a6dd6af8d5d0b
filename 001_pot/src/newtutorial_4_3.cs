using UnityEngine;

/// <summary>
/// The tutorial over the quest screen in tutorial 4: after a short wait (step 2) the hostess
/// speaks twice (steps 3 and 4, a tap on her text moves on); then she goes and the finger points
/// at the map select's start button (step 5), the only tap that the screen then takes; the screen
/// ends the tutorial there and goes on to the helper select.
/// </summary>
public class newtutorial_4_3 : MonoBehaviour
{
	[SerializeField] GameObject fingerPrefab;
	[SerializeField] GameObject princessText;
	[SerializeField] Control textArea;
	[SerializeField] GameObject tutorialText;
	[SerializeField] GameObject sankakuPrefab;

	private CommonDialog finger_dialog = null;

	private GameObject face_0;
	private GameObject face_1;
	private GameObject face_2;
	private GameObject face_3;
	private GameObject face_4;

	private GameObject sankakuObj;

	//static 画面
	static ui_quest _screen = null;
	/// <summary>
	/// Static, so the screen hands itself over before this object exists (it opens this scene
	/// additively); Start then registers this object with it.
	/// </summary>
	public static ui_quest ui_quest
	{
		get { return _screen; }
		set { _screen = value; }
	}

	[SerializeField] TutorialPhase phase;
	public TutorialPhase Phase
	{
		get { return phase; }
		set { phase = value; }
	}

	// ゆびさしの非表示位置
	static Vector3 NONE_FINGER_POS = new Vector3(-999f, -999f, -999f);
	// ゆびさし表示位置：出撃ボタン
	static Vector3 NEXT_STAGE_FINGER_POS = new Vector3(22f, -4f, -41f);

	void Start()
	{
		GameObject g = princessText.transform.FindChild("new_tutorial_princess").gameObject;
		face_0 = g.transform.FindChild("face_0").gameObject;
		face_1 = g.transform.FindChild("face_1").gameObject;
		face_2 = g.transform.FindChild("face_2").gameObject;
		face_3 = g.transform.FindChild("face_3").gameObject;
		face_4 = g.transform.FindChild("face_4").gameObject;

		princessOff();
		sankakuObj = Instantiate(sankakuPrefab) as GameObject;
		MessageSankaku MesSankaku = sankakuObj.GetComponent<MessageSankaku>();
		GameObject tBase = princessText.transform.FindChild("text_base").gameObject;
		MesSankaku.WindowPosSet(tBase);

		//staticに自分自身を渡す
		if (ui_quest != null)
		{
			ui_quest.tutorial_scene_4_3 = this;
			Phase = TutorialPhase.init;
		}
	}

	public void SelfDestroy()
	{
		Destroy(sankakuObj);
		Destroy(gameObject);
	}

	/// <summary>
	/// The phase moves first, so the finger and the screen both see the new one.
	/// </summary>
	public void StepAdd()
	{
		Phase = NextStep(Phase);
		FingerDialog(Phase);
		if (ui_quest != null)
		{
			ui_quest.Tutorial4_FunctionChangeStep(Phase);
		}
	}

	private TutorialPhase NextStep(TutorialPhase phase)
	{
		int next = (int)phase;
		next++;
		return (TutorialPhase)next;
	}

	/// <summary>
	/// Called by the screen each frame. init moves to step1 without telling the screen; a step
	/// that waits for a tap on the text gives the text area its handler, every other step takes
	/// it away, so that a tap there can't move the tutorial past what the screen waits for.
	/// </summary>
	public void doUpdate()
	{
		switch (phase)
		{
		case TutorialPhase.init:
			Phase = TutorialPhase.step1;
			break;

		case TutorialPhase.step3:
		case TutorialPhase.step4:
			textArea.onTapedEvent = (c, a, b) => {
				StepAdd();
			};
			break;

		default:
			textArea.onTapedEvent = null;
			break;
		}
	}

	public void Step2Init()
	{
	}
	public void Step3Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(75);
		princessOn();
		princessFaceChange(0);
	}
	public void Step4Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(76);
		princessOn();
		princessFaceChange(2);
	}
	public void Step5Init()
	{
		// The start button is the one that newtutorial_1_1 points at in step 32.
		princessOff();
	}
	public void Step6Init()
	{
	}

	/// <summary>
	/// Keeps one finger: it stays where it is when the new step points at the same place.
	/// </summary>
	public void FingerDialog(TutorialPhase step)
	{
		if (finger_dialog != null)
		{
			if (FingerPos(step) == finger_dialog.transform.localPosition)
			{
				return;
			}
			finger_dialog.destroy();
			finger_dialog = null;
		}
		finger_dialog = CommonDialog.show(fingerPrefab);
		finger_dialog.transform.parent = transform;
		finger_dialog.transform.localPosition = FingerPos(step);
	}

	public Vector3 FingerPos(TutorialPhase step)
	{
		switch (step)
		{
		case TutorialPhase.step5:
			return NEXT_STAGE_FINGER_POS;
		}
		return NONE_FINGER_POS;
	}

	private void princessOn()
	{
		princessText.SetActive(true);
	}

	private void princessOff()
	{
		princessText.SetActive(false);
	}

	private void princessFaceChange(int num)
	{
		face_0.SetActive(num == 0);
		face_1.SetActive(num == 1);
		face_2.SetActive(num == 2);
		face_3.SetActive(num == 3);
		face_4.SetActive(num == 4);
	}

	public enum TutorialPhase
	{
		init,
		step1,
		step2,
		step3,
		step4,
		step5,
		step6,
	}
}
