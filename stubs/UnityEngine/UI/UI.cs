// Stands in for the Unity engine's UI package (UnityEngine.UI): the controls keep their values, and
// the finger works them through their collider as it does the game's own controls: a tap clicks a
// button, turns a toggle over and opens the on-screen keyboard for an input field, which takes its
// text when the keyboard is done. A toggle tells its listeners of each new value.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	[RequireComponent( typeof( BoxCollider2D ) )]
	public class Selectable : MonoBehaviour
	{
		void Update()
		{
			onFrame();
			if ( !Input.GetMouseButtonUp( 0 ) ) {
				return;
			}
			Camera	cam	= Camera.main;
			if ( GetComponent<BoxCollider2D>().OverlapPoint( cam != null ? cam.ScreenToWorldPoint( Input.mousePosition ) : Input.mousePosition ) ) {
				onTap();
			}
		}

		internal virtual void onFrame()
		{
		}

		internal virtual void onTap()
		{
		}
	}

	public class Button : Selectable
	{
		public UnityEvent	onClick	= new UnityEvent();

		internal override void onTap()
		{
			onClick.Invoke();
		}
	}

	public class Toggle : Selectable
	{
		bool	m_isOn;

		public UnityEvent<bool>	onValueChanged	= new UnityEvent<bool>();

		public bool isOn
		{
			get { return m_isOn; }
			set
			{
				if ( m_isOn != value ) {
					m_isOn	= value;
					onValueChanged.Invoke( value );
				}
			}
		}

		internal override void onTap()
		{
			isOn	= !isOn;
		}
	}

	public class InputField : Selectable
	{
		string	m_text	= "";
		TouchScreenKeyboard	keyboard;

		public string text
		{
			get { return m_text; }
			set { m_text = value ?? ""; }
		}

		internal override void onTap()
		{
			keyboard	= TouchScreenKeyboard.Open( m_text, TouchScreenKeyboardType.Default, false, false );
		}

		internal override void onFrame()
		{
			if ( keyboard != null && keyboard.done ) {
				text		= keyboard.text;
				keyboard	= null;
			}
		}
	}

	public class Scrollbar : Behaviour
	{
	}
}
