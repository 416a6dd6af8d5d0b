/*
 * Shows one web page as a whole scene. showUrl stores the full address in a static field and loads
 * the scene. Start then opens a web view fitted to this object's collider and loads that address.
 */
using UnityEngine;

public class ui_servicecompletion : MonoBehaviour
{
	WebViewObject webViewObject;
	
	public static string __show_url = "http://pot-dev.example/web/menu/info2";
	
	public static void showUrl( string url )
	{
		__show_url = pot.Env.wevBaseUrl + "/" + url;
		Application.LoadLevel( "ui_servicecompletion" );
	}
	
	// Use this for initialization
	void Start()
	{
		cameraAspect2d aspect = Camera.main.GetComponent< cameraAspect2d >();
		Rect orgPixcelRect = Camera.main.GetComponent< cameraAspect2d >().orgPixcelRect;
		Rect p = Camera.main.pixelRect;
		Rect wrect = p;
		Debug.Log( Camera.main.pixelRect );
		wrect = aspect.BoundsToScreen( GetComponent< Collider2D > ().bounds );
		Debug.Log( wrect );
		// The margins are the gaps between the collider's screen rect and the original pixel rect.
		// Example: width 640 with a rect at x 40 and width 560 gives left 40 and right 40.
		int l = ( int )wrect.x;
		int r = ( int )( orgPixcelRect.width - ( wrect.width + l ) );
		int t = ( int )wrect.y;
		int b = ( int )( orgPixcelRect.height - ( wrect.height + t ) );
		
		webViewObject = ( new GameObject( "WebViewObject" ) ).AddComponent< WebViewObject >();
		webViewObject.transform.parent = transform;
		webViewObject.Init( message );
		webViewObject.SetMargins( l, b, r, t );
		webViewObject.SetVisibility( true );
		webViewObject.LoadHtml( "<body width=\"100%\" height=\"100%\" style=\"background-color:black;\"></body>" );
		webViewObject.LoadURL( __show_url );
	}
	
	private void message( string msg )
	{
		Debug.Log( string.Format("CallFromJS[{0}]", msg ) );
		switch( msg )
		{
			case "close":
				break;
		}
	}
}
