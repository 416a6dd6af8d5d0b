using UnityEngine;
using Calrivio.peripheral;
using Touch = Calrivio.peripheral.Touch;

/// <summary>
/// Base of every screen. On Start the scene hands itself to ui_root (activate, or popup for a
/// scene that opens over the current one and returns to it on back), then runs its steps once
/// each, in order, every step repeating until it returns true: onStart, onRequest, onRequesting,
/// onLoad, onLoading, onInit. After onInit the body fader fades in and the scene stays: each
/// frame it delivers the touches to its controls and calls onUpdate, until onUpdate returns false
/// or ui_root sets it to none on leaving (_state_none; _state_stay resumes it after a popup).
/// </summary>
public class SceneBase : MonoBehaviour
{
	private enum eState
	{
		none,
		start,
		request,
		requesting,
		load,
		loading,
		init,
		stay,
	}

	/// <summary>
	/// The scene that has the focus and delivers the touches.
	/// </summary>
	internal static SceneBase focused;

	/// <summary>
	/// Set by a scene that opens over the current one: ui_root keeps the covered scene, without
	/// focus, and fadeToBack returns to it.
	/// </summary>
	[SerializeField]
	protected bool isPopup;

	private eState m_state = eState.none;

	protected Touch touch;

	/// <summary>
	/// While true, a tap on the screen shows ui_root's tap effect.
	/// </summary>
	protected bool tapEffectEnable = true;

	public ui_root root
	{
		get { return ui_root.instance; }
	}

	public HeaderBar headerBar
	{
		get { return root.headerBar; }
	}

	public ShortcutBar shortcutBar
	{
		get { return root.shortcutBar; }
	}

	public Telop telopBar
	{
		get { return root.telopBar; }
	}

	public commonButtons commonButtons
	{
		get { return root.commonButtons; }
	}

	public Fader fader
	{
		get { return root.bodyFader; }
	}

	void Start()
	{
		touch = Touch.Instance;
		if (isPopup)
		{
			root.popup(this);
		}
		else
		{
			root.activate(this);
		}
		m_state = eState.start;
	}

	void Update()
	{
		switch (m_state)
		{
		case eState.start:
			if (onStart())
			{
				m_state = eState.request;
			}
			break;

		case eState.request:
			if (onRequest())
			{
				m_state = eState.requesting;
			}
			break;

		case eState.requesting:
			if (onRequesting())
			{
				m_state = eState.load;
			}
			break;

		case eState.load:
			if (onLoad())
			{
				m_state = eState.loading;
			}
			break;

		case eState.loading:
			if (onLoading())
			{
				m_state = eState.init;
			}
			break;

		case eState.init:
			if (onInit())
			{
				fader.fadeIn();
				m_state = eState.stay;
			}
			break;

		case eState.stay:
			updateControl();
			if (!onUpdate())
			{
				m_state = eState.none;
			}
			break;
		}
	}

	//----- the steps that screens override

	protected virtual bool onStart()		{ return true; }
	protected virtual bool onRequest()		{ return true; }
	protected virtual bool onRequesting()	{ return true; }
	protected virtual bool onLoad()			{ return true; }
	protected virtual bool onLoading()		{ return true; }
	protected virtual bool onInit()			{ return true; }
	protected virtual bool onUpdate()		{ return true; }
	protected virtual bool onRised()		{ return true; }
	protected virtual bool onFalled()		{ return true; }

	/// <summary>
	/// ui_root gives the focus on activation and on return from a popup, and takes it while a popup
	/// covers the scene; only the focused scene delivers the touches.
	/// </summary>
	public virtual bool onFocus(bool value)
	{
		if (value)
		{
			focused = this;
		}
		else if (focused == this)
		{
			focused = null;
		}
		return true;
	}

	protected void rise()
	{
		onRised();
	}

	/// <summary>
	/// The back key or the back button: by default, back to the previous scene.
	/// </summary>
	public virtual void onBackTaped()
	{
		fadeToBack();
	}

	/// <summary>
	/// Called by ui_root just before the scene is destroyed.
	/// </summary>
	public virtual void dispose()
	{
		if (focused == this)
		{
			focused = null;
		}
	}

	public void _state_none()
	{
		m_state = eState.none;
	}

	public void _state_stay()
	{
		m_state = eState.stay;
	}

	//----- hand-over to ui_root

	/// <summary>
	/// The next scene; this one is pushed so that back returns to it.
	/// </summary>
	protected void fadeToEnd(string nextScene)
	{
		root.fadeToEnd(nextScene, true);
	}

	/// <summary>
	/// The next scene, with backScene as the only scene that back returns to.
	/// </summary>
	protected void fadeToEnd(string nextScene, string backScene)
	{
		root.fadeToEnd(nextScene, backScene);
	}

	protected void fadeToEnd2(string nextScene)
	{
		root.fadeToEnd2(nextScene, true);
	}

