// Stands in for the Noah ad and offer-wall SDK (outside code): it records what it is told in the
// log and shows nothing. Connect and Commit are answered OK through the handler object, as the
// native side answers them; no banner, offer wall or offer is shown, no offer is available, and no
// other result is sent back to the handler.
using System.Text.Json;
using UnityEngine;

namespace NoahUnity
{
	// The scene object that the SDK's native side sends its results to, as JSON, by method name.
	public interface NoahHandlerInterface
	{
	}

	public class Noah
	{
		public enum ResultState
		{
			UNKNOWN	= 0,
			OK,
			NG,
			SUSPEND,
			CONNECT_ERROR,
			PROCESSING,
			ACCEPTED,
			COMPLETE,
			REWARDED,
			BANNER_REQUEST,
			BANNER_SHOW,
			BANNER_SHOW_FAIL,
			BANNER_NO_AD,
			BANNER_HIDE,
			BANNER_CLOSE,
		}

		public enum BannerSize
		{
			Banner320x50,
		}

		public enum Orientation
		{
			AUTO_ROTATE,
		}

		static readonly Noah	instance	= new Noah();

		public static Noah Instance
		{
			get { return instance; }
		}

		public static ResultState ConvertResultState( int result )
		{
			return System.Enum.IsDefined( typeof( ResultState ), result ) ? ( ResultState )result : ResultState.UNKNOWN;
		}

		static void told( string format, params object[] args )
		{
			Debug.Log( "Noah." + string.Format( format, args ) );
		}

		public void SetDebugMode( bool debug )
		{
			told( "SetDebugMode({0})", debug );
		}

		// The native side's answer: the handler's method of that name gets the result as JSON.
		static void answer( string method, object result )
		{
			Engine.send( ( MonoBehaviour )Object.FindObjectOfType( typeof( NoahHandlerInterface ) ), method, JsonSerializer.Serialize( result ) );
		}

		public void Connect( string consumerKey, string secretKey, string actionId )
		{
			told( "Connect({0})", actionId );
			answer( "OnConnect", new { result = ResultState.OK } );
		}

		public void Commit( string actionId )
		{
			told( "Commit({0})", actionId );
			answer( "OnCommit", new { result = ResultState.OK, action_id = actionId } );
		}

		public void SetGUID( string guid )
		{
			told( "SetGUID({0})", guid );
		}

		public bool GetOfferFlag()
		{
			return false;
		}

		public Vector2 GetBannerSize( BannerSize size )
		{
			return new Vector2( 320, 50 );
		}

		public void ShowBannerView( BannerSize size, float x, float y )
		{
			told( "ShowBannerView({0}, {1}, {2})", size, x, y );
		}

		public void CloseBanner()
		{
			told( "CloseBanner()" );
		}

		public void Offer( string guid, Orientation orientation )
		{
			told( "Offer({0})", guid );
		}

		public void BannerWall( Orientation orientation )
		{
			told( "BannerWall()" );
		}

		public void Suspend()
		{
			told( "Suspend()" );
		}

		public void Resume()
		{
			told( "Resume()" );
		}

		public void Close()
		{
			told( "Close()" );
		}
	}
}
