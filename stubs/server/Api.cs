// Stands in for the game's server: the calls. A static method marked [Route("group/action")] answers
// that call with the reply's data; the handlers of each group of calls live in a file of their own.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json.Nodes;

namespace PotServer
{
	[AttributeUsage( AttributeTargets.Method )]
	public class Route : Attribute
	{
		public readonly string	path;

		public Route( string path )
		{
			this.path	= path;
		}
	}

	public static partial class Api
	{
		public delegate JsonNode Handler( Call call );

		public static readonly Dictionary<string, Handler>	handlers	= new Dictionary<string, Handler>();

		static Api()
		{
			foreach ( MethodInfo m in typeof( Api ).GetMethods( BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic ) ) {
				Route	r	= m.GetCustomAttribute<Route>();
				if ( r != null ) {
					handlers[ r.path ]	= ( Handler )Delegate.CreateDelegate( typeof( Handler ), m );
				}
			}
		}

		public static string now
		{
			get { return DateTime.Now.ToString( "yyyy-MM-dd HH:mm:ss" ); }
		}
	}
}
