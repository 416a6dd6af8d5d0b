// Stands in for the Lobi recording and community service (outside code): it is not available on
// this device. Recording is unsupported and stays off, nothing is captured or posted, the sign-up
// never completes, and the Lobi screens do not open.
using System;
using UnityEngine;

public static class LobiService
{
	static void notAvailable( string what )
	{
		Debug.Log( "LobiService." + what + ": not available" );
	}

	public static bool LobiRecIsSupported
	{
		get { return false; }
	}

	public static bool LobiRecEnabled
	{
		get { return false; }
		set { notAvailable( "LobiRecEnabled" ); }
	}

	public static bool LobiRecRecoding
	{
		get { return false; }
	}

	public static bool LobiHasMovie
	{
		get { return false; }
	}

	public static void LobiSignUp( string clientId, string exId, string iv, Action onSignedUp )
	{
		notAvailable( "LobiSignUp" );
	}

	public static void UpdateUserName( string name )
	{
		notAvailable( "UpdateUserName" );
	}

	public static void StartCapture( string title, string description )
	{
		notAvailable( "StartCapture" );
	}

	public static void StopCapture()
	{
		notAvailable( "StopCapture" );
	}

	public static void PostCapture( long score, string category )
	{
		notAvailable( "PostCapture" );
	}

	public static void PresentLobiPlay()
	{
		notAvailable( "PresentLobiPlay" );
	}

	public static void PresentLobiPlay( string userExId, string category )
	{
		notAvailable( "PresentLobiPlay" );
	}

	public static void PresentLobiHelp()
	{
		notAvailable( "PresentLobiHelp" );
	}
}
