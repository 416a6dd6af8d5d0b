/*
 * Drives an Animator's integer "state" parameter and tracks progress by reading the name of the
 * clip playing each frame. Start hooks up every button and begins opening. Update moves status
 * from open_in to stay, from close_out to end, and from none or end back to open_in whenever the
 * matching clip plays. A tap stores the button id and starts closing. Restart resets status and
 * sends the open value again.
 */
using UnityEngine;

public class SaleDialog : MonoBehaviour {
	
	public enum eResult
	{
		_none_ = 0,
		ok = 1,
		cansel,
		yes,
		no,
		ignore,
		retry,
	}

	public enum eStatus
	{
		none = 0,
		open_in,
		stay,
		close_out,
		end
	}
	private eStatus status;
	private int _result;

	[SerializeField]
	private TextMesh	textMesh;
	
	[SerializeField]
	TextButton[] buttons;
	
	private string dialog_state = "saledialog_none";
	
	public void destroy()
	{
		Destroy(gameObject);
	}
	
	public bool Restart
	{
		set
		{
			if (value)
			{
				dialog_state = "saledialog_none";
				status = eStatus.none;
				GetComponent<Animator>().SetInteger("state", (int)eStatus.open_in);
			}
		}
	}
	
	public bool isEnd
	{
		get
		{
			return (status == eStatus.end);
		}
	}

	public int result
	{
		get
		{
			return _result;
		}
	}
	
	public string text
	{
		get
		{
			return textMesh.text;
		}
		set
		{
			textMesh.text = value;
		}
	}
	
	
	/// <summary>
	/// The id is kept as a raw int, not converted to eResult.
	/// </summary>
	private void onTapedEvent(Control sender, int id, int status)
	{
		_result = id;
		this.status = eStatus.close_out;
		GetComponent<Animator>().SetInteger("state", (int)this.status);
	}
	
	// Use this for initialization
	void Start () {
		foreach (TextButton button in buttons)
		{
			button.onTapedEvent += onTapedEvent;
		}
		
		GetComponent<Animator>().SetInteger("state", (int)eStatus.open_in);
		status = eStatus.open_in;
	}
	
	// Update is called once per frame
	void Update () {
		var animator = GetComponent<Animator>();
		// Reads layer 0. While no clip is playing, status does not change.
		if (animator.GetCurrentAnimationClipState(0).Length > 0)
		{
			var animName = animator.GetCurrentAnimationClipState(0)[0].clip.name;
			switch (status)
			{
			case eStatus.open_in:
				if ("saledialog_stay" == animName)
				{
					status = eStatus.stay;
				}
				break;
			case eStatus.stay:
				break;
			case eStatus.close_out:
				if ("saledialog_none" == animName)
				{
					status = eStatus.end;
				}
				break;
			case eStatus.none:
			case eStatus.end:
				if ("saledialog_show" == animName)
				{
					status = eStatus.open_in;
				}
				break;
			}
		}
	}
}
