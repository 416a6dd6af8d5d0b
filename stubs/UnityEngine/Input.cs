// Stands in for the Unity engine: the finger (as the mouse's first button) and the keys, set by the
// player's tap and key commands a frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None			= 0,
		Escape			= 27,
		UpArrow			= 273,
		DownArrow		= 274,
		RightArrow		= 275,
		LeftArrow		= 276,
	}

	public static class Input
	{
		static bool		button;
		static bool		buttonDown;
		static bool		buttonUp;
		static Vector3	m_mousePosition;
		static readonly HashSet<KeyCode>	held	= new HashSet<KeyCode>();
		static readonly HashSet<KeyCode>	down	= new HashSet<KeyCode>();
		static readonly HashSet<KeyCode>	up		= new HashSet<KeyCode>();

		internal static void reset()
		{
			button	= buttonDown = buttonUp = false;
			held.Clear();
			down.Clear();
			up.Clear();
		}

		internal static void press( Vector3 position )
		{
			m_mousePosition	= position;
			button			= true;
			buttonDown		= true;
		}

		internal static void move( Vector3 position )
		{
			m_mousePosition	= position;
		}

		internal static void release()
		{
			button		= false;
			buttonUp	= true;
		}

		internal static void pressKey( KeyCode key )
		{
			held.Add( key );
			down.Add( key );
		}

		internal static void releaseKey( KeyCode key )
		{
			held.Remove( key );
			up.Add( key );
		}

		// Down and up last one frame.
		internal static void endFrame()
		{
			buttonDown	= false;
			buttonUp	= false;
			down.Clear();
			up.Clear();
		}

		public static Vector3 mousePosition
		{
			get { return m_mousePosition; }
		}

		public static bool GetMouseButtonDown( int button )
		{
			// Only button 0 can ever be down or up here; Unity also reports buttons 1 and 2.
			return button == 0 && buttonDown;
		}

		public static bool GetMouseButtonUp( int button )
		{
			return button == 0 && buttonUp;
		}

		public static bool GetKey( KeyCode key )
		{
			return held.Contains( key );
		}

		public static bool GetKeyDown( KeyCode key )
		{
			return down.Contains( key );
		}

		public static bool GetKeyUp( KeyCode key )
		{
			return up.Contains( key );
		}
	}
}
