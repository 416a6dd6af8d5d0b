// Stands in for the Unity engine: the application (scene loads by name or index from the scene
// list, the data folders under the player's data folder, quit), the screen and the device.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		// The player's data folder (default .player-data/ under the folder the player starts in).
		internal static string	dataFolder	= ".player-data";
		internal static bool	quitRequested;

		public static string persistentDataPath
		{
			get { return folder( "persistent" ); }
		}

		public static string temporaryCachePath
		{
			get { return folder( "cache" ); }
		}

		static string folder( string name )
		{
			string	path	= Path.GetFullPath( Path.Combine( dataFolder, name ) );
			Directory.CreateDirectory( path );
			return path;
		}

		public static int loadedLevel
		{
			get { return SceneList.loadedLevel; }
		}

		public static void LoadLevel( int index )
		{
			SceneList.queue( index, false );
		}

		public static void LoadLevel( string name )
		{
			SceneList.queue( SceneList.indexOf( name ), false );
		}

		public static void LoadLevelAdditive( string name )
		{
			SceneList.queue( SceneList.indexOf( name ), true );
		}

		public static AsyncOperation LoadLevelAdditiveAsync( string name )
		{
			return SceneList.loadAsync( SceneList.indexOf( name ) );
		}

		public static void OpenURL( string url )
		{
			Console.WriteLine( "Application.OpenURL: " + url );
		}

		public static void Quit()
		{
			quitRequested	= true;
		}
	}

	public enum ScreenOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		AutoRotation,
		Landscape	= LandscapeLeft,
	}

	// A landscape phone screen, 5:3.
	public static class Screen
	{
		static ScreenOrientation	m_orientation	= ScreenOrientation.LandscapeLeft;

		public static int width		{ get { return 960; } }
		public static int height	{ get { return 576; } }

		public static bool autorotateToLandscapeLeft { get; set; }
		public static bool autorotateToLandscapeRight { get; set; }

		// Auto-rotation reads back as the way the device is held: landscape.
		public static ScreenOrientation orientation
		{
			get { return m_orientation == ScreenOrientation.AutoRotation ? ScreenOrientation.LandscapeLeft : m_orientation; }
			set { m_orientation = value; }
		}
	}

	public static class SystemInfo
	{
		public static string operatingSystem	{ get { return Environment.OSVersion.ToString(); } }
		public static string deviceModel		{ get { return "UnityPlayer stand-in"; } }
		public static int systemMemorySize		{ get { return ( int )( GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20 ); } }
		public static string graphicsDeviceName	{ get { return "none"; } }
		public static int graphicsMemorySize	{ get { return 0; } }
	}
}
