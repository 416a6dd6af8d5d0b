// Stands in for the Unity engine: the device's side. The on-screen keyboard is finished by the
// player's type command. Java classes: the clipboard plug-in keeps the text it is given; any other
// class logs the call and returns the default.
using System;

namespace UnityEngine
{
	public enum TouchScreenKeyboardType
	{
		Default		= 0,
		NumberPad	= 4,
	}

	public class TouchScreenKeyboard
	{
		// The keyboard that is open, which the player's type command finishes.
		internal static TouchScreenKeyboard	current;

		public string text { get; set; }
		public bool done { get; internal set; }

		public static TouchScreenKeyboard Open( string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline )
		{
			current	= new TouchScreenKeyboard { text = text };
			return current;
		}

		internal static bool finish( string text )
		{
			if ( current == null ) {
				return false;
			}
			current.text	= text;
			current.done	= true;
			current			= null;
			return true;
		}
	}

	public class AndroidJavaObject
	{
		internal readonly string	className;

		public AndroidJavaObject( string className, params object[] args )
		{
			this.className	= className;
		}

		public void Call( string methodName, params object[] args )
		{
			JavaDevice.call( className, methodName, args );
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass( string className ) : base( className )
		{
		}

		public void CallStatic( string methodName, params object[] args )
		{
			JavaDevice.call( className, methodName, args );
		}

		public T CallStatic<T>( string methodName, params object[] args )
		{
			object	result	= JavaDevice.call( className, methodName, args );
			return result is T ? ( T )result : default( T );
		}
	}

	internal static class JavaDevice
	{
		const string	clipboard	= "com.cyridex.potplugin2.Clipboard";
		static string	clipText	= "";

		internal static object call( string className, string methodName, object[] args )
		{
			if ( className == clipboard && methodName == "SetString" ) {
				clipText	= ( string )args[ 0 ];
				return null;
			}
			if ( className == clipboard && methodName == "GetString" ) {
				return clipText;
			}
			Console.WriteLine( string.Format( "java: {0}.{1}({2})", className, methodName, string.Join( ", ", args ) ) );
			return null;
		}
	}
}
