// Stands in for the Unity engine: the scenes of the build, read from the scene list (001_pot/
// scenes.txt, DESIGN.md). A scene is a block "scene NAME"; each line under it is an object,
// indented two spaces a level: "NAME : Type Type field[N] field=value". The types are the
// components that it carries, field[N] makes an array (or List) field N placeholder elements
// long and field=value sets a plain field. Loads happen at the end of the frame, as in Unity.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal static class SceneList
	{
		class Node
		{
			public string		name;
			public List<string>	words	= new List<string>();
			public List<Node>	children	= new List<Node>();
			public GameObject	made;
		}

		class Scene
		{
			public string		name;
			public List<Node>	roots	= new List<Node>();
		}

		internal static string	path	= "scenes.txt";
		static List<Scene>		scenes;
		static readonly List<AsyncOperation>	loading	= new List<AsyncOperation>();
		static readonly List<KeyValuePair<int, bool>>	queued	= new List<KeyValuePair<int, bool>>();
		static readonly Dictionary<string, Type>	types	= new Dictionary<string, Type>();

		internal static int		loadedLevel;
		internal static string	loadedLevelName	= "";

		internal static void reset()
		{
			scenes	= null;
			loading.Clear();
			queued.Clear();
			loadedLevel		= 0;
			loadedLevelName	= "";
			Placeholders.reset();
		}

		static List<Scene> all
		{
			get {
				if ( scenes == null ) {
					scenes	= parse( File.ReadAllLines( path ) );
				}
				return scenes;
			}
		}

		static List<Scene> parse( string[] lines )
		{
			List<Scene>	list	= new List<Scene>();
			List<Node>	stack	= new List<Node>();
			foreach ( string raw in lines ) {
				string	line	= raw.TrimEnd();
				if ( line.Trim().Length == 0 || line.TrimStart().StartsWith( "#" ) ) {
					continue;
				}
				if ( line.StartsWith( "scene " ) ) {
					list.Add( new Scene { name = line.Substring( 6 ).Trim() } );
					stack.Clear();
					continue;
				}
				int		depth	= ( line.Length - line.TrimStart().Length ) / 2;
				string[]	parts	= line.Trim().Split( new char[] { ':' }, 2 );
				Node	node	= new Node { name = parts[ 0 ].Trim() };
				if ( parts.Length > 1 ) {
					node.words.AddRange( parts[ 1 ].Split( new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries ) );
				}
				stack.RemoveRange( depth, stack.Count - depth );
				if ( depth == 0 ) {
					list[ list.Count - 1 ].roots.Add( node );
				} else {
					stack[ depth - 1 ].children.Add( node );
				}
				stack.Add( node );
			}
			return list;
		}

		internal static int indexOf( string name )
		{
			int	index	= all.FindIndex( s => s.name == name );
			if ( index < 0 ) {
				throw new ArgumentException( string.Format( "Scene '{0}' is not in the scene list {1}", name, path ) );
			}
			return index;
		}

		internal static void queue( int index, bool additive )
		{
			queued.Add( new KeyValuePair<int, bool>( index, additive ) );
		}

		internal static AsyncOperation loadAsync( int index )
		{
			AsyncOperation	op	= new AsyncOperation();
			op.sceneName	= all[ index ].name;
			op.readyFrame	= Time.frameCount + 1;
			op.allowSceneActivation	= true;
			loading.Add( op );
			return op;
		}

		// Async loads whose activation is allowed are made once they are ready.
		internal static void update()
		{
			foreach ( AsyncOperation op in loading.ToArray() ) {
				if ( op.allowSceneActivation && Time.frameCount >= op.readyFrame ) {
					loading.Remove( op );
					make( indexOf( op.sceneName ), true );
					op.isDone	= true;
				}
			}
		}

		internal static void loadQueued()
		{
			List<KeyValuePair<int, bool>>	list	= new List<KeyValuePair<int, bool>>( queued );
			queued.Clear();
			foreach ( KeyValuePair<int, bool> q in list ) {
				make( q.Key, q.Value );
			}
		}

		internal static void make( int index, bool additive )
		{
			Scene	scene	= all[ index ];
			if ( !additive ) {
				Engine.unloadLevel();
				loadedLevel		= index;
				loadedLevelName	= scene.name;
			}
			Engine.beginBuild();
			foreach ( Node node in scene.roots ) {
				makeObject( node, null );
			}
			foreach ( Node node in scene.roots ) {
				addComponents( node );
			}
			Engine.endBuild();
		}

		static void makeObject( Node node, Transform parent )
		{
			GameObject	go	= new GameObject( node.name );
			go.placeholder	= true;
			if ( parent != null ) {
				go.transform.SetParent( parent, false );
			}
			Placeholders.place( go );
			node.made	= go;
			foreach ( Node child in node.children ) {
				makeObject( child, go.transform );
			}
		}

		static void addComponents( Node node )
		{
			List<Component>	comps	= new List<Component>();
			foreach ( string word in node.words ) {
				if ( word.IndexOf( '[' ) < 0 && word.IndexOf( '=' ) < 0 ) {
					comps.Add( node.made.GetComponent( findType( word ) ) );
				}
			}
			foreach ( string word in node.words ) {
				if ( word.IndexOf( '[' ) > 0 ) {
					string	field	= word.Substring( 0, word.IndexOf( '[' ) );
					int		length	= int.Parse( word.Substring( field.Length + 1 ).TrimEnd( ']' ) );
					setArray( comps, field, length, node.made );
				} else if ( word.IndexOf( '=' ) > 0 ) {
					string	field	= word.Substring( 0, word.IndexOf( '=' ) );
					setValue( comps, field, word.Substring( field.Length + 1 ) );
				}
			}
			foreach ( Node child in node.children ) {
				addComponents( child );
			}
		}

		static FieldInfo findField( List<Component> comps, string field, out Component owner )
		{
			foreach ( Component c in comps ) {
				for ( Type t = c.GetType(); t != null; t = t.BaseType ) {
					FieldInfo	f	= t.GetField( field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly );
					if ( f != null ) {
						owner	= c;
						return f;
					}
				}
			}
			throw new ArgumentException( string.Format( "No field '{0}' on the components of the scene list's object", field ) );
		}

		static void setArray( List<Component> comps, string field, int length, GameObject go )
		{
			Component	owner;
			FieldInfo	f	= findField( comps, field, out owner );
			// A List<T> field is serialized as an array is.
			bool		list	= f.FieldType.IsGenericType;
			Type		et	= list ? f.FieldType.GetGenericArguments()[ 0 ] : f.FieldType.GetElementType();
			Array		a	= Array.CreateInstance( et, length );
			for ( int i = 0; i < length; i++ ) {
				a.SetValue( Placeholders.make( et, string.Format( "{0}[{1}]", field, i ), go, 0 ), i );
			}
			f.SetValue( owner, list ? Activator.CreateInstance( f.FieldType, a ) : a );
		}

		static void setValue( List<Component> comps, string field, string text )
		{
			Component	owner;
			FieldInfo	f	= findField( comps, field, out owner );
			Type		t	= f.FieldType;
			f.SetValue( owner, t.IsEnum ? Enum.Parse( t, text ) : Convert.ChangeType( text, t, System.Globalization.CultureInfo.InvariantCulture ) );
		}

		internal static Type findType( string name )
		{
			return findType( name, true );
		}

		internal static Type findType( string name, bool required )
		{
			Type	found;
			if ( types.TryGetValue( name, out found ) ) {
				return found;
			}
			foreach ( Assembly a in AppDomain.CurrentDomain.GetAssemblies() ) {
				found	= a.GetType( name ) ?? a.GetType( "UnityEngine." + name );
				if ( found != null ) {
					break;
				}
			}
			if ( found == null && !required ) {
				return null;
			}
			if ( found == null ) {
				throw new ArgumentException( string.Format( "Type '{0}' of the scene list is not in the build", name ) );
			}
			types[ name ]	= found;
			return found;
		}
	}
}
