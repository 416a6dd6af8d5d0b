// Stands in for the Unity engine: assets and where they come from. There is no art here: Resources
// gives a text asset from 001_pot/Resources and a blank asset of the asked type otherwise (untyped,
// what is not there gives null, as in Unity); an asset bundle gives blank assets by name. A blank
// GameObject asset is a prefab of placeholder content: a template, not part of the world. A bundle
// file that is not blank holds one text asset, its text (a battle map's description): asked for a
// text asset, such a bundle gives that text.
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal byte[]	data	= new byte[ 0 ];

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString( data ); }
		}
	}

	// A blank sprite: a hundred pixels square, one unit a side.
	public class Sprite : Object
	{
		public Rect rect
		{
			get { return new Rect( 0, 0, 100, 100 ); }
		}

		public Bounds bounds
		{
			get { return new Bounds( Vector3.zero, new Vector3( 1, 1, 0 ) ); }
		}
	}

	public class AudioClip : Object
	{
		public float length
		{
			get { return 1.0f; }
		}
	}

	public class Texture : Object
	{
	}

	public enum TextureFormat
	{
		RGBA32	= 4,
	}

	public class AssetBundle : Object
	{
		internal byte[]	data	= new byte[ 0 ];

		public Object mainAsset
		{
			get { return null; }
		}

		public Object Load( string name )
		{
			return null;
		}

		public Object Load( string name, Type type )
		{
			Object	asset	= ( Object )Activator.CreateInstance( type, true );
			asset.name	= name;
			if ( asset is TextAsset ) {
				( ( TextAsset )asset ).data	= data;
			}
			return blankPrefab( asset );
		}

		internal static Object blankPrefab( Object asset )
		{
			GameObject	go	= asset as GameObject;
			if ( go != null ) {
				go.prefab		= true;
				go.placeholder	= true;
			}
			return asset;
		}

		public void Unload( bool unloadAllLoadedObjects )
		{
		}
	}

	public static class Resources
	{
		// The folder of text assets (001_pot/Resources), set by the player.
		internal static string	folder	= "Resources";

		static TextAsset text( string path )
		{
			string	dir		= Path.Combine( folder, Path.GetDirectoryName( path ) );
			string	stem	= Path.GetFileName( path );
			if ( !Directory.Exists( dir ) ) {
				return null;
			}
			foreach ( string file in Directory.GetFiles( dir, stem + ".*" ) ) {
				if ( Path.GetFileNameWithoutExtension( file ) == stem ) {
					TextAsset	asset	= new TextAsset();
					asset.name	= stem;
					asset.data	= File.ReadAllBytes( file );
					return asset;
				}
			}
			return null;
		}

		public static Object Load( string path )
		{
			return text( path );
		}

		public static T Load<T>( string path ) where T : Object
		{
			Object	found	= text( path );
			if ( found is T ) {
				return ( T )found;
			}
			T	blank	= ( T )Activator.CreateInstance( typeof( T ), true );
			blank.name	= Path.GetFileName( path );
			return ( T )AssetBundle.blankPrefab( blank );
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation	op	= new AsyncOperation();
			op.isDone	= true;
			return op;
		}
	}
}
