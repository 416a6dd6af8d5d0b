using UnityEngine;

/// <summary>
/// Base of every part that answers the finger. The focused scene (SceneBase) finds the control
/// under the touch through its 2D collider and calls onPressed, onMoved, onReleased, onTaped and
/// onHolded. Each passes the touch on to the matching controlOn… delegate with this control as
/// sender, so a list can take over the moves of its rows; a tap and a hold also raise
/// onTapedEvent and onHoldedEvent with the control's Id. A grayed or disabled control takes no
/// tap and no hold.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class Control : MonoBehaviour
{
	public delegate void Event(Control sender, int id, int status);
	public delegate void controlTouchEvent(Control sender, Vector2 pos, Vector2 dif);

	public Event onTapedEvent;
	public Event onHoldedEvent;

	public controlTouchEvent controlOnTaped;
	public controlTouchEvent controlOnPressed;
	public controlTouchEvent controlOnReleased;
	public controlTouchEvent controlOnMoved;
	public controlTouchEvent controlOnFlicked;

	[SerializeField]
	private int id;

	private bool grayed;

	/// <summary>
	/// Selected flag (Selected); subclasses read it to show the selection.
	/// </summary>
	protected bool lf;

	public int Id
	{
		get { return id; }
		set { id = value; }
	}

	/// <summary>
	/// Any value that the owner hangs on the control.
	/// </summary>
	public object Data { get; set; }

	/// <summary>
	/// Darkens the control's sprite and stops its taps and holds.
	/// </summary>
	public bool Grayed
	{
		get { return grayed; }
		set
		{
			grayed = value;
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			if (sprite != null)
			{
				sprite.color = value ? new Color(0.5f, 0.5f, 0.5f, 1f) : Color.white;
			}
		}
	}

	public bool Selected
	{
		get { return lf; }
		set
		{
			lf = value;
			onSelected(value);
		}
	}

	/// <summary>
	/// The scene that delivers the touches, the one that has the focus.
	/// </summary>
	protected SceneBase sceneBase
	{
		get { return SceneBase.focused; }
	}

	private bool takesTap
	{
		get { return enabled && !grayed; }
	}

	void Awake()
	{
		onAwake();
	}

	void Start()
	{
		onStart();
	}

	void Update()
	{
		onUpdate();
	}

	public virtual void onAwake()
	{
	}

	public virtual void onStart()
	{
	}

	public virtual void onUpdate()
	{
	}

	protected virtual void onSelected(bool value)
	{
	}

	protected void SE(string se_name)
	{
		ui_root.instance.SE(se_name);
	}

	public virtual void onPressed(Control sender, Vector2 pos, Vector2 dif)
	{
		if (controlOnPressed != null)
		{
			controlOnPressed(this, pos, dif);
		}
	}

	public virtual void onReleased(Control sender, Vector2 pos, Vector2 dif)
	{
		if (controlOnReleased != null)
		{
			controlOnReleased(this, pos, dif);
		}
	}

	public virtual void onMoved(Control sender, Vector2 pos, Vector2 dif)
	{
		if (controlOnMoved != null)
		{
			controlOnMoved(this, pos, dif);
		}
	}

	public virtual void onFlicked(Control sender, Vector2 pos, Vector2 dif)
	{
		if (controlOnFlicked != null)
		{
			controlOnFlicked(this, pos, dif);
		}
	}

	public virtual void onTaped(Control sender, Vector2 pos, Vector2 dif)
	{
		if (!takesTap)
		{
			return;
		}
		if (controlOnTaped != null)
		{
			controlOnTaped(this, pos, dif);
		}
		if (onTapedEvent != null)
		{
			onTapedEvent(this, id, 0);
		}
	}

	public virtual void onHolded(Control sender, Vector2 pos, Vector2 dif)
	{
		if (takesTap && onHoldedEvent != null)
		{
			onHoldedEvent(this, id, 0);
		}
	}
}
