// Stands in for the Unity engine: a scene object and its components. On placeholder content (made
// by the scene list or the placeholder rules, see DESIGN.md) GetComponent of a missing concrete
// component adds a blank one and Find of a missing name gives a blank object.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component>	components	= new List<Component>();
		internal bool	keepOnLoad;
		// A prefab of the scene list: a template that Instantiate copies, not part of the world.
		internal bool	prefab;
		// Made for a Find of a missing name: art that the code reaches by name, whose sprite is a
		// blank one of that name.
		internal bool	namedArt;
		bool			m_activeSelf	= true;
		Transform		m_transform;

		public GameObject() : this( "New Game Object" )
		{
		}

		public GameObject( string name )
		{
			this.name	= name;
			m_transform	= new Transform();
			m_transform.attach( this );
			components.Add( m_transform );
			Engine.addRoot( this );
		}

		public int layer { get; set; }

		public Transform transform
		{
			get { return m_transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get {
				Transform parent	= m_transform.parent;
				return m_activeSelf && !destroyed && !prefab && ( parent == null || parent.gameObject.activeInHierarchy );
			}
		}

		public void SetActive( bool value )
		{
			if ( m_activeSelf == value ) {
				return;
			}
			bool	was	= activeInHierarchy;
			m_activeSelf	= value;
			Engine.activeChanged( this, was );
		}

		public T AddComponent<T>() where T : Component
		{
			return ( T )AddComponent( typeof( T ) );
		}

		public Component AddComponent( Type type )
		{
			return Engine.addComponent( this, type, false );
		}

		// By class name; a name that is no class gives an error and null, as in Unity.
		public Component AddComponent( string className )
		{
			Type	type	= SceneList.findType( className, false );
			if ( type == null ) {
				Debug.LogError( string.Format( "AddComponent: class '{0}' not found", className ) );
				return null;
			}
			return AddComponent( type );
		}

		public T GetComponent<T>()
		{
			return ( T )( object )GetComponent( typeof( T ) );
		}

		public Component GetComponent( Type type )
		{
			foreach ( Component c in components ) {
				if ( type.IsInstanceOfType( c ) && !c.destroyed ) {
					return c;
				}
			}
			if ( placeholder && Placeholders.canMake( type ) ) {
				Component	made	= Engine.addComponent( this, type, true );
				if ( namedArt && made is SpriteRenderer ) {
					( ( SpriteRenderer )made ).sprite	= ( Sprite )Placeholders.make( typeof( Sprite ), name, this, 0 );
				}
				return made;
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>( bool includeInactive )
		{
			List<T>	found	= new List<T>();
			collect( this, includeInactive, found );
			return found.ToArray();
		}

		static void collect<T>( GameObject go, bool includeInactive, List<T> found )
		{
			if ( !includeInactive && !go.activeInHierarchy ) {
				return;
			}
			foreach ( Component c in go.components ) {
				if ( c is T && !c.destroyed ) {
					found.Add( ( T )( object )c );
				}
			}
			foreach ( Transform child in go.transform ) {
				collect( child.gameObject, includeInactive, found );
			}
		}

		// An active object by name, or by path from a root ("a/b/c"). A missing name gives a blank
		// placeholder object of that name.
		public static GameObject Find( string name )
		{
			GameObject	found	= Engine.find( name );
			if ( found == null ) {
				found	= new GameObject( name );
				found.placeholder	= true;
				Placeholders.place( found );
			}
			return found;
		}
	}
}
