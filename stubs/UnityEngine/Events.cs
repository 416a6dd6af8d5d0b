// Stands in for the Unity engine: UnityEvent, the event of a UI control. It calls the listeners that
// the scene gives it (in the scene list, field=@PATH:METHOD): the method of that name on the scripts
// of the object at PATH, with the event's value where the method takes one.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public abstract class UnityEventBase
	{
		readonly List<KeyValuePair<GameObject, string>>	calls	= new List<KeyValuePair<GameObject, string>>();

		internal void addPersistentListener( GameObject target, string method )
		{
			calls.Add( new KeyValuePair<GameObject, string>( target, method ) );
		}

		protected void invoke( object[] args )
		{
			foreach ( KeyValuePair<GameObject, string> call in calls ) {
				foreach ( Component c in call.Key.components.ToArray() ) {
					// The method of that name that takes the event's value, else the one that takes nothing.
					MethodInfo	m	= null;
					foreach ( MethodInfo found in c is MonoBehaviour ? c.GetType().GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) : new MethodInfo[ 0 ] ) {
						int	count	= found.GetParameters().Length;
						if ( found.Name == call.Value && ( count == args.Length || count == 0 && m == null ) ) {
							m	= found;
						}
					}
					if ( m != null ) {
						m.Invoke( c, m.GetParameters().Length == 0 ? null : args );
					}
				}
			}
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void Invoke()
		{
			invoke( new object[ 0 ] );
		}
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void Invoke( T0 arg0 )
		{
			invoke( new object[] { arg0 } );
		}
	}
}
