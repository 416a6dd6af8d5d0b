/*
 * Keeps one persistent MonoBehaviour as the receiver of Noah callbacks and offers static wrappers
 * for the banner view. Awake stores the instance in a static field and keeps it across scene
 * loads, and Start connects. A successful OnConnect marks the link as up, reads the offer flag and
 * commits the action id; after that, Update sends the player ID as the GUID once the ID is
 * non-zero. Pausing closes the banner and suspends Noah, while resuming clears the connection and
 * GUID flags and reconnects so the sequence repeats. Each callback decodes a JSON string and
 * switches on its "result" code, and most cases take no action.
 */
using System.Collections;
using NoahUnity;

/// <summary>
/// NOAHからのコールバックを処理する。
/// </summary>
public class NoahHandler : UnityEngine.MonoBehaviour, NoahHandlerInterface {

	/// <summary>
	/// Read only in Start through SetDebugMode, so it has to be set before this component's Start
	/// runs.
	/// </summary>
	public static bool noahDebug = false;

	/// <summary>
	/// Every static accessor and banner method reads through this field, so calling one before
	/// Awake has run throws NullReferenceException.
	/// </summary>
	private static NoahHandler instannce = null;
    private bool b_connected    = false;
    private bool b_set_guid     = false;
	private bool b_bannerShow = false;
	/// <summary>
	/// Written by both OnBannerView and OnOffer and returned by BannerViewResult, BannerWallResult
	/// and OfferResult alike, so each property reports whichever of those callbacks ran last.
	/// </summary>
	private Noah.ResultState bannerResult = Noah.ResultState.UNKNOWN;	// 0 : 不明
	private bool offerFlag = false;

    //バナー
	public delegate void NOAH_callback(Noah.ResultState result);
	private NOAH_callback cbBannerViewShow = null;

	public static string app_name      = "守って!パペット";
	//ランキング管理、ログ取得、イベント管理機能
	public static string consumer_key	= "YOUR_CONSUMER_KEY";
	public static string secret_key	= "YOUR_SECRET_KEY";
	public static string action_id		= "YOUR_ACTION_ID";

	public static bool isBannerViewShow { get { return instannce.b_bannerShow; } }
	public static Noah.ResultState BannerViewResult { get { return instannce.bannerResult; } }
	public static Noah.ResultState BannerWallResult { get { return instannce.bannerResult; } }
	public static Noah.ResultState OfferResult { get { return instannce.bannerResult; } }
	public static bool OfferFlag { get { return instannce.offerFlag; } }

	/// <summary>
	/// Number of commit resends still allowed after connect errors; a successful OnConnect sets it
	/// back to 3.
	/// </summary>
	private int retryNum = 3;

	public static void BannerViewShow(NOAH_callback callback) {
		instannce.cbBannerViewShow = callback;
		// Horizontal offset that centres the banner: a width of 1080 with a banner 320 wide gives
		// (1080 - 320) / 2 = 380.
		float w = (UnityEngine.Screen.width - Noah.Instance.GetBannerSize(Noah.BannerSize.Banner320x50).x) / 2f;
		Noah.Instance.ShowBannerView(Noah.BannerSize.Banner320x50, w, 0f);
		// Marked shown at once, before any result arrives; a later OnBannerView with SUSPEND,
		// CONNECT_ERROR or COMPLETE sets it back to false.
		instannce.b_bannerShow = 	true;
	}

	public static void BannerViewClose() {
		// Dropping the callback first means a late OnBannerView result is no longer forwarded to
		// the caller.
		instannce.cbBannerViewShow = null;
		Noah.Instance.CloseBanner();
		instannce.b_bannerShow = 	false;
	}

	public void Awake() {
		instannce = this;
        DontDestroyOnLoad(transform.gameObject);
    }

    public void Start()
	{
        Noah.Instance.SetDebugMode(noahDebug);		
		Noah.Instance.Connect(consumer_key, secret_key, action_id);

	}

	public void Update()
	{
        // The GUID is sent at most once per connection: Update waits for OnConnect to set
        // b_connected and for PlayerID to be non-zero.
        if (!b_set_guid && b_connected && pot.Env.PlayerID != 0) {
            Noah.Instance.SetGUID(pot.Env.PlayerID.ToString());
            b_set_guid = true;
        }
    }

