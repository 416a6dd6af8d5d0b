// Stands in for the Unity engine: the base of every engine object, with Unity's meaning of null
// (a destroyed object equals null), Destroy at the end of the frame and Instantiate as a deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextInstanceId = 1;

		internal bool	destroyed;
		internal bool	placeholder;
		string			m_name	= "";
		readonly int	instanceId	= nextInstanceId++;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public override string ToString()
		{
			return string.Format( "{0} ({1})", name, GetType().FullName );
		}

		static bool isNull( Object o )
		{
			return ( object )o == null || o.destroyed;
		}

		public static bool operator ==( Object x, Object y )
		{
			if ( isNull( x ) || isNull( y ) ) {
				return isNull( x ) && isNull( y );
			}
			return ReferenceEquals( x, y );
		}

		public static bool operator !=( Object x, Object y )
		{
			return !( x == y );
		}

		public static implicit operator bool( Object o )
		{
			return !isNull( o );
		}

		// The same object: lists of objects find and remove each one, destroyed or not.
		public override bool Equals( object other )
		{
			return ReferenceEquals( this, other );
		}

		public override int GetHashCode()
		{
			return instanceId;
		}

		// Destroyed at the end of the frame (or after t seconds); until then it still answers.
		public static void Destroy( Object obj )
		{
			Destroy( obj, 0 );
		}

		public static void Destroy( Object obj, float t )
		{
			if ( isNull( obj ) ) {
				return;
			}
			Engine.queueDestroy( obj, Time.time + t );
		}

		public static void DontDestroyOnLoad( Object target )
		{
			GameObject go = target as GameObject;
			if ( go == null && target is Component ) {
				go = ( ( Component )target ).gameObject;
			}
			if ( go != null ) {
				go.transform.root.gameObject.keepOnLoad = true;
			}
		}

		// The first live component of that type on an active object of the scenes.
		public static Object FindObjectOfType( Type type )
		{
			foreach ( GameObject root in Engine.rootObjects ) {
				foreach ( Component c in root.GetComponentsInChildren<Component>( false ) ) {
					if ( type.IsInstanceOfType( c ) ) {
						return c;
					}
				}
			}
			return null;
		}

		public static Object Instantiate( Object original )
		{
			return Engine.instantiate( original, null, null, null );
		}

		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			return Engine.instantiate( original, position, rotation, null );
		}

		public static T Instantiate<T>( T original ) where T : Object
		{
			return ( T )Engine.instantiate( original, null, null, null );
		}
	}
}
