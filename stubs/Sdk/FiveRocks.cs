// Stands in for the FiveRocks analytics and placement SDK (outside code): it records what it is
// told (user, versions, events, purchases) in the log and shows nothing, so a placement never has
// content: a request for one is answered with OnPlacementContentNone.
using System;
using UnityEngine;

namespace FiveRocksUnity
{
	// What a placement's content asks the game for: a purchase or a reward, handed to the handler.
	public interface FiveRocksActionRequestHandler
	{
		void OnPurchaseRequest( string campaignId, string productId );
		void OnRewardRequest( string id, string name, int quantity, string token );
	}

	// Made only by the content of a placement, which is never shown here.
	public class FiveRocksActionRequest
	{
		readonly Action<FiveRocksActionRequestHandler>	dispatch;

		internal FiveRocksActionRequest( Action<FiveRocksActionRequestHandler> dispatch )
		{
			this.dispatch	= dispatch;
		}

		public void DispatchTo( FiveRocksActionRequestHandler handler )
		{
			dispatch( handler );
		}
	}

	public static class FiveRocks
	{
		public static event Action<string>							OnPlacementContentNone;
		public static event Action<string>							OnPlacementContentReady;
		public static event Action<string>							OnPlacementContentShow;
		public static event Action<string>							OnPlacementContentClose;
		public static event Action<string, FiveRocksActionRequest>	OnPlacementContentClick;
		public static event Action<string, FiveRocksActionRequest>	OnPlacementContentDismiss;

		// The version of this stand-in.
		public static string Version
		{
			get { return "stand-in"; }
		}

		static void told( string format, params object[] args )
		{
			Debug.Log( "FiveRocks." + string.Format( format, args ) );
		}

		public static void SetAppDataVersion( string version )
		{
			told( "SetAppDataVersion({0})", version );
		}

		public static void SetUserId( string userId )
		{
			told( "SetUserId({0})", userId );
		}

		public static void SetUserLevel( int level )
		{
			told( "SetUserLevel({0})", level );
		}

		public static void SetUserFriendCount( int friendCount )
		{
			told( "SetUserFriendCount({0})", friendCount );
		}

		public static void SetUserCohortVariable( int index, string value )
		{
			told( "SetUserCohortVariable({0}, {1})", index, value );
		}

		public static void TrackEvent( string category, string name )
		{
			told( "TrackEvent({0}, {1})", category, name );
		}

		public static void TrackEvent( string category, string name, string parameter1, string parameter2, string valueName, long value )
		{
			told( "TrackEvent({0}, {1}, {2}, {3}, {4}, {5})", category, name, parameter1, parameter2, valueName, value );
		}

		public static void TrackPurchase( string productId, string currencyCode, double price )
		{
			told( "TrackPurchase({0}, {1}, {2})", productId, currencyCode, price );
		}

		public static void RequestPlacementContent( string placement )
		{
			told( "RequestPlacementContent({0})", placement );
			if ( OnPlacementContentNone != null ) {
				OnPlacementContentNone( placement );
			}
		}

		public static bool HasPlacementContent( string placement )
		{
			return false;
		}

		public static void ShowPlacementContent( string placement )
		{
			told( "ShowPlacementContent({0})", placement );
		}
	}
}
