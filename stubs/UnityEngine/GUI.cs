// Stands in for the Unity engine: the immediate-mode GUI. Nothing draws and nothing is pressed: a
// button answers false, and the engine sends no OnGUI.
namespace UnityEngine
{
	public enum EventType
	{
		MouseDown	= 0,
		Repaint		= 7,
		Layout		= 8,
	}

	public class Event
	{
		/// <summary>
		/// Event.current is always this one Layout event; in Unity it changes with each OnGUI pass
		/// (Layout, Repaint, input events).
		/// </summary>
		static readonly Event	layout	= new Event { type = EventType.Layout };

		public static Event current
		{
			get { return layout; }
		}

		public EventType type { get; set; }
	}

	public class GUIContent
	{
		internal readonly string	text;

		public GUIContent( string text )
		{
			this.text	= text;
		}
	}

	public class RectOffset
	{
		public int left { get; set; }
		public int right { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyle()
		{
			padding	= new RectOffset();
		}

		public GUIStyle( GUIStyle other ) : this()
		{
			alignment	= other.alignment;
			wordWrap	= other.wordWrap;
		}

		public TextAnchor alignment { get; set; }
		public RectOffset padding { get; private set; }
		public bool wordWrap { get; set; }

		// Ten pixels a character, one line of twenty.
		public Vector2 CalcSize( GUIContent content )
		{
			return new Vector2( content.text.Length * 10 + padding.left + padding.right, 20 );
		}
	}

	public class GUISkin : Object
	{
		/// <summary>
		/// Each read gives a fresh style, so a change made to it is lost; in Unity the skin returns
		/// the same stored style every time.
		/// </summary>
		public GUIStyle label		{ get { return new GUIStyle(); } }
		public GUIStyle textArea	{ get { return new GUIStyle(); } }
	}

	public static class GUI
	{
		static GUISkin	m_skin	= new GUISkin();

		public static Matrix4x4 matrix { get; set; }
		public static Color color { get; set; }

		public static GUISkin skin
		{
			get { return m_skin; }
			set { m_skin = value ?? new GUISkin(); }
		}
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUILayout
	{
		public static void BeginArea( Rect screenRect ) { }
		public static void EndArea() { }
		public static void BeginHorizontal( params GUILayoutOption[] options ) { }
		public static void EndHorizontal() { }
		public static void BeginVertical( params GUILayoutOption[] options ) { }
		public static void EndVertical() { }
		public static void FlexibleSpace() { }
		public static void Label( string text, params GUILayoutOption[] options ) { }
		public static void Label( string text, GUIStyle style, params GUILayoutOption[] options ) { }

		public static bool Button( string text, params GUILayoutOption[] options )
		{
			return false;
		}

		public static GUILayoutOption Width( float width )
		{
			return new GUILayoutOption();
		}
	}
}
