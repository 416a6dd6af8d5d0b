// Stands in for the Fox conversion-tracking plug-in (outside code): it records what it is told
// in the log and sends nothing.
using UnityEngine;

public static class FoxPlugin
{
	public static void sendConversion( string url )
	{
		Debug.Log( "FoxPlugin.sendConversion(" + url + ")" );
	}

	public static void sendStartSession()
	{
		Debug.Log( "FoxPlugin.sendStartSession()" );
	}
}
