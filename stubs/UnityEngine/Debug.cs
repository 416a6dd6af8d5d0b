// Stands in for the Unity engine: the console. Logs and script exceptions are printed to standard
// output, as Unity's console shows them; the exceptions are kept for the tests to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		internal static readonly List<Exception>	exceptions	= new List<Exception>();

		public static void Log( object message )
		{
			Console.WriteLine( message );
		}

		public static void LogError( object message )
		{
			Console.WriteLine( "Error: " + message );
		}

		public static void LogException( Exception exception )
		{
			exceptions.Add( exception );
			Console.WriteLine( string.Format( "{0}: {1}\n{2}", exception.GetType().Name, exception.Message, exception.StackTrace ) );
		}

		// Pauses the editor; there is no editor here.
		public static void Break()
		{
		}
	}
}
