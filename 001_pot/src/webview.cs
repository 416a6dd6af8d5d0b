/*
 * An embedded web page panel. showUrl creates it with a URL and caption, and Start then calls
 * show. show runs the open animation, or loads the page at once when there is no animator.
 * onStayed waits for the animation to finish before show_url creates the WebViewObject, and
 * onHided sets isEnd. Closing by the button or by a close message from the page destroys the view
 * and sets the animator state to 0.
 */
using UnityEngine;
using System.Collections;

public class webview : SceneBase
{
	WebViewObject webViewObject;

	[SerializeField]
	private string Url = "http://pot-dev.example/web/menu/info2";
	[SerializeField]
	private bool StartOnUrl = false;
	[SerializeField]
	private string captionText;
	[SerializeField]
	private Control buttonBack;
	[SerializeField]
	private Control buttonClose;
	[SerializeField]
	private TextMesh textCaption;
	
	[SerializeField]
	private Animator animator;

	public string caption
	{
		get
		{
			return captionText;
		}
		set
		{
			captionText = value;
			if( textCaption != null )
			{
				textCaption.text = captionText;
			}
		}
	}
	
	public static webview showUrl( GameObject o, string url, string caption )
	{
		GameObject go = Instantiate( o ) as GameObject;
		webview w = go.GetComponent< webview >();
		// StartOnUrl makes Start call show with these values once the instance starts.
		w.Url = url;
		w.caption = caption;
		w.StartOnUrl = true;
		return w;
	}

	void Awake()
	{
		if( buttonBack != null )
		{
			// Back only steps the page history, and only while a view exists.
			buttonBack.onTapedEvent = delegate( Control sender, int id, int status )
			{
				if( webViewObject != null )
				{
					webViewObject.goBack();
				}
			};
		}
		if( buttonClose != null )
		{
			// This does the same teardown as the close message below.
			buttonClose.onTapedEvent = delegate( Control sender, int id, int status )
			{
				if( webViewObject != null )
				{
					Destroy( webViewObject.gameObject );
					webViewObject = null;
				}
				if( animator != null )
				{
					animator.SetInteger( "state", 0 );
				}
			};
		}
		if( textCaption != null )
		{
			textCaption.text = captionText;
		}
	}
	
	// Use this for initialization
	void Start()
	{
		if( StartOnUrl )
		{
			show( Url, caption );
		}
	}
	
	private void onStayed()
	{
		if( animator != null )
		{
			StartCoroutine( AnimeCheck() );
		}
		else
		{
			show_url( Url );
		}
	}
	
	
	private IEnumerator AnimeCheck()
	{
		AnimatorStateInfo animInfo = animator.GetCurrentAnimatorStateInfo(0);
		float normalizeTime = animInfo.normalizedTime;
		// Polls once per frame until the current state's normalizedTime reaches 1, meaning it has
		// played through once.
		while( normalizeTime < 1.0f )
		{
			animInfo = animator.GetCurrentAnimatorStateInfo(0);
			normalizeTime = animInfo.normalizedTime;
			yield return 0;
		}
		
		show_url( Url );
	}
	
	private bool bEnd;
	
	public bool isEnd
	{
		get
		{
			return bEnd;
		}
	}
	
	private void onHided()
	{
		bEnd = true;
	}
	
	public void show( string url, string caption )
	{
		// bEnd is reset so isEnd reads false while the panel is open again.
		bEnd = false;
		this.caption = caption;
		Url = url;
		if( animator != null )
		{
			animator.SetInteger( "state", 1 );
		}
		else
		{
			show_url( url );
		}
	}
	
	public void show_url( string url )
	{
		cameraAspect2d aspect = Camera.main.GetComponent< cameraAspect2d >();
		Rect orgPixcelRect = Camera.main.GetComponent< cameraAspect2d >().orgPixcelRect;
		Rect p = Camera.main.pixelRect;
		Rect wrect = p;
		Debug.Log( Camera.main.pixelRect );
		wrect = aspect.BoundsToScreen( GetComponent< Collider2D > ().bounds );
		Debug.Log( wrect );
		// The margins are computed as in ui_servicecompletion: the gaps between the collider's
		// screen rect and the original pixel rect, given as left, bottom, right, top.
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
		webViewObject.LoadURL( url );
	}
	
	// Update is called once per frame
	void Update()
	{
		
	}
	
	private void message( string msg )
	{
		Debug.Log( string.Format("CallFromJS[{0}]", msg ) );
		switch( msg )
		{
			case "close":
				if( webViewObject != null )
				{
					Destroy( webViewObject.gameObject );
					webViewObject = null;
				}
				if( animator != null )
				{
					animator.SetInteger( "state", 0 );
				}
				break;
			
			default:
			    if(!string.IsNullOrEmpty(msg)){
    				// A page message such as ui_summon#3 splits into a scene name and an optional
    				// number. Only the three listed scene names act; any other message is ignored.
    				string[] o = msg.Split( '#' );
    				if( o[0] == "ui_summon" || o[0] == "ui_event_week_select" || o[0] == "ui_event_dialy_select")
    				{
    					string name = o[0];
    					
    					// For ui_summon#3, open_gacha_page becomes 3 before the fade starts.
    					if( o.Length > 1 ) ui_summon.open_gacha_page = int.Parse( o[ 1 ] );
    					
    					fadeToEnd( name );
    					
    					// The view is torn down the same way as on close once the scene change has
    					// started.
    					if( webViewObject != null )
    					{
    						Destroy( webViewObject.gameObject );
    						webViewObject = null;
    					}
    					if( animator != null )
    					{
    						animator.SetInteger( "state", 0 );
    					}
    				}
    			}
				break;
			
		}
	}
}
