using UnityEngine;
using Prime31;
using System.Collections.Generic;
using MiniJSON;
using System;
using System.Text;

#if UNITY_ANDROID || UNITY_IPHONE || UNITY_BLACKBERRY || UNITY_WINRT
using System.Linq;
#endif

public class inAppPurcaseService : MonoBehaviour {
    const string save_file = "F2E2685ECC9D4CCAB45B19E0ABBA4F15";

    [SerializeField]
    GameObject bg;

    class ReciptData {
        public int id;
        public string product_id;
        public string recipt;
        public string signature;
        
        internal ReciptData(int id, string product_id,string recipt,string signature)
        {
            this.id = id;
            this.product_id = product_id;
            this.recipt = recipt;
            this.signature = signature;
        }

        internal ReciptData(Dictionary<string,object> json){
            this.id           = pot.JsonValue.get( json, "id", 0 );
            this.product_id   = pot.JsonValue.get( json, "product_id", string.Empty );
            this.recipt       = pot.JsonValue.get( json, "recipt", string.Empty );
            this.signature    = pot.JsonValue.get( json, "signature", string.Empty );
        }

        internal string toJson(){
            var sb = new StringBuilder();
            sb.Append("{");
            sb.AppendFormat("\"id\":\"{0}\",", this.id);
            sb.AppendFormat("\"product_id\":\"{0}\",", this.product_id);
            sb.AppendFormat("\"recipt\":\"{0}\",", this.recipt);
            sb.AppendFormat("\"signature\":\"{0}\"", this.signature);
            sb.Append("}");
            return sb.ToString();
        }
    }

    public enum Result{
        none,
        ok,
        cansel,
        fail,
    }
    
    public delegate void EVENT( object result );

    static inAppPurcaseService instance = null;
    bool _isReady = false;
    bool _isBusy = false;
    Result _result = Result.none;
    string _error = null;
    string _recipt = null;
    string _signature = null;
    int  _product_num = 0;
    ReciptData reciptData = null;

    GooglePurchase _purchase = null;

    // productIdentifierは消費したときに送り返させるのに利用するので設定も持たせておく
    string m_productIdentifier;

    bool _canPurchase = true;

    void Awake()
    {
        instance = this;
        bg.SetActive(false);
    }

    void Update(){
    }

    static public bool isReady{
        get{
            if( inAppPurcaseService.instance == null){
                return false;
            }
            return inAppPurcaseService.instance._isReady;   
        }
    }

    static public bool isBusy{
        get{
            return instance._isBusy;
        }
        private set{
            instance._isBusy = value;
        }
    }

    static public bool canPurchase
    {
        get
        {
            return instance._canPurchase;
        }
    }

    static public void startService(){
        instance.init();
    }

    static public void purchaseProduct( int product_num, string productIdentifier, int quantity ){
        inAppPurcaseService.instance._product_num = product_num;
        inAppPurcaseService.instance._purchaseProduct( productIdentifier, quantity );
    }

    static public void consumeProduct( string productIdentifier ){
        inAppPurcaseService.instance._consumeProduct( productIdentifier );
    }

    static public Result result{ get{ return inAppPurcaseService.instance._result; } }
    static public string error { get{ return instance._error; } }
    static public string receipt{ get{ return instance._recipt; } }
    static public string signature{ get{ return instance._signature; } }
    static public int product_num{ get { return instance._product_num; } }

    void Start(){
#if !UNITY_EDITOR && UNITY_ANDROID
        var jsonString = pot.Env.loadTextCache(save_file);
        if( !string.IsNullOrEmpty(jsonString) ){
            Dictionary<string, object> json = Json.Deserialize(jsonString) as Dictionary<string,object>;
            this.reciptData = new ReciptData(json);
            pot.UsrData.shopStoneReceipt(this.reciptData.id, this.reciptData.recipt, null, null);
        }
#endif        
    }

    private void setResult( Result r, string e ){
		_result = r;
		if(_result == Result.ok){
            _recipt = e;
			_error = null;
		}
		else {
			_error = e;
		}
    }

