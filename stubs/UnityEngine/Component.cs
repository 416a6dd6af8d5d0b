// Stands in for the Unity engine: what every component of a GameObject answers, and Behaviour's
// enabled switch (OnEnable/OnDisable as Unity calls them).
using System;

namespace UnityEngine
{
	/// <summary>
	/// Components pass name, transform and component lookups on to the GameObject that attach sets;
	/// Behaviour tells the engine only when enabled actually changes, and enabledQuietly sets it
	/// without telling.
	/// </summary>
	public class Component : Object
	{
		GameObject	m_gameObject;

		internal virtual void attach( GameObject go )
		{
			m_gameObject	= go;
		}

		public GameObject gameObject
		{
			get { return m_gameObject; }
		}

		public Transform transform
		{
			get { return m_gameObject.transform; }
		}

		public override string name
		{
			get { return m_gameObject.name; }
			set { m_gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public Component GetComponent( Type type )
		{
			return m_gameObject.GetComponent( type );
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_gameObject.GetComponentsInChildren<T>( false );
		}

		public T[] GetComponentsInChildren<T>( bool includeInactive )
		{
			return m_gameObject.GetComponentsInChildren<T>( includeInactive );
		}

		// Unity 4's shortcuts to a sibling component.
		public Renderer renderer
		{
			get { return GetComponent<Renderer>(); }
		}

		public Camera camera
		{
			get { return GetComponent<Camera>(); }
		}

		public Collider2D collider2D
		{
			get { return GetComponent<Collider2D>(); }
		}

		public ParticleSystem particleSystem
		{
			get { return GetComponent<ParticleSystem>(); }
		}
	}

	public class Behaviour : Component
	{
		bool	m_enabled	= true;

		public bool enabled
		{
			get { return m_enabled; }
			set {
				if ( m_enabled == value ) {
					return;
				}
				m_enabled	= value;
				Engine.enabledChanged( this );
			}
		}

		internal bool enabledQuietly
		{
			set { m_enabled = value; }
		}
	}
}
