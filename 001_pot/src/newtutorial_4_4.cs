using UnityEngine;

/// <summary>
/// The tutorial over the helper select: after a short wait (step 2) the hostess speaks three
/// times (steps 3 to 5, a tap on her text moves on); the finger then points at the first helper
/// (step 6), the only one that the screen lets the player choose, and choosing it moves on; after
/// another short wait (step 7) she asks for OK with the finger on it (step 8), and the screen
/// ends the tutorial when OK is tapped.
/// </summary>
public class newtutorial_4_4 : MonoBehaviour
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
	static ui_quest_friend_select _screen = null;
	/// <summary>
	/// Static, so the screen hands itself over before this object exists (it opens this scene
	/// additively); Start then registers this object with it.
	/// </summary>
	public static ui_quest_friend_select ui_quest_friend_select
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
	// ゆびさし表示位置：おたすけの選択
	static Vector3 HELPER_FINGER_POS = new Vector3(-10f, 12f, -41f);
	// ゆびさし表示位置：OKボタン
	static Vector3 OK_FINGER_POS = new Vector3(20f, -22f, -41f);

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
		if (ui_quest_friend_select != null)
		{
			ui_quest_friend_select.tutorial_scene = this;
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
		if (ui_quest_friend_select != null)
		{
			ui_quest_friend_select.Tutorial4_FunctionChangeStep(Phase);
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
		case TutorialPhase.step5:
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
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(77);
		princessOn();
		princessFaceChange(0);
	}
	public void Step4Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(78);
		princessOn();
		princessFaceChange(2);
	}
	public void Step5Init()
	{
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(79);
		princessOn();
		princessFaceChange(3);
	}
	public void Step6Init()
	{
		princessOff();
	}
	public void Step7Init()
	{
	}
	public void Step8Init()
	{
		// No tap on the text moves on from here: the screen waits for OK.
		tutorialText.GetComponent<TextMesh>().text = pot.MstData.LibraryTextData.GetTutorialText(80);
		princessOn();
		princessFaceChange(4);
	}
	public void Step9Init()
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
		case TutorialPhase.step6:
			return HELPER_FINGER_POS;
		case TutorialPhase.step8:
			return OK_FINGER_POS;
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
		step7,
		step8,
		step9,
	}
}
