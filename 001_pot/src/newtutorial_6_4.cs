using UnityEngine;

/// <summary>
/// The tutorial over the summon dialog: after a short wait (step 2) the hostess asks to summon,
/// the finger on the dialog's yes button (step 3; the dialog's no button takes no tap in the
/// tutorial). The screen moves on when yes is tapped (step 4, she goes) and ends the tutorial once
/// the summoned dolls are received.
/// </summary>
public class newtutorial_6_4 : MonoBehaviour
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
	static ui_summon _screen = null;
	/// <summary>
	/// Static, so the screen hands itself over before this object exists (it opens this scene
	/// additively); Start then registers this object with it.
	/// </summary>
	public static ui_summon ui_summon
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
	// ゆびさし表示位置：はいボタン
	static Vector3 YES_FINGER_POS = new Vector3(8f, -8f, -41f);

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
		if (ui_summon != null)
		{
			ui_summon.tutorial_scene_6_4 = this;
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
		if (ui_summon != null)
		{
			ui_summon.Tutorial6_4_FunctionChangeStep(Phase);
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
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(127);
		princessOn();
		princessFaceChange(4);
	}
	public void Step4Init()
	{
		princessOff();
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
		case TutorialPhase.step3:
			return YES_FINGER_POS;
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
	}
}
