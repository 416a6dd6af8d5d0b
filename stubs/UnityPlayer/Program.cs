// Stands in for the Unity player that hosts the game: it loads scene 0 of the scene list and runs
// frames, taking one command a line from standard input (DESIGN.md):
//   wait SECONDS     run frames (30 a second)
//   show             the active objects as a tree, with their text and [tap] where they can be tapped
//   tap NAME|PATH    press and release on that object's collider, as a finger would
//   hold NAME|PATH   press on it, keep the finger there for a second, release
//   drag FROM TO     press on FROM, move the finger to TO over a third of a second, release; each
//                    is an object (NAME|PATH, its collider's centre) or a world point X,Y
//   type TEXT        finish the open on-screen keyboard with TEXT
//   key escape       the back key
//   fields NAME|PATH where that object is and the fields of its scripts, to see what a screen is
//                    waiting for
//   pause            the game goes to the background: OnApplicationPause(true) to the scripts
//   resume           and comes back: OnApplicationPause(false)
//   quit             OnApplicationQuit to the scripts (one that is a coroutine runs to its end),
//                    then every object is destroyed (OnDisable and OnDestroy), as at the end of
//                    the input or when the game quits
// Usage: UnityPlayer [PROJECT_FOLDER (default 001_pot)] [--data FOLDER (default .player-data)]
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace UnityPlayer
{
	static class Program
	{
		static int Main( string[] args )
		{
			string	project	= "001_pot";
			string	data	= ".player-data";
			for ( int i = 0; i < args.Length; i++ ) {
				if ( args[ i ] == "--data" ) {
					data	= args[ ++i ];
				} else {
					project	= args[ i ];
				}
			}
			Player	player	= new Player( project, data );
			string	line;
			while ( !Application.quitRequested && ( line = Console.ReadLine() ) != null ) {
				try {
					if ( !player.command( line.Trim() ) ) {
						return 0;
					}
				} catch ( Exception e ) {
					Console.WriteLine( "player: " + e.Message );
				}
			}
			player.command( "quit" );
			return 0;
		}
	}

	internal class Player
	{
		internal Player( string project, string data )
		{
			SceneList.path		= Path.Combine( project, "scenes.txt" );
			Resources.folder	= Path.Combine( project, "Resources" );
			AnimatorControllers.path	= Path.Combine( project, "animators.txt" );
			Application.dataFolder	= data;
			Assembly.Load( "pot" );
			SceneList.make( 0, false );
		}

		// False once the player is to stop.
		internal bool command( string line )
		{
			string	verb	= line.Split( ' ' )[ 0 ];
			string	rest	= line.Substring( verb.Length ).Trim();
			switch ( verb ) {
			case "":
				break;
			case "wait":
				frames( ( int )Math.Round( double.Parse( rest, System.Globalization.CultureInfo.InvariantCulture ) / Time.step ) );
				break;
			case "show":
				foreach ( GameObject root in new System.Collections.Generic.List<GameObject>( Engine.rootObjects ) ) {
					show( root, 0 );
				}
				break;
			case "tap":
				tap( rest );
				break;
			case "hold":
				Input.press( point( rest ) );
				frames( 30 );
				Input.release();
				frames( 1 );
				break;
			case "drag":
				drag( rest.Split( ' ' )[ 0 ], rest.Split( ' ' )[ 1 ] );
				break;
			case "fields":
				fields( rest );
				break;
			case "type":
				if ( !TouchScreenKeyboard.finish( rest ) ) {
					Console.WriteLine( "player: no keyboard is open" );
				}
				frames( 1 );
				break;
			case "key":
				if ( rest != "escape" ) {
					throw new ArgumentException( "unknown key " + rest );
				}
				Input.pressKey( KeyCode.Escape );
				frames( 1 );
				Input.releaseKey( KeyCode.Escape );
				frames( 1 );
				break;
			case "pause":
			case "resume":
				Engine.sendAll( "OnApplicationPause", verb == "pause" );
				break;
			case "quit":
				// The frames go on until the coroutines that the message started end.
				System.Collections.Generic.List<Coroutine>	quitting	= Engine.sendAll( "OnApplicationQuit" );
				while ( quitting.Exists( co => !co.done ) ) {
					frame();
				}
				// Then every object goes, as when Unity's game ends: OnDisable and OnDestroy to the scripts.
				foreach ( GameObject root in new System.Collections.Generic.List<GameObject>( Engine.rootObjects ) ) {
					Engine.destroyNow( root );
				}
				return false;
			default:
				throw new ArgumentException( "unknown command " + verb );
			}
			return true;
		}

		internal static void frames( int count )
		{
			for ( int i = 0; i < count && !Application.quitRequested; i++ ) {
				frame();
			}
		}

		static void frame()
		{
			try {
				Engine.runFrame();
			} catch ( Exception e ) {
				Debug.LogException( e );
			}
		}

		static void show( GameObject go, int depth )
		{
			if ( !go.activeInHierarchy ) {
				return;
			}
			StringBuilder	sb	= new StringBuilder( new string( ' ', depth * 2 ) ).Append( go.name );
			foreach ( Component c in go.components ) {
				if ( c is MonoBehaviour ) {
					sb.Append( " <" ).Append( c.GetType().Name ).Append( '>' );
				}
			}
			TextMesh	text	= find<TextMesh>( go );
			if ( text != null && !string.IsNullOrEmpty( text.text ) ) {
				sb.Append( " \"" ).Append( text.text.Replace( "\n", "\\n" ) ).Append( '"' );
			}
			if ( collider( go ) != null ) {
				sb.Append( " [tap]" );
			}
			Console.WriteLine( sb );
			foreach ( Transform child in go.transform ) {
				show( child.gameObject, depth + 1 );
			}
		}

		static T find<T>( GameObject go ) where T : Component
		{
			foreach ( Component c in go.components ) {
				if ( c is T && !c.destroyed ) {
					return ( T )c;
				}
			}
			return null;
		}

		static Collider2D collider( GameObject go )
		{
			Collider2D	c	= find<Collider2D>( go );
			return c != null && c.enabled ? c : null;
		}

		// An active object by path from a root ("a/b/c"), or the first of that name in tree order.
		internal static GameObject target( string name )
		{
			foreach ( GameObject root in Engine.rootObjects ) {
				GameObject	found	= name.IndexOf( '/' ) >= 0 ? byPath( root, name ) : byName( root, name );
				if ( found != null ) {
					return found;
				}
			}
			return null;
		}

		static GameObject byPath( GameObject root, string path )
		{
			string[]	parts	= path.Split( '/' );
			if ( root.name != parts[ 0 ] || !root.activeInHierarchy ) {
				return null;
			}
			GameObject	at	= root;
			for ( int i = 1; i < parts.Length && at != null; i++ ) {
				GameObject	next	= null;
				foreach ( Transform child in at.transform ) {
					if ( child.gameObject.name == parts[ i ] && child.gameObject.activeInHierarchy ) {
						next	= child.gameObject;
						break;
					}
				}
				at	= next;
			}
			return at;
		}

		static GameObject byName( GameObject go, string name )
		{
			if ( !go.activeInHierarchy ) {
				return null;
			}
			if ( go.name == name ) {
				return go;
			}
			foreach ( Transform child in go.transform ) {
				GameObject	found	= byName( child.gameObject, name );
				if ( found != null ) {
					return found;
				}
			}
			return null;
		}

		static void fields( string name )
		{
			GameObject	go	= target( name );
			if ( go == null ) {
				throw new ArgumentException( "no active object " + name );
			}
			Console.WriteLine( "position {0} rotation {1}", go.transform.position, go.transform.eulerAngles );
			foreach ( Component c in go.components ) {
				if ( !( c is MonoBehaviour ) ) {
					continue;
				}
				Console.WriteLine( "<" + c.GetType().Name + ">" );
				for ( Type t = c.GetType(); t != typeof( MonoBehaviour ); t = t.BaseType ) {
					foreach ( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) ) {
						object	v	= f.GetValue( c );
						Console.WriteLine( "  {0}.{1} = {2}", t.Name, f.Name, v is System.Collections.ICollection ? "[" + ( ( System.Collections.ICollection )v ).Count + "]" : v );
					}
				}
			}
		}

		// The screen point of an object's collider centre, or of a world point "X,Y", seen through
		// the main camera.
		static Vector3 point( string where )
		{
			Vector3	at;
			string[]	xy	= where.Split( ',' );
			if ( xy.Length == 2 && char.IsDigit( xy[ 1 ].TrimStart( '-' ).FirstOrDefault() ) ) {
				at	= new Vector3( float.Parse( xy[ 0 ], CultureInfo.InvariantCulture ), float.Parse( xy[ 1 ], CultureInfo.InvariantCulture ), 0 );
			} else {
				GameObject	go	= target( where );
				if ( go == null ) {
					throw new ArgumentException( "no active object " + where );
				}
				Collider2D	c	= collider( go );
				if ( c == null ) {
					throw new ArgumentException( where + " can't be tapped" );
				}
				at	= c.bounds.center;
			}
			Camera	cam	= Camera.main;
			return cam != null ? cam.WorldToScreenPoint( at ) : at;
		}

		// Press on the point, then release a frame later.
		internal static void tap( string name )
		{
			Input.press( point( name ) );
			frames( 1 );
			Input.release();
			frames( 1 );
		}

		internal static void drag( string from, string to )
		{
			Vector3	a	= point( from );
			Vector3	b	= point( to );
			Input.press( a );
			frames( 1 );
			for ( int i = 1; i <= 10; i++ ) {
				Input.move( a + ( b - a ) * ( i / 10.0f ) );
				frames( 1 );
			}
			Input.release();
			frames( 1 );
		}
	}
}