    private void setResult( Result r, string e, string signature ){
        _result = r;
        if(_result == Result.ok){
            _recipt = e;
            _signature = signature;
            _error = null;
        }
        else {
            _error = e;
            _signature = null;
            _recipt = null;
        }
    }

    private void init()
    {
        if (_isReady)
        {
            return;
        }
        listnerEnable();
        // To work with Consumable Items you are required to supply your applications API key。base64エンコードされているので注意。
        var key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        GoogleIAB.init(key);
        GoogleIAB.enableLogging(false);
        //支払い承認署名の検証を端末で行わない。レシートのoriginalJsonフィールドは端末からサーバでの検証が可能。
        //端末上で鍵を保持することもなくなるので安全。
        //This undocumented elephant in the room flag is currently missing from Android documentation.
        //It is essential that your module can verify the signature or your purchases will be cancelled
        //after 3 days by Google Play.
        //If you set this flag to false then it is up to you to ensure that your purchases are valid. Be careful!
        GoogleIAB.setAutoVerifySignatures(false);
    }

    private void _purchaseProduct( string productIdentifier, int quantity ){
        isBusy = true;
        m_productIdentifier = productIdentifier;
        Logger.api.log("<<purchase:{0}:{1}>>", productIdentifier, quantity);
        GoogleIAB.purchaseProduct(productIdentifier);
    }

    private void _consumeProduct( string productIdentifier ){
        Logger.api.log("<<consume:{0}>>", productIdentifier);
        isBusy = true;
        GoogleIAB.consumeProduct( productIdentifier );
    }

#region iab events

	void listnerEnable(){
		// Listen to all events for illustration purposes
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

    void istnerDisable(){
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
    }

    void billingSupportedEvent()
	{
		Logger.Log( "billingSupportedEvent" );
		_canPurchase = true;

        _isReady = true;
        // PostApiとして実運用上ではありえないが、InventoryにIDリストを設定する。
        List<string> productIds = new List<string>();
        foreach (var storeInfo in pot.MstData.LibraryStoreInfo.Data)
        {
            productIds.Add(storeInfo.ProductId);
        }
        GoogleIAB.queryInventory(productIds.ToArray());
	}

	void billingNotSupportedEvent( string error )
	{
		Logger.Log( "billingNotSupportedEvent: " + error );
		_canPurchase = false;

        _isReady = false;
    }


	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Logger.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		// 在庫があったら消費する。
        if (purchases != null)
        {
            foreach (var purchase in purchases)
            {
                var storeInfo = pot.MstData.LibraryStoreInfo.Data.Find((s) =>
                {
                    return s.ProductId == purchase.productId;
                });
                if (storeInfo != null)
                {
                    pot.UsrData.shopStoneReceiptAndroid(storeInfo.Id, Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(purchase.originalJson)), purchase.signature);

                    //一旦消費する。
                    consumeProduct(purchase.productId);
                    FiveRocksUnity.FiveRocks.TrackPurchase(storeInfo.ProductId, "JPY", storeInfo.Price);
                }
            }
        }
	}

    void queryInventoryFailedEvent( string error )
	{
		Logger.Log( "queryInventoryFailedEvent: " + error );
	}
    

    void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Logger.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
    }

	void purchaseSucceededEvent( GooglePurchase purchase )
	{
        Logger.Log( "purchaseSucceededEvent: " + purchase );
        this.reciptData = new ReciptData( this._product_num, m_productIdentifier, Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes( purchase.originalJson ) ), purchase.signature );
        setResult( Result.ok, this.reciptData.recipt, this.reciptData.signature );
        isBusy = false;
    }

	void purchaseFailedEvent( string error, int response )
	{
		Logger.Log( "purchaseFailedEvent: " + error + ", response: " + response );
		setResult( Result.fail, error );
        isBusy = false;
    }

	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
        Logger.Log( "consumePurchaseSucceededEvent: " + purchase );
        setResult( Result.ok, Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes( purchase.originalJson ) ) );
        isBusy = false;
    }

	void consumePurchaseFailedEvent( string error )
	{
		Logger.Log( "consumePurchaseFailedEvent: " + error );
		setResult( Result.fail, error );
        isBusy = false;
    }

#endregion
}