	protected void fadeToBack()
	{
		root.fadeToBack();
	}

	/// <summary>
	/// Keeps this scene (and its effects) alive through the next scene change, which also skips
	/// its fade-out.
	/// </summary>
	protected void SceneDestroyPass()
	{
		root.SceneDestroyPass();
	}

	public static void BGM(string bgm_name)
	{
		ui_root.instance.BGM(bgm_name);
	}

	public static void SE(string se_name)
	{
		ui_root.instance.SE(se_name);
	}

	//----- friend requests after a result

	/// <summary>
	/// When the player's friends (among the helper candidates) already fill the friend list, shows
	/// the notice from prefab under this scene and returns true; otherwise dialog is null.
	/// </summary>
	protected bool FriendPlayerMaxCheck(GameObject prefab, out FriendResultDialog dialog)
	{
		dialog = null;
		int friends = 0;
		if (pot.UsrData.FriendCanditate != null)
		{
			foreach (pot.UsrFriendStatus f in pot.UsrData.FriendCanditate.Data)
			{
				if (f.FriendStatus == pot.FriendStatus.friend)
				{
					friends++;
				}
			}
		}
		if (friends < pot.UsrData.Status.FriendMax)
		{
			return false;
		}
		dialog = FriendResultDialog.show(prefab, "フレンド数が上限に達しているため、フレンド申請できません。");
		dialog.transform.parent = transform;
		return true;
	}

	/// <summary>
	/// The notice that the other player's friend list is full, under this scene.
	/// </summary>
	protected void FriendFriendMaxDialog(GameObject prefab, out FriendResultDialog dialog)
	{
		dialog = FriendResultDialog.show(prefab, "相手のフレンド数が上限に達しているため、フレンド申請できません。");
		dialog.transform.parent = transform;
	}

	/// <summary>
	/// Called each frame while a notice is up: once it has closed, destroys it and returns true.
	/// </summary>
	protected bool FriendResultDialogUpdate(ref FriendResultDialog dialog)
	{
		if (dialog == null)
		{
			return true;
		}
		if (!dialog.isEnd)
		{
			return false;
		}
		dialog.destroy();
		dialog = null;
		return true;
	}

	//----- touches to the controls, as ui_root does while signing in

	private Control focusedControl;
	private Vector2 lastPos = Vector2.zero;
	private bool b_hold = false;
	private float f_hold_time = 0.0f;

	/// <summary>
	/// Drops the control that holds the touch, so that the rest of the touch reaches nothing.
	/// </summary>
	public void controlReset()
	{
		focusedControl = null;
		b_hold = false;
	}

	private Vector2 worldPosition(Camera camera)
	{
		Vector2 pos = touch.getPosition(0);
		return camera.ScreenToWorldPoint(new Vector3(pos.x, pos.y, -100));
	}

	private void updateControl()
	{
		Camera camera = root.controlCamera;
		if (camera == null || touch == null || focused != this)
		{
			return;
		}

		// A press held for 0.5 s on the same control is a hold; a tap, release or move ends it.
		if (focusedControl != null && b_hold)
		{
			f_hold_time += Time.deltaTime;
			if (f_hold_time >= 0.5f)
			{
				Vector2 pos = worldPosition(camera);
				b_hold = false;
				focusedControl.onHolded(null, pos, pos - lastPos);
			}
		}

		if (touch.isTaped(0))
		{
			Vector2 pos = worldPosition(camera);
			if (tapEffectEnable)
			{
				root.createTapEffect(pos);
			}
			// The tap reaches the pressed control only while the finger is still over it.
			if (focusedControl != null)
			{
				b_hold = false;
				Collider2D collider = Physics2D.OverlapPoint(pos);
				if (collider != null && collider.gameObject.GetComponent<Control>() == focusedControl)
				{
					focusedControl.onTaped(null, pos, pos - lastPos);
				}
			}
		}

		if (touch.isReleased(0))
		{
			b_hold = false;
			Vector2 pos = worldPosition(camera);
			if (focusedControl != null)
			{
				focusedControl.onReleased(null, pos, pos - lastPos);
			}
			focusedControl = null;
		}

		if (touch.isPressed(0))
		{
			lastPos = worldPosition(camera);
			Collider2D collider = Physics2D.OverlapPoint(lastPos);
			if (collider != null)
			{
				focusedControl = collider.GetComponent<Control>();
				if (focusedControl != null)
				{
					focusedControl.onPressed(null, lastPos, Vector2.zero);
					b_hold = true;
					f_hold_time = 0f;
				}
			}
		}

		if (focusedControl != null && touch.isMoved(0))
		{
			b_hold = false;
			Vector2 pos = worldPosition(camera);
			focusedControl.onMoved(null, pos, pos - lastPos);
			lastPos = pos;
		}
	}
}