    public void OnApplicationPause(bool flag)
	{
		if(flag) 
		{
			Noah.Instance.CloseBanner();
			Noah.Instance.Suspend();
		} 
		else 
		{
            // Both flags are cleared so that Update sends the GUID again only after the new
            // connection's OnConnect reports OK.
            b_set_guid = false;
            b_connected = false;
            Noah.Instance.Resume();
			Noah.Instance.Connect(consumer_key, secret_key, action_id);
		}
	}

	public void OnDestroy()
	{
		Noah.Instance.Suspend();
		Noah.Instance.Close();
	}
	
	public void On15minutes() 
	{
	}

	//###################################
	//###################################
	//####  コールバック。シーン側で呼ばれます
	//###################################
	//###################################
	public void OnCommit(string arg)
	{
		// Input that does not decode to a Hashtable is ignored; a missing "result" key makes
		// ToString throw, and a non-numeric value makes int.Parse throw.
		Hashtable jsonHash = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonHash == null)
		return;

		string result	= jsonHash["result"].ToString();
		string action_id = jsonHash["action_id"].ToString();

		Logger.api.log("[Noah] OnCommit() = {0}:{1}", Noah.ConvertResultState(int.Parse(result)), action_id);

		switch (Noah.ConvertResultState(int.Parse(result)))
		{
			case Noah.ResultState.SUSPEND:	//サスペンド中
				break;

			case Noah.ResultState.CONNECT_ERROR:	//コネクトエラー
				// A connect error triggers a resend of the same action id while retries remain;
				// starting from 3, at most three resends happen before later errors are ignored.
				if(retryNum>0) 
				{
					retryNum--;
					Noah.Instance.Commit(action_id);
				}
				break;

			case Noah.ResultState.OK:	//成功
				break;

			case Noah.ResultState.UNKNOWN:
				break;

			default:
				break;
		}
	}
	
	public void OnConnect(string arg)
	{
		Hashtable jsonHash = NewJSON.JsonDecode(arg) as Hashtable;
		if (jsonHash == null)
			return;
		
		string result	= jsonHash["result"].ToString();

		Logger.api.log("[Noah] OnConnect() = {0}", Noah.ConvertResultState(int.Parse(result)));
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{	
		case Noah.ResultState.SUSPEND:
			break;
		
		case Noah.ResultState.CONNECT_ERROR:
			break;
		
		case Noah.ResultState.OK:
			// Restores the retry budget and sets b_connected, which lets Update send the GUID.
			retryNum = 3;
			b_connected = true;
			offerFlag = Noah.Instance.GetOfferFlag();
			
			//Connect時にCommit
			Noah.Instance.Commit(action_id);

			break;
		
		default:
			break;
		}
	}
	
	public void OnDelete(string arg)
	{
		Hashtable jsonHash = NewJSON.JsonDecode(arg) as Hashtable;		
		if (jsonHash == null)
			return;
		
		string result	= jsonHash["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{	
		case Noah.ResultState.SUSPEND:
			break;
		
		case Noah.ResultState.CONNECT_ERROR:
			break;
		
		case Noah.ResultState.OK:
			break;
		
		default:
			break;
		}
	}
	
	public void OnGetPoint(string arg)
	{
		Hashtable jsonHash = NewJSON.JsonDecode(arg) as Hashtable;		
		if (jsonHash == null)
			return;
		
		string result	= jsonHash["result"].ToString();
		string point	= jsonHash["point"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{	
		case Noah.ResultState.SUSPEND:
			break;
		
		case Noah.ResultState.CONNECT_ERROR:
			break;
		
		case Noah.ResultState.OK:
			break;
		
		default:
			break;
		}
	}
	
	public void OnGUID(string arg)
	{
		Hashtable jsonHash = NewJSON.JsonDecode(arg) as Hashtable;		
		if (jsonHash == null)
			return;
		
		string result	= jsonHash["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{	
		case Noah.ResultState.SUSPEND:
			break;
		
		case Noah.ResultState.CONNECT_ERROR:
			break;
		
		case Noah.ResultState.OK:
			break;
		
		default:
			break;
		}
	}
	
	public void OnPurchased(string arg)
	{
		Hashtable jsonHash = NewJSON.JsonDecode(arg) as Hashtable;		
		if (jsonHash == null)
			return;
		
		string result	= jsonHash["result"].ToString();
		string count	= jsonHash["goods_count"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{	
		case Noah.ResultState.SUSPEND:
			break;
		
		case Noah.ResultState.CONNECT_ERROR:
			break;
		
		case Noah.ResultState.OK:
			break;
		
		default:
			break;
		}
	}

	public void OnUsedPoint(string arg)
	{
		Hashtable jsonHash = NewJSON.JsonDecode(arg) as Hashtable;		
		if (jsonHash == null)
			return;
		
		string result	= jsonHash["result"].ToString();
		string point	= jsonHash["point"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{	
		case Noah.ResultState.SUSPEND:
			break;
		
		case Noah.ResultState.CONNECT_ERROR:
			break;
		
		case Noah.ResultState.OK:
			break;
		
		case Noah.ResultState.NG: 	//ポイント不足
			break;
		
		case Noah.ResultState.PROCESSING:
			break;
		
		default:
            break;
		}
	}
   
	public void OnBannerView(string arg)
	{
		Hashtable jsonHash = NewJSON.JsonDecode(arg) as Hashtable;		
		if (jsonHash == null)
			return;
		
		string result	= jsonHash["result"].ToString();
		// The converted code is stored where BannerViewResult reads it, and it is passed to the
		// callback registered in BannerViewShow before the shown flag below changes.
		bannerResult = Noah.ConvertResultState(int.Parse(result));

		Logger.api.log("[Noah] OnBannerView() = {0}", bannerResult);
		if(cbBannerViewShow!=null) 
		{
			cbBannerViewShow(bannerResult);
		}

		// SUSPEND, CONNECT_ERROR and COMPLETE mark the banner hidden, OK marks it shown, and every
		// other code leaves the flag as it was.
		switch (bannerResult)	
		{	
		case Noah.ResultState.SUSPEND:
			b_bannerShow = false;
			break;
		
		case Noah.ResultState.CONNECT_ERROR:
			b_bannerShow = false;
			break;
		
		case Noah.ResultState.OK:
			b_bannerShow = true;
			break;
		
		case Noah.ResultState.ACCEPTED:
			break;
		
		case Noah.ResultState.COMPLETE:
			b_bannerShow = false;
			break;
		
		case Noah.ResultState.REWARDED:
			break;

		default:
			break;
		}
	}

	//レビュー獲得通知
	public void OnReview(string arg)
	{
		Hashtable jsonHash = NewJSON.JsonDecode(arg) as Hashtable;		
		if (jsonHash == null)
			return;
		
		string result	= jsonHash["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.SUSPEND:
			break;
		
		case Noah.ResultState.CONNECT_ERROR:
			break;
		
		case Noah.ResultState.OK:
			break;
		
		case Noah.ResultState.ACCEPTED:
			break;
		
		case Noah.ResultState.COMPLETE:
			break;

		default:
			break;
		}
	}
	
	
	public void OnRewardView(string arg)
	{
		Hashtable jsonHash = NewJSON.JsonDecode(arg) as Hashtable;		
		if (jsonHash == null)
			return;

		string result	= jsonHash["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{	
		case Noah.ResultState.SUSPEND:
			break;
		
		case Noah.ResultState.CONNECT_ERROR:
			break;
		
		case Noah.ResultState.OK:
			break;
		
		default:
			break;
		}
	}

	public void OnOffer(string arg)
	{
		Hashtable jsonHash = NewJSON.JsonDecode(arg) as Hashtable;		
		if (jsonHash == null)
			return;
        
		string result	= jsonHash["result"].ToString();
		// Writes the same field as OnBannerView, so the banner properties also report offer
		// results.
		bannerResult = Noah.ConvertResultState(int.Parse(result));
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.OK:
			break;

		case Noah.ResultState.COMPLETE:
			break;

		default:
			break;
		}
	}
	
	public void OnShop(string arg)
	{
		Hashtable jsonHash = NewJSON.JsonDecode(arg) as Hashtable;		
		if (jsonHash == null)
			return;
        
		string result	= jsonHash["result"].ToString();
		
		switch (Noah.ConvertResultState(int.Parse(result)))
		{
		case Noah.ResultState.OK:
			break;
		
		case Noah.ResultState.COMPLETE:
			break;
		
		default:
			break;
		}
	}

	//iPhoneでもダミーを作っておく
	public void NoahBannerWallViewControllerDidFnish(string arg)
	{
	}

	//iPhoneでもダミーを作っておく
	public void NoahOfferViewControllerDidDisappear(string arg)
	{
	}



}
