// Stands in for the Unity engine: the scenes of the build, read from the scene list (001_pot/
// scenes.txt, DESIGN.md). A scene is a block "scene NAME"; each line under it is an object,
// indented two spaces a level: "NAME : Type Type field=value field=@PATH field[N]
// field[I].member=value". The types are the components that it carries; field=value sets a plain
// field, field=@PATH points an object field at the object at PATH from the scene's roots and
// field=null keeps one null (before the placeholder rules fill what is still null); field[N] makes an array (or list) field N
// placeholder elements long (an object listed under it named field[I] is that element) and
// field[I].member=value sets a member of an element. The word
// "inactive" makes the object inactive, and "prefab" a template that Instantiate copies and that
// is not itself part of the world. A block
// "placeholders" holds lines "Type : field[N] ..." that apply so to every component of that class
// (or a subclass) that a placeholder makes. Loads happen at the end of the frame, as in Unity.
// An event field of a UI control takes a listener with field=@PATH:METHOD.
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
			public List<Component>	comps	= new List<Component>();
		}

		class Scene
		{
			public string		name;
			public List<Node>	roots	= new List<Node>();
		}

		internal static string	path	= "scenes.txt";
		static List<Scene>		scenes;
		static Dictionary<string, List<string>>	rules;
		static readonly List<AsyncOperation>	loading	= new List<AsyncOperation>();
		static readonly List<KeyValuePair<int, bool>>	queued	= new List<KeyValuePair<int, bool>>();
		static readonly Dictionary<string, Type>	types	= new Dictionary<string, Type>();

		internal static int		loadedLevel;
		internal static string	loadedLevelName	= "";

		internal static void reset()
		{
			scenes	= null;
			rules	= null;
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
					rules	= new Dictionary<string, List<string>>();
					foreach ( Scene block in scenes.FindAll( s => s.name == null ) ) {
						foreach ( Node node in block.roots ) {
							rules[ node.name ]	= node.words;
						}
					}
					scenes.RemoveAll( s => s.name == null );
				}
				return scenes;
			}
		}

		// The placeholders block's words for a component that a placeholder made.
		internal static void applyRules( Component c, bool before )
		{
			// Reading the list (all) fills the rules; without a list there are none.
			if ( scenes == null && ( !File.Exists( path ) || all == null ) ) {
				return;
			}
			for ( Type t = c.GetType(); t != null && t != typeof( MonoBehaviour ); t = t.BaseType ) {
				List<string>	words;
				if ( rules.TryGetValue( t.Name, out words ) ) {
					apply( new List<Component> { c }, words, c.gameObject, before );
				}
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
				if ( line == "placeholders" ) {
					list.Add( new Scene { name = null } );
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

		// Scene names are case-insensitive, as in Unity.
		internal static int indexOf( string name )
		{
			int	index	= all.FindIndex( s => string.Equals( s.name, name, StringComparison.OrdinalIgnoreCase ) );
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
			for ( int step = 0; step < 4; step++ ) {
				addComponents( scene.roots, step );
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
			go.SetActive( !node.words.Contains( "inactive" ) );
			go.prefab	= node.words.Contains( "prefab" );
			node.made	= go;
			foreach ( Node child in node.children ) {
				makeObject( child, go.transform );
			}
		}

		// Over the whole scene, in steps: the components, their plain values and references, the
		// placeholder rules for what is still null, then the arrays and their elements' values.
		static void addComponents( List<Node> nodes, int step )
		{
			foreach ( Node node in nodes ) {
				if ( step == 0 ) {
					node.comps.Clear();
					foreach ( string word in node.words ) {
						if ( word.IndexOf( '[' ) < 0 && word.IndexOf( '=' ) < 0 && word != "inactive" && word != "prefab" ) {
							Type		t	= findType( word );
							Component	c	= node.made.components.Find( x => t.IsInstanceOfType( x ) ) ?? Engine.addComponent( node.made, t, false );
							c.placeholder	= true;
							node.comps.Add( c );
						}
					}
				} else if ( step == 2 ) {
					foreach ( Component c in node.comps ) {
						Placeholders.fill( c );
					}
				} else {
					apply( node.comps, node.words, node.made, step == 1 );
				}
				addComponents( node.children, step );
			}
		}

		// Before the placeholder rules: field=value and field=@PATH (the object at that path from
		// the scene's roots, or its component of the field's type). After them: field[N] and
		// field[I].member=value, in their order.
		static void apply( List<Component> comps, List<string> words, GameObject go, bool before )
		{
			foreach ( string word in words ) {
				int		eq		= word.IndexOf( '=' );
				bool	plain	= eq > 0 && word.LastIndexOf( '[', eq ) < 0;
				if ( plain != before ) {
					continue;
				}
				if ( eq > 0 ) {
					setValue( comps, word.Substring( 0, eq ), word.Substring( eq + 1 ) );
				} else if ( word.IndexOf( '[' ) > 0 ) {
					string	field	= word.Substring( 0, word.IndexOf( '[' ) );
					int		length	= int.Parse( word.Substring( field.Length + 1 ).TrimEnd( ']' ) );
					setArray( comps, field, length, go );
				}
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
				// An object of the scene list named after the element is that element (not an ancestor of its type).
				string		name	= string.Format( "{0}[{1}]", field, i );
				Transform	listed	= go.transform.children.Find( c => c.gameObject.name == name && !c.destroyed );
				a.SetValue( listed != null && typeof( Component ).IsAssignableFrom( et ) ? listed.GetComponent( et ) : Placeholders.makeElement( et, name, go ), i );
			}
			f.SetValue( owner, list ? Activator.CreateInstance( f.FieldType, a ) : a );
		}

		static object reference( string path, Type type )
		{
			string[]	parts	= path.Split( new char[] { '/' }, 2 );
			foreach ( GameObject root in Engine.rootObjects ) {
				if ( root.name == parts[ 0 ] && root.placeholder ) {
					Transform	at	= parts.Length > 1 ? root.transform.Find( parts[ 1 ] ) : root.transform;
					return type == typeof( GameObject ) ? ( object )at.gameObject : at.GetComponent( type );
				}
			}
			throw new ArgumentException( "No object " + path + " in the scene list's scene" );
		}

		static object parseValue( Type t, string text )
		{
			return t.IsEnum ? Enum.Parse( t, text ) : Convert.ChangeType( text, t, System.Globalization.CultureInfo.InvariantCulture );
		}

		static void setValue( List<Component> comps, string path, string text )
		{
			Component	owner;
			int			dot		= path.IndexOf( "]." );
			FieldInfo	f		= findField( comps, dot < 0 ? path : path.Substring( 0, path.IndexOf( '[' ) ), out owner );
			if ( dot < 0 && text == "null" && typeof( Object ).IsAssignableFrom( f.FieldType ) ) {
				Placeholders.keptNull.Add( new KeyValuePair<object, string>( owner, f.Name ) );
				return;
			}
			if ( dot < 0 && typeof( Events.UnityEventBase ).IsAssignableFrom( f.FieldType ) ) {
				// A listener of the event: @PATH:METHOD.
				string[]	call	= text.Substring( 1 ).Split( ':' );
				( ( Events.UnityEventBase )f.GetValue( owner ) ).addPersistentListener( ( GameObject )reference( call[ 0 ], typeof( GameObject ) ), call[ 1 ] );
				return;
			}
			if ( dot < 0 && text.StartsWith( "@" ) ) {
				f.SetValue( owner, reference( text.Substring( 1 ), f.FieldType ) );
				return;
			}
			if ( dot < 0 ) {
				f.SetValue( owner, parseValue( f.FieldType, text ) );
				return;
			}
			int		index	= int.Parse( path.Substring( path.IndexOf( '[' ) + 1, dot - path.IndexOf( '[' ) - 1 ) );
			object	element	= ( ( System.Collections.IList )f.GetValue( owner ) )[ index ];
			string	member	= path.Substring( dot + 2 );
			for ( Type t = element.GetType(); t != null; t = t.BaseType ) {
				const BindingFlags	flags	= BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				PropertyInfo	p	= t.GetProperty( member, flags );
				if ( p != null && p.CanWrite ) {
					p.SetValue( element, parseValue( p.PropertyType, text ) );
					return;
				}
				FieldInfo	ef	= t.GetField( member, flags );
				if ( ef != null ) {
					ef.SetValue( element, parseValue( ef.FieldType, text ) );
					return;
				}
			}
			throw new ArgumentException( string.Format( "No member '{0}' on {1}", member, element.GetType().Name ) );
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
				found	= a.GetType( name ) ?? a.GetType( "UnityEngine." + name ) ?? a.GetType( "UnityEngine.UI." + name );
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
