// Stands in for Prime31's billing plug-ins (outside code): Google Play in-app billing (GoogleIAB,
// GoogleIABManager, GooglePurchase, GoogleSkuInfo) and the base class of the StoreKit GUI manager.
// No store is here and nothing is paid: billing answers that it is supported, the inventory holds
// no purchase, a purchase fails as cancelled by the user and a consume finds nothing to consume.
// Every answer comes back through GoogleIABManager's events, as the plug-in sends them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class GooglePurchase
	{
		public string productId { get; internal set; }
		public string originalJson { get; internal set; }
		public string signature { get; internal set; }

		public override string ToString()
		{
			return string.Format( "<GooglePurchase> productId: {0}", productId );
		}
	}

	public class GoogleSkuInfo
	{
		public string productId { get; internal set; }

		public override string ToString()
		{
			return string.Format( "<GoogleSkuInfo> productId: {0}", productId );
		}
	}

	public static class GoogleIABManager
	{
		public static event Action								billingSupportedEvent;
		public static event Action<string>						billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>>	queryInventorySucceededEvent;
		public static event Action<string>						queryInventoryFailedEvent;
		public static event Action<string, string>				purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase>				purchaseSucceededEvent;
		public static event Action<string, int>				purchaseFailedEvent;
		public static event Action<GooglePurchase>				consumePurchaseSucceededEvent;
		public static event Action<string>						consumePurchaseFailedEvent;

		internal static void billingSupported()
		{
			if ( billingSupportedEvent != null ) {
				billingSupportedEvent();
			}
		}

		internal static void queryInventorySucceeded( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
		{
			if ( queryInventorySucceededEvent != null ) {
				queryInventorySucceededEvent( purchases, skus );
			}
		}

		internal static void purchaseFailed( string error, int response )
		{
			if ( purchaseFailedEvent != null ) {
				purchaseFailedEvent( error, response );
			}
		}

		internal static void consumePurchaseFailed( string error )
		{
			if ( consumePurchaseFailedEvent != null ) {
				consumePurchaseFailedEvent( error );
			}
		}
	}

	public static class GoogleIAB
	{
		// The store's answer to a purchase that the user cancelled.
		const int	USER_CANCELLED	= 1;

		static bool	logging;

		static void log( string message )
		{
			if ( logging ) {
				Debug.Log( "GoogleIAB: " + message );
			}
		}

		public static void init( string publicKey )
		{
			log( "init" );
			GoogleIABManager.billingSupported();
		}

		public static void enableLogging( bool shouldEnable )
		{
			logging	= shouldEnable;
		}

		public static void setAutoVerifySignatures( bool shouldVerify )
		{
			log( "setAutoVerifySignatures " + shouldVerify );
		}

		// The store knows the products asked for; none of them has been bought.
		public static void queryInventory( string[] skus )
		{
			List<GoogleSkuInfo>	infos	= new List<GoogleSkuInfo>();
			foreach ( string sku in skus ) {
				infos.Add( new GoogleSkuInfo { productId = sku } );
			}
			GoogleIABManager.queryInventorySucceeded( new List<GooglePurchase>(), infos );
		}

		public static void purchaseProduct( string sku )
		{
			log( "purchaseProduct " + sku );
			GoogleIABManager.purchaseFailed( "User cancelled the purchase of " + sku, USER_CANCELLED );
		}

		public static void consumeProduct( string sku )
		{
			log( "consumeProduct " + sku );
			GoogleIABManager.consumePurchaseFailed( sku + " is not owned" );
		}
	}

	public static class Utils
	{
		public static void logObject( object obj )
		{
			System.Collections.IEnumerable	list	= obj as System.Collections.IEnumerable;
			if ( list == null ) {
				Debug.Log( obj );
				return;
			}
			foreach ( object item in list ) {
				Debug.Log( item );
			}
		}
	}

	// The base of StoreKit's GUI manager, a behaviour that lays out its buttons with OnGUI.
	public class MonoBehaviourGUI : MonoBehaviour
	{
	}
}
