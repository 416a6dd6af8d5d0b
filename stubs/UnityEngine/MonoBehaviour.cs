// Stands in for the Unity engine: a script component. The engine calls its Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable and OnDestroy as Unity does, OnApplicationPause and
// OnApplicationQuit as the player asks, and runs its coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool	awoken;
		internal bool	started;

		public Coroutine StartCoroutine( IEnumerator routine )
		{
			if ( !gameObject.activeInHierarchy ) {
				Debug.LogError( string.Format( "Coroutine couldn't be started because the game object '{0}' is inactive!", name ) );
				return null;
			}
			return Engine.startCoroutine( this, routine );
		}

		public Coroutine StartCoroutine( string methodName )
		{
			MethodInfo	method	= GetType().GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			Coroutine	co		= StartCoroutine( ( IEnumerator )method.Invoke( this, null ) );
			if ( co != null ) {
				co.methodName	= methodName;
			}
			return co;
		}

		public void StopCoroutine( IEnumerator routine )
		{
			Engine.stopCoroutines( this, routine );
		}

		// Only the coroutines started by that method's name, as in Unity.
		public void StopCoroutine( string methodName )
		{
			Engine.stopCoroutinesNamed( this, methodName );
		}

		public void StopCoroutine( Coroutine routine )
		{
			if ( routine != null ) {
				Engine.stopCoroutines( this, routine.routine );
			}
		}
	}
}
