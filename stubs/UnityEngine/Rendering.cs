// Stands in for the Unity engine: renderers, text meshes, cameras and particles. Nothing draws: each
// keeps what it is given. A camera maps screen and world orthographically, unclamped: a screen point
// is the world point less the camera's position.
namespace UnityEngine
{
	public class Renderer : Component
	{
		bool	m_enabled	= true;

		public bool enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		public string sortingLayerName { get; set; }

		// One unit square a side, scaled with the object.
		public Bounds bounds
		{
			get {
				Vector3	s	= transform.lossyScale;
				return new Bounds( transform.position, new Vector3( s.x, s.y, 0 ) );
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		Color	m_color	= Color.white;

		public Sprite sprite { get; set; }

		public Color color
		{
			get { return m_color; }
			set { m_color = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerLeft,
		LowerCenter,
		LowerRight,
	}

	[RequireComponent( typeof( MeshRenderer ) )]
	public class TextMesh : Component
	{
		string	m_text	= "";
		Color	m_color	= Color.white;

		public string text
		{
			get { return m_text; }
			set { m_text = value; }
		}

		public Color color
		{
			get { return m_color; }
			set { m_color = value; }
		}
	}

	public class Camera : Behaviour
	{
		float	m_orthographicSize	= 5;
		float?	m_aspect;
		Rect	m_rect	= new Rect( 0, 0, 1, 1 );

		// The first enabled camera of an active object.
		public static Camera main
		{
			get {
				foreach ( GameObject root in Engine.rootObjects ) {
					foreach ( Camera c in root.GetComponentsInChildren<Camera>( false ) ) {
						if ( c.enabled ) {
							return c;
						}
					}
				}
				return null;
			}
		}

		public bool isOrthoGraphic
		{
			get { return true; }
		}

		public float orthographicSize
		{
			get { return m_orthographicSize; }
			set { m_orthographicSize = value; }
		}

		public float aspect
		{
			get { return m_aspect.HasValue ? m_aspect.Value : pixelRect.width / pixelRect.height; }
			set { m_aspect = value; }
		}

		public Rect rect
		{
			get { return m_rect; }
			set { m_rect = value; }
		}

		public Rect pixelRect
		{
			get { return new Rect( m_rect.x * Screen.width, m_rect.y * Screen.height, m_rect.width * Screen.width, m_rect.height * Screen.height ); }
		}

		public float pixelWidth
		{
			get { return pixelRect.width; }
		}

		public float pixelHeight
		{
			get { return pixelRect.height; }
		}

		public Vector3 ScreenToWorldPoint( Vector3 position )
		{
			Vector3	at	= transform.position;
			return new Vector3( position.x + at.x, position.y + at.y, position.z + at.z );
		}

		public Vector3 WorldToScreenPoint( Vector3 position )
		{
			Vector3	at	= transform.position;
			return new Vector3( position.x - at.x, position.y - at.y, position.z - at.z );
		}

		public Ray ScreenPointToRay( Vector3 position )
		{
			return new Ray( ScreenToWorldPoint( position ), transform.forward );
		}
	}

	public class Canvas : Behaviour
	{
	}

	// A system plays from when it is made (or played) for its duration, or until it is stopped if
	// it loops, and is alive until the last particle that it emitted has lived its start lifetime.
	// The scene list may set these three; without art to say otherwise a system plays once for a
	// second and its particles die with it.
	public class ParticleSystem : Component
	{
		float	duration	= 1;
		bool	loop;
		float	startLifetime;
		float	started	= Time.time;
		float	stopped	= float.PositiveInfinity;

		public bool enableEmission { get; set; }
		public Color startColor { get; set; }

		public void Play( bool withChildren )
		{
			foreach ( ParticleSystem ps in systems( withChildren ) ) {
				ps.started	= Time.time;
				ps.stopped	= float.PositiveInfinity;
			}
		}

		public void Stop( bool withChildren )
		{
			foreach ( ParticleSystem ps in systems( withChildren ) ) {
				ps.stopped	= Mathf.Min( ps.stopped, Time.time );
			}
		}

		public bool IsAlive()
		{
			return IsAlive( true );
		}

		public bool IsAlive( bool withChildren )
		{
			foreach ( ParticleSystem ps in systems( withChildren ) ) {
				float	end	= ps.loop ? ps.stopped : Mathf.Min( ps.stopped, ps.started + ps.duration );
				if ( Time.time < end + ps.startLifetime ) {
					return true;
				}
			}
			return false;
		}

		ParticleSystem[] systems( bool withChildren )
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>() : new ParticleSystem[] { this };
		}
	}
}
