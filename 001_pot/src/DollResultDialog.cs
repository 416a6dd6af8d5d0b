/*
 * Shows the before and after result of a unit upgrade: the dialog is instantiated from a prefab,
 * fills a DollResultText panel, and moves an Animator through open, stay, close and end by way of
 * the AnimeState setter. The two-unit show overload compares the units. A drop in cost reveals the
 * cost-down text, a rise in level reveals after_text, and a maxed-out result grays the first
 * button. A button tap stores the tapped id as the result and starts closing. isEnd turns true
 * once the state reaches end.
 */
using System.Collections.Generic;
using UnityEngine;
using pot;

public class DollResultDialog : MonoBehaviour {
	
	/// <summary>
	/// The tap handler casts the button id straight to this type, so id 1 reads as ok/button01 and
	/// id 2 reads as cansel/button02.
	/// </summary>
	public enum eResult
	{
		_none_ = 0,
		ok = 1, button01=1,
		cansel = 2, button02=2,
	}

	public enum eStatus
	{
		_none = 0,
		open_in,
		stay,
		close_out,
		end
	}
	private eStatus status;
	
	private eResult _result = eResult._none_;

	/// <summary>
	/// Assigning the current value again does nothing, so the animator is not re-triggered. Every
	/// real change also resets the animator speed to 1. end sends 0 to the animator like _none, but
	/// status still holds end, which isEnd reads.
	/// </summary>
	public DollResultDialog.eStatus AnimeState
	{
		set {
			if (status == value) return;
			
			status = value;
			
			if (animator.speed != 1) {
				animator.speed = 1;
			}
			
			switch (status) {
			case eStatus._none:
				animator.SetInteger("state", (int)eStatus._none);
				break;
			case eStatus.open_in:
				animator.SetInteger("state", (int)eStatus.open_in);
				break;
			case eStatus.stay:
				animator.SetInteger("state", (int)eStatus.stay);
				break;
			case eStatus.close_out:
				animator.SetInteger("state", (int)eStatus.close_out);
				break;
			case eStatus.end:
				animator.SetInteger("state", (int)eStatus._none);
				break;
			}
		}
		get { return this.status; }
	}

	public Animator animator;

	[SerializeField]
	private List<TextButton>	buttons = new List<TextButton>();

	[SerializeField]
	private DollResultText	doll_result_text;
	[SerializeField]
	private GameObject		after_text;
	[SerializeField]
	private DialogShowText	cost_down_text;
	[SerializeField]
	public TextMesh			doll_Result_text;
	public void Show()
	{
		AnimeState = eStatus.open_in;
	}
	
	public void ShowEnd()
	{
		AnimeState = eStatus.stay;
	}
	
	public void Close()
	{
		AnimeState = eStatus.close_out;
	}

	public void CloseEnd()
	{
		AnimeState = eStatus.end;
	}

	public static DollResultDialog show(GameObject prefab)
	{
		GameObject obj = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		DollResultDialog unit_card = obj.GetComponent<DollResultDialog>();

		return unit_card;
	}

	/// <summary>
	/// Either unit may be null, and both deltas stay 0 unless both units are given. Example: a
	/// before cost of 12 and an after cost of 9 give cost 3, so the cost-down text is shown with 3.
	/// Levels of 5 and 5 give level 0, so after_text stays hidden.
	/// </summary>
	public static DollResultDialog show(GameObject prefab, UsrUnitData before, UsrUnitData after)
	{
		GameObject obj = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
		DollResultDialog unit_card = obj.GetComponent<DollResultDialog>();

		if (before != null)
		{
			unit_card.doll_result_text.SetBeforeUnit(before);
		}
		if (after != null)
		{
			unit_card.doll_result_text.SetAfterUnit(after);
			if (after.isLevelMax)
			{
				unit_card.buttons[0].Grayed = true;
			}
		}
		unit_card.doll_result_text.SetColor();

		int cost = 0;
		int level = 0;
		if (before != null && after != null)
		{
			cost = before.Cost - after.Cost;
			level = after.Level - before.Level;
		}

		// コストの減り方
		if (cost > 0)
		{
			unit_card.cost_down_text.gameObject.SetActive(true);
			unit_card.cost_down_text.SetIntValue(0, cost);
		}

		// レベルの上がり方
		if (level > 0)
		{
			unit_card.after_text.gameObject.SetActive(true);
		}

		return unit_card;
	}

	public void destroy()
	{
		Destroy(gameObject);
	}
	
	public bool isEnd
	{
		get
		{
			return (status == eStatus.end);
		}
	}

	public eResult result
	{
		get
		{
			return _result;
		}
	}
	
	
	/// <summary>
	/// The status argument is unused. While the tutorial flag is set, taps are ignored, so the
	/// result stays _none_ and the dialog stays open.
	/// </summary>
	private void onTapedEvent(Control sender, int id, int status)
	{
        if (!UsrData.LocalSettings.isTutorial)
        {
            _result = (eResult)(id);
            AnimeState = eStatus.close_out;
        }
	}

	private void Start()
	{
		foreach (TextButton button in buttons)
		{
			button.onTapedEvent += onTapedEvent;
		}

		ChildUnifyChk(gameObject);

		AnimeState = eStatus.open_in;
		doll_Result_text.text = MstData.LibraryTextData["dt1601"];
	}

	/// <summary>
	/// Walks every descendant depth-first, but not the object passed in. Each child with a
	/// SpriteRenderer or TextMesh gets a new SpriteAlpha, and Init is called on it.
	/// </summary>
	public static void ChildUnifyChk(GameObject obj)
	{
		for (int i = 0, max=obj.transform.childCount; i < max; i++)
		{
			Transform tran = obj.transform.GetChild(i);
			if (tran.GetComponent<SpriteRenderer>() != null ||
				tran.GetComponent<TextMesh>() != null)
			{
				tran.gameObject.AddComponent<SpriteAlpha>();
				tran.gameObject.GetComponent<SpriteAlpha>().Init();
			}
			int chilCount = tran.childCount;
			if(chilCount >= 1)
			{
				ChildUnifyChk(tran.gameObject);
			}
		}
	}
}
