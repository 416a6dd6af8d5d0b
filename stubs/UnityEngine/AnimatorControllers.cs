// Stands in for the Unity engine: the animator controllers of the game's prefabs, which are art and
// not here, read from the controller list (001_pot/animators.txt; its format is at its top). An
// animator takes the controller of the nearest script, on its object or above, whose class (or a
// base class) the list names.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	internal static class AnimatorControllers
	{
		internal class State
		{
			public string		name;
			public List<string>	events	= new List<string>();
			public string		next;
		}

		internal class Controller
		{
			public string	start;
			public readonly Dictionary<string, string>	transitions	= new Dictionary<string, string>();
			public readonly Dictionary<string, State>	states		= new Dictionary<string, State>();
		}

		internal static string	path	= "animators.txt";
		static Dictionary<string, Controller>	controllers;

		internal static void reset()
		{
			controllers	= null;
		}

		internal static Controller find( Type script )
		{
			if ( controllers == null ) {
				controllers	= File.Exists( path ) ? parse( File.ReadAllLines( path ) ) : new Dictionary<string, Controller>();
			}
			for ( Type t = script; t != null && t != typeof( MonoBehaviour ); t = t.BaseType ) {
				Controller	c;
				if ( controllers.TryGetValue( t.Name, out c ) ) {
					return c;
				}
			}
			return null;
		}

		// "controller SCRIPT [start STATE]", then lines "PARAM=VALUE -> STATE" and
		// "STATE: [EVENT ...] [-> NEXT]".
		static Dictionary<string, Controller> parse( string[] lines )
		{
			Dictionary<string, Controller>	list	= new Dictionary<string, Controller>();
			Controller	at	= null;
			foreach ( string raw in lines ) {
				string	line	= raw.Trim();
				if ( line.Length == 0 || line.StartsWith( "#" ) ) {
					continue;
				}
				string[]	words	= line.Split( new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries );
				if ( words[ 0 ] == "controller" ) {
					at	= new Controller();
					list[ words[ 1 ] ]	= at;
					if ( words.Length > 3 && words[ 2 ] == "start" ) {
						at.start	= words[ 3 ];
					}
				} else if ( words[ 0 ].IndexOf( '=' ) > 0 ) {
					at.transitions[ words[ 0 ].ToLowerInvariant() ]	= words[ 2 ];
				} else {
					State	state	= new State { name = words[ 0 ].TrimEnd( ':' ) };
					for ( int i = 1; i < words.Length; i++ ) {
						if ( words[ i ] == "->" ) {
							state.next	= words[ ++i ];
						} else {
							state.events.Add( words[ i ] );
						}
					}
					at.states[ state.name ]	= state;
				}
			}
			return list;
		}
	}
}
