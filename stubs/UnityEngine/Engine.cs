// Stands in for the Unity engine: the world of scene objects, the lifecycle calls, coroutines,
// destruction at the end of the frame and Instantiate's deep copy. The player (stubs/UnityPlayer)
// drives it a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		static readonly List<GameObject>		roots		= new List<GameObject>();
		static readonly List<MonoBehaviour>		behaviours	= new List<MonoBehaviour>();
		internal static readonly List<Animator>	animators	= new List<Animator>();
		static readonly List<Coroutine>			coroutines	= new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>>	destroys	= new List<KeyValuePair<Object, float>>();
		static readonly List<Component>			pendingAwake	= new List<Component>();
		static readonly Dictionary<string, MethodInfo>	messages	= new Dictionary<string, MethodInfo>();
		static int	building;

		// Everything goes (what still refers to an object finds it destroyed): used between tests.
		internal static void reset()
		{
			foreach ( GameObject root in roots ) {
				markDestroyed( root );
			}
			roots.Clear();
			behaviours.Clear();
			animators.Clear();
			coroutines.Clear();
			destroys.Clear();
			pendingAwake.Clear();
			Debug.exceptions.Clear();
			building	= 0;
			Time.reset();
			Input.reset();
			SceneList.reset();
			AnimatorControllers.reset();
			Application.quitRequested	= false;
		}

		internal static IList<GameObject> rootObjects
		{
			get { return roots; }
		}

		internal static void addRoot( GameObject go )
		{
			roots.Add( go );
		}

		internal static void removeRoot( GameObject go )
		{
			roots.Remove( go );
		}

		// One frame, in Unity's order.
		internal static void runFrame()
		{
			// Unlike Unity's frame, no FixedUpdate, physics step or OnGUI is sent here; only
			// Start, Update, coroutines, animators, LateUpdate and end-of-frame work run.
			Time.advance();
			SceneList.update();
			List<MonoBehaviour>	now	= new List<MonoBehaviour>( behaviours );
			foreach ( MonoBehaviour mb in now ) {
				if ( runs( mb ) && !mb.started ) {
					mb.started	= true;
					send( mb, "Start" );
				}
			}
			foreach ( MonoBehaviour mb in now ) {
				if ( runs( mb ) && mb.started ) {
					send( mb, "Update" );
				}
			}
			resumeCoroutines( false );
			animators.RemoveAll( a => a.destroyed );
			foreach ( Animator a in animators.ToArray() ) {
				a.tick();
			}
			foreach ( MonoBehaviour mb in now ) {
				if ( runs( mb ) && mb.started ) {
					send( mb, "LateUpdate" );
				}
			}
			resumeCoroutines( true );
			processDestroys();
			SceneList.loadQueued();
			Input.endFrame();
		}

		static bool runs( MonoBehaviour mb )
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		// Calls a message method with the arguments (any visibility, declared on the script or a base
		// of it). One that returns an IEnumerator runs as a coroutine, which is returned. An exception
		// is printed and the frame goes on.
		internal static Coroutine send( MonoBehaviour mb, string message, params object[] args )
		{
			MethodInfo	method	= findMessage( mb.GetType(), message, Type.GetTypeArray( args ) );
			if ( method == null ) {
				return null;
			}
			try {
				object	result	= method.Invoke( mb, args );
				if ( result is IEnumerator ) {
					return mb.StartCoroutine( ( IEnumerator )result );
				}
			} catch ( TargetInvocationException e ) {
				Debug.LogException( e.InnerException );
			}
			return null;
		}

		// A message to every running script (OnApplicationPause, OnApplicationQuit); the coroutines
		// that it starts.
		internal static List<Coroutine> sendAll( string message, params object[] args )
		{
			List<Coroutine>	started	= new List<Coroutine>();
			foreach ( MonoBehaviour mb in new List<MonoBehaviour>( behaviours ) ) {
				Coroutine	co	= runs( mb ) ? send( mb, message, args ) : null;
				if ( co != null ) {
					started.Add( co );
				}
			}
			return started;
		}

		static MethodInfo findMessage( Type type, string message, Type[] types )
		{
			string		key	= type.FullName + "." + message;
			MethodInfo	found;
			if ( messages.TryGetValue( key, out found ) ) {
				return found;
			}
			for ( Type t = type; t != null && t != typeof( MonoBehaviour ); t = t.BaseType ) {
				found	= t.GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null );
				if ( found != null ) {
					break;
				}
			}
			messages[ key ]	= found;
			return found;
		}

		//----- components and activation

		internal static Component addComponent( GameObject go, Type type, bool asPlaceholder )
		{
			foreach ( RequireComponent req in type.GetCustomAttributes( typeof( RequireComponent ), true ) ) {
				if ( go.GetComponent( req.type ) == null ) {
					addComponent( go, req.type, asPlaceholder );
				}
			}
			Component	c	= ( Component )Activator.CreateInstance( type, true );
			c.attach( go );
			go.components.Add( c );
			if ( c is MonoBehaviour ) {
				behaviours.Add( ( MonoBehaviour )c );
			}
			if ( c is Camera && go.placeholder ) {
				go.transform.position	= Vector3.zero;
			}
			building++;
			if ( asPlaceholder ) {
				c.placeholder	= true;
				Placeholders.fill( c );
			}
			pendingAwake.Add( c );
			endBuild();
			return c;
		}

		internal static void beginBuild()
		{
			building++;
		}

		// Awake (and OnEnable) for what was made while building, once the outermost build is done.
		internal static void endBuild()
		{
			if ( --building > 0 ) {
				return;
			}
			while ( pendingAwake.Count > 0 ) {
				List<Component>	list	= new List<Component>( pendingAwake );
				pendingAwake.Clear();
				foreach ( Component c in list ) {
					awaken( c );
				}
			}
		}

		static void awaken( Component c )
		{
			MonoBehaviour	mb	= c as MonoBehaviour;
			if ( mb == null || mb.awoken || mb.destroyed || !mb.gameObject.activeInHierarchy ) {
				return;
			}
			if ( building > 0 ) {
				pendingAwake.Add( c );
				return;
			}
			mb.awoken	= true;
			send( mb, "Awake" );
			if ( mb.enabled && !mb.destroyed ) {
				send( mb, "OnEnable" );
			}
		}

		internal static void activeChanged( GameObject go, bool was )
		{
			bool	now	= go.activeInHierarchy;
			if ( was == now ) {
				return;
			}
			foreach ( MonoBehaviour mb in scripts( go ) ) {
				if ( now ) {
					if ( !mb.awoken ) {
						awaken( mb );
					} else if ( mb.enabled ) {
						send( mb, "OnEnable" );
					}
				} else if ( mb.awoken ) {
					if ( mb.enabled ) {
						send( mb, "OnDisable" );
					}
					stopCoroutines( mb, null );
				}
			}
		}

		internal static void enabledChanged( Behaviour b )
		{
			MonoBehaviour	mb	= b as MonoBehaviour;
			if ( mb != null && mb.awoken && mb.gameObject.activeInHierarchy ) {
				send( mb, mb.enabled ? "OnEnable" : "OnDisable" );
			}
		}

		// The scripts of an object and of its children that share its activity.
		static List<MonoBehaviour> scripts( GameObject go )
		{
			List<MonoBehaviour>	list	= new List<MonoBehaviour>();
			collectScripts( go, list, true );
			return list;
		}

		static void collectScripts( GameObject go, List<MonoBehaviour> list, bool top )
		{
			if ( !top && !go.activeSelf ) {
				return;
			}
			foreach ( Component c in go.components.ToArray() ) {
				if ( c is MonoBehaviour && !c.destroyed ) {
					list.Add( ( MonoBehaviour )c );
				}
			}
			foreach ( Transform child in go.transform ) {
				collectScripts( child.gameObject, list, false );
			}
		}

		internal static GameObject find( string name )
		{
			if ( name.IndexOf( '/' ) >= 0 ) {
				string	path	= name.TrimStart( '/' );
				int		cut		= path.IndexOf( '/' );
				foreach ( GameObject root in roots.ToArray() ) {
					if ( root.name == path.Substring( 0, cut ) && root.activeInHierarchy ) {
						GameObject	found	= findPath( root.transform, path.Substring( cut + 1 ) );
						if ( found != null ) {
							return found;
						}
					}
				}
				return null;
			}
			foreach ( GameObject root in roots.ToArray() ) {
				GameObject	found	= findName( root, name );
				if ( found != null ) {
					return found;
				}
			}
			return null;
		}

		static GameObject findPath( Transform at, string path )
		{
			foreach ( string part in path.Split( '/' ) ) {
				Transform	next	= null;
				foreach ( Transform child in at.children ) {
					if ( child.gameObject.name == part && child.gameObject.activeInHierarchy ) {
						next	= child;
						break;
					}
				}
				if ( next == null ) {
					return null;
				}
				at	= next;
			}
			return at.gameObject;
		}

		static GameObject findName( GameObject go, string name )
		{
			if ( !go.activeInHierarchy ) {
				return null;
			}
			if ( go.name == name ) {
				return go;
			}
			foreach ( Transform child in go.transform ) {
				GameObject	found	= findName( child.gameObject, name );
				if ( found != null ) {
					return found;
				}
			}
			return null;
		}

		//----- coroutines

		internal static Coroutine startCoroutine( MonoBehaviour owner, IEnumerator routine )
		{
			Coroutine	co	= new Coroutine( owner, routine );
			coroutines.Add( co );
			step( co );
			return co;
		}

		internal static void stopCoroutines( MonoBehaviour owner, IEnumerator routine )
		{
			foreach ( Coroutine co in coroutines ) {
				if ( co.owner == ( object )owner && ( routine == null || co.routine == routine ) ) {
					co.done	= true;
				}
			}
		}

		internal static void stopCoroutinesNamed( MonoBehaviour owner, string methodName )
		{
			foreach ( Coroutine co in coroutines ) {
				if ( co.owner == ( object )owner && co.methodName == methodName ) {
					co.done	= true;
				}
			}
		}

		static void resumeCoroutines( bool endOfFrame )
		{
			foreach ( Coroutine co in coroutines.ToArray() ) {
				if ( co.done ) {
					continue;
				}
				if ( co.owner.destroyed ) {
					co.done	= true;
					continue;
				}
				if ( ( co.waitFor is WaitForEndOfFrame ) == endOfFrame && ready( co ) ) {
					step( co );
				}
			}
			coroutines.RemoveAll( co => co.done );
		}

		static bool ready( Coroutine co )
		{
			object	w	= co.waitFor;
			if ( w is WaitForEndOfFrame ) {
				return true;
			}
			if ( w is WaitForSeconds ) {
				return Time.time >= co.waitUntil;
			}
			if ( w is Coroutine ) {
				return ( ( Coroutine )w ).done;
			}
			if ( w is WWW ) {
				return ( ( WWW )w ).isDone;
			}
			if ( w is AsyncOperation ) {
				return ( ( AsyncOperation )w ).isDone;
			}
			return Time.frameCount > co.waitFrame;
		}

		// Runs the coroutine to its next yield; a nested IEnumerator runs on top of its caller.
		static void step( Coroutine co )
		{
			while ( !co.done ) {
				IEnumerator	top	= co.stack.Peek();
				bool		moved;
				try {
					moved	= top.MoveNext();
				} catch ( Exception e ) {
					Debug.LogException( e );
					co.done	= true;
					return;
				}
				if ( !moved ) {
					co.stack.Pop();
					if ( co.stack.Count == 0 ) {
						co.done	= true;
					}
					continue;
				}
				object	y	= top.Current;
				if ( y is IEnumerator ) {
					co.stack.Push( ( IEnumerator )y );
					continue;
				}
				co.waitFor		= y;
				co.waitFrame	= Time.frameCount;
				if ( y is WaitForSeconds ) {
					co.waitUntil	= Time.time + ( ( WaitForSeconds )y ).seconds;
				}
				return;
			}
		}

		//----- destruction

		static void markDestroyed( GameObject go )
		{
			go.destroyed	= true;
			foreach ( Component c in go.components ) {
				c.destroyed	= true;
			}
			foreach ( Transform child in go.transform.children ) {
				markDestroyed( child.gameObject );
			}
		}

		internal static void queueDestroy( Object obj, float when )
		{
			destroys.Add( new KeyValuePair<Object, float>( obj, when ) );
		}

		static void processDestroys()
		{
			foreach ( KeyValuePair<Object, float> d in destroys.ToArray() ) {
				if ( d.Value <= Time.time ) {
					destroys.Remove( d );
					if ( d.Key ) {
						destroyNow( d.Key );
					}
				}
			}
		}

		internal static void destroyNow( Object obj )
		{
			GameObject	go	= obj as GameObject;
			if ( go != null ) {
				bool	active	= go.activeInHierarchy;
				foreach ( Transform child in go.transform ) {
					destroyNow( child.gameObject );
				}
				foreach ( Component c in go.components.ToArray() ) {
					destroyComponent( c, active );
				}
				go.destroyed	= true;
				if ( go.transform.parent != null ) {
					go.transform.parent.children.Remove( go.transform );
				} else {
					roots.Remove( go );
				}
				return;
			}
			Component	comp	= obj as Component;
			if ( comp != null ) {
				destroyComponent( comp, comp.gameObject.activeInHierarchy );
				comp.gameObject.components.Remove( comp );
				return;
			}
			obj.destroyed	= true;
		}

		static void destroyComponent( Component c, bool active )
		{
			MonoBehaviour	mb	= c as MonoBehaviour;
			if ( mb != null && mb.awoken && !mb.destroyed ) {
				if ( active && mb.enabled ) {
					send( mb, "OnDisable" );
				}
				send( mb, "OnDestroy" );
				stopCoroutines( mb, null );
			}
			c.destroyed	= true;
			if ( mb != null ) {
				behaviours.Remove( mb );
			}
		}

		// Unloading a level: every root object not kept by DontDestroyOnLoad goes.
		internal static void unloadLevel()
		{
			foreach ( GameObject root in roots.ToArray() ) {
				if ( !root.keepOnLoad ) {
					destroyNow( root );
				}
			}
		}

		//----- Instantiate

		internal static Object instantiate( Object original, Vector3? position, Quaternion? rotation, Transform parent )
		{
			GameObject	source	= original as GameObject;
			if ( source == null && original is Component ) {
				source	= ( ( Component )original ).gameObject;
			}
			// An object that is neither a scene object nor a component comes back as a new blank
			// instance of its type with only the name copied, where Unity's Instantiate would also
			// copy its serialized data.
			if ( source == null ) {
				Object	asset	= ( Object )Activator.CreateInstance( original.GetType(), true );
				asset.name	= original.name + "(Clone)";
				return asset;
			}
			// The parent argument is never read, so the copy is always a root object, unlike
			// Unity, which puts it under the given parent.
			Dictionary<object, object>	map		= new Dictionary<object, object>();
			List<Component>				made	= new List<Component>();
			beginBuild();
			GameObject	copy	= copyTree( source, map, made );
			copy.name	= source.name + "(Clone)";
			copy.transform.position	= position.HasValue ? position.Value : source.transform.position;
			copy.transform.rotation	= rotation.HasValue ? rotation.Value : source.transform.rotation;
			copy.transform.localScale	= source.transform.localScale;
			foreach ( Component c in made ) {
				copyFields( ( Component )map[ c ], c, map );
			}
			foreach ( Component c in made ) {
				pendingAwake.Add( ( Component )map[ c ] );
			}
			endBuild();
			return ( Object )map[ original ];
		}

		static GameObject copyTree( GameObject source, Dictionary<object, object> map, List<Component> made )
		{
			GameObject	copy	= new GameObject( source.name );
			copy.SetActive( source.activeSelf );
			copy.layer			= source.layer;
			copy.placeholder	= source.placeholder;
			// A prefab that a prefab holds stays a template in the copy; the copy itself is live.
			copy.prefab			= source.prefab && map.Count > 0;
			map[ source ]			= copy;
			map[ source.transform ]	= copy.transform;
			copy.transform.localPosition	= source.transform.localPosition;
			copy.transform.localRotation	= source.transform.localRotation;
			copy.transform.localScale		= source.transform.localScale;
			foreach ( Component c in source.components ) {
				if ( c is Transform || c.destroyed ) {
					continue;
				}
				Component	cc	= ( Component )Activator.CreateInstance( c.GetType(), true );
				cc.attach( copy );
				cc.placeholder	= c.placeholder;
				copy.components.Add( cc );
				if ( cc is MonoBehaviour ) {
					behaviours.Add( ( MonoBehaviour )cc );
				}
				map[ c ]	= cc;
				made.Add( c );
			}
			foreach ( Transform child in source.transform ) {
				GameObject	cc	= copyTree( child.gameObject, map, made );
				cc.transform.SetParent( copy.transform, false );
			}
			return copy;
		}

		// A script copies its serialized fields; an engine component copies all of its state.
		static void copyFields( Component to, Component from, Dictionary<object, object> map )
		{
			for ( Type t = from.GetType(); t != typeof( MonoBehaviour ) && t != typeof( Behaviour ) && t != typeof( Component ); t = t.BaseType ) {
				foreach ( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
					if ( from is MonoBehaviour ? Placeholders.isSerialized( f ) : !f.IsNotSerialized ) {
						f.SetValue( to, copyValue( f.GetValue( from ), map ) );
					}
				}
			}
			if ( from is Behaviour ) {
				( ( Behaviour )to ).enabledQuietly	= ( ( Behaviour )from ).enabled;
			}
		}

		static object copyValue( object v, Dictionary<object, object> map )
		{
			if ( v == null ) {
				return null;
			}
			object	mapped;
			if ( map.TryGetValue( v, out mapped ) ) {
				return mapped;
			}
			Type	t	= v.GetType();
			if ( v is Object || t.IsPrimitive || t.IsEnum || v is string || t.IsValueType ) {
				return v;
			}
			if ( t.IsArray ) {
				Array	src	= ( Array )v;
				Array	dst	= Array.CreateInstance( t.GetElementType(), src.Length );
				for ( int i = 0; i < src.Length; i++ ) {
					dst.SetValue( copyValue( src.GetValue( i ), map ), i );
				}
				return dst;
			}
			if ( t.IsGenericType && t.GetGenericTypeDefinition() == typeof( List<> ) ) {
				IList	dst	= ( IList )Activator.CreateInstance( t );
				foreach ( object e in ( IList )v ) {
					dst.Add( copyValue( e, map ) );
				}
				return dst;
			}
			if ( t.IsSerializable && !( v is Delegate ) && !t.Assembly.GetName().Name.StartsWith( "System" ) ) {
				object	dst	= Activator.CreateInstance( t, true );
				foreach ( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) ) {
					f.SetValue( dst, copyValue( f.GetValue( v ), map ) );
				}
				return dst;
			}
			return v;
		}
	}
}
