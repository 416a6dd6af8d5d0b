using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using pot;

public class RuntimeData
{
	/// <summary>
	/// Unit id set by OkStlengthenRepeat. NotStlengthenRepeat clears only the flag, so the last id
	/// stays here.
	/// </summary>
	public static long stlengthen_repeat_unit_id = 0;

	/// <summary>
	/// In the shown code, status is 0 from the loader and -1 only for a failed plate download. id
	/// is a unit id, a card-frame id or 0, and data is the loaded object. On load failures, data is
	/// the boxed integer 0 instead of a resource, so callers must check its type.
	/// </summary>
	public delegate void Event(int status, long id ,object data);

	/// <summary>
	/// One queued load job. The type together with mst_id decides whether two requests count as the
	/// same.
	/// </summary>
	private class REQ
	{
		public REQ_TYPE type;
		public int mst_id;
		public string res_name;
		public Event callback;

		public REQ(REQ_TYPE type, int mst_id, Event callback)
		{
			this.type = type;
			this.mst_id = mst_id;
			// Starts from a null delegate, so passing a null callback leaves the field null, and
			// the loader skips the call.
			this.callback += callback;
		}

		public REQ(REQ_TYPE type, string res_name, Event callback)
		{
			this.type = type;
			this.res_name = res_name;
			// Name-based requests have no master id, so the string's hash fills mst_id and takes
			// part in duplicate detection.
			this.mst_id = res_name.GetHashCode();
			this.callback += callback;
		}

		public override bool Equals(object obj)
		{
			REQ req = obj as REQ;
			// Queue.Contains calls this, so a second request of the same type for the same id is
			// not queued again, and its callback is discarded.
			return req.mst_id == mst_id && req.type == type;
		}
		public override int GetHashCode(){
			return base.GetHashCode();
		}
	}

	// ライブラリアセットバンドル
	static Dictionary<string,AssetBundle> libraryBundles = new Dictionary<string, AssetBundle>();
	// ユニット立ち絵
	static Dictionary<int, ResUnitSprite> libraryUnitSpriteMC = new Dictionary<int, ResUnitSprite>();
	// カード素材のユニット画像、カード素材
	static Dictionary<string,Sprite> libraryCCMaterialSprite = new Dictionary<string, Sprite>();
	// ユニットカード
	static Dictionary<int, ResCardSprite> libraryUnitSpriteDP = new Dictionary<int, ResCardSprite>();
	// 着せ替え用
	static Dictionary<int, ResCardSprite> libraryUnitSpriteDoll = new Dictionary<int, ResCardSprite>();
	// ユニット音声
	static Dictionary<string, AudioClip> libraryUnitVoice = new Dictionary<string, AudioClip>();

	// ユニットリソースベースディレクトリ
	static string unitSubdir = "unit";

	/// <summary>
	/// Added to the queue length in numLoading and isLoading. No shown code changes it.
	/// </summary>
	static int req_num = 0;
	/// <summary>
	/// FIFO order matters: requestLoadCard queues the "card" bundle ahead of the card and frame
	/// requests that read from it.
	/// </summary>
	static Queue<REQ> requests = new Queue<REQ>();

	// ゾーン属性
	static string[] _zokusei = {
		string.Empty,
		"a",
		"b",
		"c",
		"d",
		"e",
	};
	// レア度
	static string[] _rarity = {
		string.Empty,
		"n",
		"hn",
		"r",
		"hr",
		"sr",
		"ssr",
		"l",
	};

	// 画像拡張子
	static string IMG_SURFIX { get { return ".png"; } }

	// 画像フォーマット
	static TextureFormat TEX_FMT { get { return TextureFormat.RGBA32; } }

	// リソース類のクリア
	public static void releaseAll()
	{
		// Empties every object cache and then unloads each held bundle with true, which also
		// destroys objects already loaded from those bundles.
		libraryUnitSpriteMC.Clear();
		libraryUnitSpriteDP.Clear();
		libraryCCMaterialSprite.Clear();
		libraryUnitSpriteDoll.Clear();
		libraryUnitVoice.Clear();

		foreach(var e in libraryBundles.Keys){
			libraryBundles[e].Unload(true);
		}
		libraryBundles.Clear();
	}

	public static int numLoading {
		get {
			// Counts only queued requests. The request loadResource is working on has already been
			// dequeued, so it is not included.
			return req_num + requests.Count;
		}
	}

	public static bool isLoading {
		get {
			// busyLoading stays true while the last request is still downloading. At that point
			// the queue is already empty and the count alone would read 0.
			return busyLoading || req_num + requests.Count > 0;
		}
	}

	// プレート取得→破棄後になる
	public static IEnumerator loadPlate(string name, Event callback)
	{
		// Runs outside the request queue. A name not listed in LibraryAsset ends the coroutine
		// without calling the callback.
		if(MstData.LibraryAsset.contains(name))
		{
			WWW www = new WWW(Env.ContentsPath +"/"+ MstData.LibraryAsset[name]);
			yield return www;
			if(string.IsNullOrEmpty(www.error))
			{
				AssetBundle bundle = www.assetBundle;
				if(callback != null)
				{
					// The sprite is handed over before the bundle unload below, and the bundle is
					// not kept in libraryBundles.
					callback(0,0, bundle.Load(name,typeof(Sprite)));
				}
				// false unloads only the bundle data, so the sprite given to the callback stays
				// usable.
				bundle.Unload(false);
			}
			else
			{
				UnityEngine.Debug.Log(www.error);
				if(callback != null)
				{
					callback(-1,0, null);
				}
				yield break;
			}
		}
	}

	// プレート取得→破棄後になる
	void _loadPlate()
	{

	}

	public static ResUnitSprite GetUnitSprite( int mst_id)
	{
		// 後方互換対応
		mst_id = MstUnitData.ResId(mst_id);
		// The id is first mapped through ResId, the same key requestLoadUnit uses. The dictionary
		// indexer throws if the unit art has not been loaded yet.
		return libraryUnitSpriteMC[mst_id];
	}

	// 素材選択で利用しているバンドルからロード
	public static Sprite GetCCMaterialCardSprite(string res_name)
	{
		// Card sprites are named as the resource name plus "_dp" inside the shared "card" bundle,
		// and they are cached under that same string.
		string key = res_name + "_dp";
		if(libraryCCMaterialSprite.ContainsKey(key)){
			return libraryCCMaterialSprite[key];
		}
		Sprite spr = GetBundle("card").Load(key,typeof(Sprite)) as Sprite;
		if(spr != null){
			libraryCCMaterialSprite.Add(key,spr);
		}
		
		return spr;
	}

	// 素材選択で利用しているバンドルからロード
	public static Sprite GetCCMaterialUnitSprite(string res_name)
	{
		// Checks the cache, then a bundle named after the resource itself. Returns null if neither
		// holds it, and adds nothing to the cache.
		if(libraryCCMaterialSprite.ContainsKey(res_name)){
			return libraryCCMaterialSprite[res_name];
		}
		Sprite ret = null;
		AssetBundle bundle = GetBundle(res_name);
		if(bundle != null){
			ret = bundle.Load(res_name,typeof(Sprite)) as Sprite;
		}
		return ret;
	}

	// カードスプライト取得
	public static ResCardSprite GetCardSprite(int mst_id)
	{
		if(libraryUnitSpriteDP.ContainsKey(mst_id)){
			return libraryUnitSpriteDP[mst_id];
		}

		// バンドルを保持してればオブジェクト取りだし試す
		if(libraryBundles.ContainsKey("card")){
			MstUnitData unit = MstData.LibraryUnit.Get(mst_id);
			string key = unit.ResName + "_dp";
			Sprite spr = GetBundle("card").Load(key,typeof(Sprite)) as Sprite;
			// A unit sprite found here is wrapped and returned without being cached, so later
			// calls load it again.
			if(spr != null){
				ResCardSprite res = new ResCardSprite(key, null, spr);
				return res;
			}

			// The unit has no card art, so its frame sprite is used instead and cached under the
			// unit id, but keyed by the unit's "_dp" name.
			string frm_key = getCardFrameResName( getCardFrameID(mst_id) );
			spr = libraryBundles["card"].Load(frm_key,typeof(Sprite)) as Sprite;
			ResCardSprite sprite = new ResCardSprite(key, null, spr);
			libraryUnitSpriteDP.Add(unit.Id, sprite);
			return sprite;
		}

		UnityEngine.Debug.Log(string.Format("error GetCardSprite({0})", mst_id));

		// 例外対応
		foreach (KeyValuePair<int, ResCardSprite> pair in libraryUnitSpriteDP) {
			return pair.Value;
		}
		return null;
	}

	// カードフレームスプライト取得
	public static ResCardSprite GetCardFrameSprite(int mst_id)
	{
		// Frames live in the same cache as unit cards, keyed by the frame id from getCardFrameID.
		int frm_id = getCardFrameID(mst_id);
		if(libraryUnitSpriteDP.ContainsKey(frm_id)){
			return libraryUnitSpriteDP[frm_id];
		}

		// A frame loaded here is returned without being cached.
		string frm_key = getCardFrameResName( getCardFrameID(mst_id) );
		Sprite spr = GetBundle("card").Load(frm_key,typeof(Sprite)) as Sprite;
		if(spr != null){
			ResCardSprite res = new ResCardSprite(frm_key, null, spr);
			return res;
		}
		
		UnityEngine.Debug.Log(string.Format("error GetCardSprite({0})", frm_id));

		return null;
	}

	// 人形スプライト取得
	public static ResCardSprite GetDollSprite(int mst_id)
	{
		if(libraryUnitSpriteDoll.ContainsKey(mst_id)){
			return libraryUnitSpriteDoll[mst_id];
		}

		UnityEngine.Debug.Log(string.Format("error GetCardSprite({0})", mst_id));
		// Debug.Break pauses the Unity editor on a cache miss. The method then returns null.
		UnityEngine.Debug.Break();

		return null;
	}

	// 立ち絵全て解除
	public static void unloadUnitSpriteAll()
	{
		libraryUnitSpriteMC.Clear();
	}

	// ユニット素材をアンロード
	public static void unloadUnitSprite(int mst_id)
	{
		if(libraryUnitSpriteMC.ContainsKey(mst_id)){
			MstUnitData unit = MstData.LibraryUnit.Get(mst_id);
			// 立ち絵削除
			libraryUnitSpriteMC.Remove(mst_id);
			// UNIT_MC loading already removes its bundle from libraryBundles, so this usually
			// finds nothing to unload.
			unloadBundle( unit.ResName + "_mc");
		}
	}
	public static void unloadCardSpriteAll()
	{
		libraryUnitSpriteDP.Clear();
		libraryCCMaterialSprite.Clear();
		// バンドルはフレーム用なのだ
	}
	public static void unloadCardSprite(int mst_id)
	{
		if(libraryUnitSpriteDP.ContainsKey(mst_id)){
			MstUnitData unit = MstData.LibraryUnit.Get(mst_id);
			// カード削除
			libraryUnitSpriteDP.Remove(mst_id);
		}
	}
	public static void unloadDollSpriteAll()
	{
		libraryUnitSpriteDoll.Clear();
	}

	public static void unloadDollSprite(int mst_id)
	{
		if(libraryUnitSpriteDoll.ContainsKey(mst_id)){
			MstUnitData unit = MstData.LibraryUnit.Get(mst_id);
			// カード削除
			libraryUnitSpriteDoll.Remove(mst_id);
			// Doll bundles are named by the bare resource name with no suffix.
			unloadBundle( unit.ResName);
		}
	}

	public static AssetBundle GetBundle(string bundleName)
	{
		if(libraryBundles.ContainsKey(bundleName)){
			return libraryBundles[bundleName];
		}
		UnityEngine.Debug.Log(string.Format("error GetBundle({0}) = null", bundleName));
		return null;
	}

	public static void unloadBundle(string bundleName, bool unloadResouece=false)
	{
		if(libraryBundles.ContainsKey(bundleName)){
			// With the default false, objects already loaded from the bundle remain valid after
			// the unload.
			libraryBundles[bundleName].Unload(unloadResouece);
			libraryBundles.Remove(bundleName);
		}
	}

	public static AudioClip GetVoice(string voiceName)
	{
		if(libraryUnitVoice.ContainsKey(voiceName)){
			return libraryUnitVoice[voiceName];
		}
		return null;
	}

	public static void unloadVoice(string voiceName)
	{
		if(libraryUnitVoice.ContainsKey(voiceName)){
			libraryUnitVoice.Remove(voiceName);
			// The voice bundle is unloaded with true, which destroys clips loaded from it as well.
			unloadBundle(voiceName, true);
		}
	}

	public static void unloadUnitVoice(MstUnitData mst_unit)
	{
		unloadVoice( mst_unit.ResName + ".1_cv");
		unloadVoice( mst_unit.ResName + ".2_cv");
	}

	// SE　解除はなし
	public static AudioClip GetSE(string seName)
	{
		if(MstData.SeTable != null){
			// SeTable maps the effect name to an asset name inside the single "SE" bundle. The
			// bundle must already be loaded through requestLoadSE, and clips are loaded anew on
			// each call.
			string bundle_name = MstData.SeTable.FindSingle(seName);
			if(bundle_name != null){
				if(libraryBundles.ContainsKey("SE")){
					AudioClip aud = libraryBundles["SE"].Load(bundle_name) as AudioClip;
					if(aud == null){
						UnityEngine.Debug.Log(string.Format("error GetSE({0})=?", seName));
					}
					return aud;
				}
			}
		}
		return null;
	}

	// バンドル読み込み
	public static void requestLoadBundle(string bundleName, Event callback = null)
	{
		// A bundle already held needs no request, and in that case the callback is never invoked.
		if(libraryBundles.ContainsKey(bundleName)){
			return;
		}
		
		// リクエストに積む
		REQ req = new REQ(REQ_TYPE.BUNDLE, bundleName, callback);
		
		if(!requests.Contains(req)){
			requests.Enqueue(req);
		}
	}

	// ユニット読み込み
	public static void requestLoadUnit(MstUnitData mst_unit, Event callback = null)
	{
		// The art is stored under the ResId-mapped id, which matches the lookup in GetUnitSprite.
		int key = MstUnitData.ResId(mst_unit.Id); 
		if(libraryUnitSpriteMC.ContainsKey(key)){
			return;
		}
		
		// リクエストに積む
		REQ req = new REQ(REQ_TYPE.UNIT_MC, key, callback);
		
		if(!requests.Contains(req)){
			requests.Enqueue(req);
		}
	}

	// カード読み込み
	public static void requestLoadCard(MstUnitData mst_unit, Event callback = null)
	{
		// The bundle request goes first so that the FIFO loader has "card" loaded before the card
		// and frame requests that read from it.
		requestLoadBundle("card",null);
		if(libraryUnitSpriteDP.ContainsKey(mst_unit.Id)){
			return;
		}

		REQ req = new REQ(REQ_TYPE.UNIT_DP, mst_unit.Id,callback);

		if(!requests.Contains(req)){
			requests.Enqueue( req );
		}

		// Also runs when the card itself is new, so that the frame fallback is available.
		requestLoatCardFrame( mst_unit );
	}

	// カードフレーム読み込み
	public static void	requestLoatCardFrame(MstUnitData mst_unit)
	{
		// Frame ids are multiples of one million, kept in the same cache as unit cards.
		int frame_id = getCardFrameID(mst_unit);
		if(libraryUnitSpriteDP.ContainsKey(frame_id)){
			return;
		}

		REQ req = new REQ(REQ_TYPE.UNIT_DP_FRAME, frame_id, null);

		if(!requests.Contains(req)){
			requests.Enqueue( req );
		}
	}
	
	public static void requestLoadDoll(MstUnitData mst_unit, Event callback = null)
	{
		if(libraryUnitSpriteDoll.ContainsKey(mst_unit.Id)){
			return;
		}

		// The callback passed in is notified when the doll request runs.
		REQ req = new REQ(REQ_TYPE.UNIT_DOLL, mst_unit.Id,callback);

		if(!requests.Contains(req)){
			requests.Enqueue(req);
		}
	}
	
	public static void requestLoadVoice(MstUnitData mst_unit, Event callback = null)
	{
		// Each unit has two voice lines. The same callback is attached to both requests, so it can
		// fire once per line.
		requestLoadVoice(mst_unit.ResName + ".1_cv", callback);
		requestLoadVoice(mst_unit.ResName + ".2_cv", callback);
	}
	public static void requestLoadVoice(string voiceName, Event callback = null)
	{
		// Names with no LibraryAsset entry are ignored without queuing anything or calling the
		// callback.
		if(!MstData.LibraryAsset.contains(voiceName)){
			return;
		}
		if(libraryUnitVoice.ContainsKey(voiceName)){
			return;
		}

		REQ req = new REQ(REQ_TYPE.UNIT_VOICE, voiceName,callback);
		
		if(!requests.Contains(req)){
			requests.Enqueue( req );
		}
	}

	/*
	 * SE読み込み
	 * */
	public static void requestLoadSE(){
		if(libraryBundles.ContainsKey("SE")){
			return;
		}
	
		// SE has no id, so 0 with COMMON_SE identifies the one shared request.
		REQ req = new REQ(REQ_TYPE.COMMON_SE, 0,null);
		
		if(!requests.Contains(req)){
			requests.Enqueue( req );
		}
	}

	// リソースをバンドルからクリア
	public static void releaseDoll(MstUnitData mst_unit)
	{
		// Removes only the cached doll. Any bundle is left alone.
		if(libraryUnitSpriteDoll.ContainsKey(mst_unit.Id))
			libraryUnitSpriteDoll.Remove(mst_unit.Id);

	}

	public static int getCardFrameID(MstUnitData mst_unit)
	{
		// Encodes attribute and rarity in one int. For example, Zokusei 2 and Rarity 5 give
		// 2*10000000 + 5*1000000 = 25000000.
		return (int)mst_unit.Zokusei * 10000000 + (int)mst_unit.Rarity * 1000000;
	}
	public static int getCardFrameID(int mst_id)
	{
		return getCardFrameID(MstData.GetUnit(mst_id));
	}

	static private string getCardFrameResName(int id)
	{
		// Decodes a frame id. For 25000000, 25000000/10000000 = 2 gives "b", and
		// 25000000/1000000%10 = 5 gives "sr", producing "b_sr_dp". Rarity must stay within the
		// _rarity table.
		return string.Format("{0}_{1}_dp", _zokusei[id/10000000], _rarity[id/1000000%10]);
	}

	public static string getResName(int id)
	{
		return MstData.MstIDToResName(id);
	}

	public class BattleAcquireData{
		public int mapId;
		public int stageId;
		public int playerExp;
		public int coin;
		/// <summary>
		/// Experience for five units, one slot each.
		/// </summary>
		public int[] arrayUnitExp = new int[5];
		public List<UsrUnitData> acqUnit = new List<UsrUnitData>();
		public List<TreasureChest> chest = new List <TreasureChest>();
		public BattleAcquireData()
		{
			// 初期化
			for(int i=0;i<arrayUnitExp.Length;i++){
				arrayUnitExp[i] = 0;
			}
		}
	}

	static bool stlengthen_repeat = false;

	public static bool StlengthenRepeat{
		get { return stlengthen_repeat;}
	}
	
	/// <summary>
	/// Turns on the repeat flag and records which unit it applies to.
	/// </summary>
	public static void OkStlengthenRepeat(long unit_id)
	{
		stlengthen_repeat = true;
		stlengthen_repeat_unit_id = unit_id;
	}

	public static void NotStlengthenRepeat()
	{
		stlengthen_repeat = false;
	}

	public static BattleAcquireData _battle_acquire_temp_data = null; 

	// リソースをロードしたりする商物 statusとしてリクエストを処理する方式
	static bool busyLoading = false;
	public static IEnumerator loadResource()
	{
		// Start this with a coroutine runner. Requests added while it runs are handled in the same
		// pass, because the loop checks the queue on each turn.
		busyLoading = true;
		while(requests.Count > 0){
			REQ req = requests.Dequeue();
			switch(req.type){
			// ユニット立ち絵
			case REQ_TYPE.UNIT_MC:
			{
				MstUnitData unit = MstData.LibraryUnit.Get(req.mst_id);
				string key = unit.ResName + "_mc";
				AssetBundle asset = null;
				// On a failed or missing bundle, the loop retries once with the fallback key. If
				// the fallback is missing too, the request is dropped.
				while(true){
					if(!libraryBundles.ContainsKey( key ) ){
						if(MstData.LibraryAsset.contains(key)){
							WWW www = new WWW(Env.ContentsPath +"/"+ MstData.LibraryAsset[key]);
							yield return www;
							if(string.IsNullOrEmpty(www.error)){
								asset = www.assetBundle;
								// The bundle is registered only until the unit art is built. It is
								// removed and unloaded right after.
								libraryBundles.Add( key, asset);
							}
							else{
								UnityEngine.Debug.Log( www.error );
								// The failure callback fires before the fallback attempt, so a
								// caller can be notified of failure and then again with the
								// fallback art.
								if(req.callback != null){
									req.callback( 0, unit.Id, 0);
								}
								// エラーの場合はnotfound代替
								if(key == "0000_mc") break;
								key = "0000_mc";
								continue;
							}
						}else{
							if(req.callback != null)
							{
								req.callback(0, unit.Id, 0);
							}
							// 無ければ代替
							if(key == "0000_mc") break;
							key = "0000_mc";
							continue;
						}
					}else{
						// アセットバンドルがある	
						asset = libraryBundles[key];
					}
					
					// Prefabとしてロードし初期化
					ResUnitSprite mc = new ResUnitSprite(unit, asset);
					
					// ライブラリに蓄積
					libraryUnitSpriteMC[unit.Id] = mc;
					
					if(req.callback != null)
					{
						// callback
						req.callback(0, unit.Id, libraryUnitSpriteMC[unit.Id]);
					}
					
					// バンドル情報は削除
					libraryBundles.Remove( key );
					
					// バンドル
					asset.Unload(false);
					
					break;
				}
			}
				break;
				
				// カード
			case REQ_TYPE.UNIT_DP:
			{
				MstUnitData unit = MstData.LibraryUnit.Get(req.mst_id);
				string key = unit.ResName + "_dp";

				// If the "card" bundle failed to load, this request is dropped without a callback.
				if(GetBundle("card") == null) break;
				Sprite mc = GetBundle("card").Load(key,typeof(Sprite)) as Sprite;
				if(mc != null){
					ResCardSprite sprite = new ResCardSprite(key, null, mc);
					libraryUnitSpriteDP.Add( unit.Id, sprite);
					if(req.callback != null)
					{
						// callback
						req.callback(0, unit.Id, libraryUnitSpriteDP[unit.Id]);
					}
				}else{
					// フレームだけ追加
					UnityEngine.Debug.Log(string.Format("error UNIT_DP: {0}",key));
					// req.mst_id is the unit id here, so the frame id is derived from it.
					string frame_key = getCardFrameResName( getCardFrameID( req.mst_id) );
					mc = libraryBundles["card"].Load(frame_key,typeof(Sprite)) as Sprite;
					ResCardSprite sprite = new ResCardSprite(key, null, mc);
					libraryUnitSpriteDP.Add( unit.Id, sprite);
					if(req.callback != null)
					{
						// callback
						req.callback(0, unit.Id, libraryUnitSpriteDP[unit.Id]);
					}
				}
			}
				break;
				
				// カードフレーム
			case REQ_TYPE.UNIT_DP_FRAME:
			{
				// For this request type, mst_id already holds the frame id, such as 25000000.
				string  key = getCardFrameResName(req.mst_id);
				if(GetBundle("card") == null) break;
					
				Sprite mc = GetBundle("card").Load(key,typeof(Sprite)) as Sprite;
				if(mc != null){
					ResCardSprite sprite = new ResCardSprite(key, null, mc);
					libraryUnitSpriteDP.Add( req.mst_id, sprite);
					if(req.callback != null){
						// callback
						req.callback(0, req.mst_id, libraryUnitSpriteDP[req.mst_id]);
					}
				}else{
					// callback
					if(req.callback != null){
						req.callback(0, req.mst_id, 0);
					}
					// Skip to the next request.
					break;
				}
			}
				break;

			// 人形
			case REQ_TYPE.UNIT_DOLL:
			{
				MstUnitData unit = MstData.LibraryUnit.Get(req.mst_id);
				string key = unit.ResName;
				AssetBundle asset = null;
				while(true){
					if(!libraryBundles.ContainsKey( key ) ){
						if(MstData.LibraryAsset.contains(key)){
							WWW www = new WWW(Env.ContentsPath +"/"+ MstData.LibraryAsset[key]);
							yield return www;
							if(string.IsNullOrEmpty(www.error)){
								asset = www.assetBundle;
							}
							else{
								UnityEngine.Debug.Log( string.Format("error assetBundles:{0}\n{1}",key, www.error));
								// エラーの場合はnotfound代替
								if(req.callback != null)
								{
									req.callback( 0, unit.Id, 0);
								}
								// Unlike UNIT_MC, this path never stores the downloaded doll
								// bundle, so every request downloads it again. A missing fallback
								// drops the request.
								if(key == "XX_hn_0000") break;
								key = "XX_hn_0000";
								continue;
							}
						}else{
							// 無ければ代替
							if(req.callback != null)
							{
								req.callback( 0, unit.Id, 0);
							}
							if(key == "XX_hn_0000") break;
							key = "XX_hn_0000";
							continue;
						}
					}else{
						// アセットバンドルがある	
						asset = libraryBundles[key];
					}
					
					// Prefabとしてロードし初期化
					ResCardSprite mc = new ResCardSprite(unit.ResName,asset);
					
					// ライブラリに蓄積
					if(!libraryUnitSpriteDoll.ContainsKey(unit.Id)){
						// An entry that is already cached is kept, and the callback receives that
						// entry.
						libraryUnitSpriteDoll.Add(unit.Id, mc);
					}

					if(req.callback != null)
					{
						// callback
						req.callback(0, unit.Id, libraryUnitSpriteDoll[unit.Id]);
					}
					
					// バンドルをアンロード
					asset.Unload(false);
					
					break;
				}
			}
				break;

			// ユニット音声
			case REQ_TYPE.UNIT_VOICE:
			{
				AssetBundle asset = null;

				// ローカルにない場合はダウンロードする
				if(libraryBundles.ContainsKey(req.res_name)){
					asset = libraryBundles[req.res_name];
				}else if(MstData.LibraryAsset.contains(req.res_name)){
					WWW www = new WWW(Env.ContentsPath +"/"+ MstData.LibraryAsset[req.res_name]);
					yield return www;
					if(string.IsNullOrEmpty(www.error)){
						asset = www.assetBundle;
						// The voice bundle is registered only until its main asset is read. It is
						// removed and unloaded below.
						libraryBundles.Add( req.res_name, asset);
					}
					else{
						UnityEngine.Debug.Log( string.Format("error:{0}\n{1}",req.res_name, www.error));
						if(req.callback != null) req.callback( 0, 0, 0);
					}
				}else{
					// ライブラリにないので諦める
					if(req.callback != null){
						req.callback( 0, 0, 0);
					}
				}
				// 読み込まれている場合は処理する
				if(asset != null){
					// それをライブラリに蓄積
					AudioClip voice = asset.mainAsset as AudioClip;
					// A name already present is replaced.
					libraryUnitVoice[req.res_name] = voice;
					// callback
					if(req.callback != null) 
					{
						req.callback(0, 0, libraryUnitVoice[req.res_name]);
					}
					
					// バンドル情報は削除
					libraryBundles.Remove( req.res_name );
					// バンドル
					asset.Unload(false);
				}
				break;
			}

			// 共通SE
			case REQ_TYPE.COMMON_SE:
			{
				if(!libraryBundles.ContainsKey("SE"))
				{
					if(MstData.LibraryAsset.contains("SE")){
						WWW www = new WWW(Env.ContentsPath +"/"+ MstData.LibraryAsset["SE"]);
						yield return www;
						if(string.IsNullOrEmpty(www.error)){
							// The SE bundle stays in libraryBundles so that GetSE can load clips
							// from it later. This case has no callback.
							libraryBundles.Add( "SE", www.assetBundle);
						}
						else{
							UnityEngine.Debug.Log( string.Format("error:{0}\n{1}","SE", www.error));
						}
					}
				}
			}
				break;

			case REQ_TYPE.BUNDLE:
			{
				if(!libraryBundles.ContainsKey(req.res_name))
				{
					if(MstData.LibraryAsset.contains(req.res_name)){
						WWW www = new WWW(Env.ContentsPath +"/"+ MstData.LibraryAsset[req.res_name]);
						yield return www;
						if(string.IsNullOrEmpty(www.error)){
							// The callback runs only on success. A failed download is logged and
							// the callback is never called.
							libraryBundles.Add( req.res_name, www.assetBundle);
							if(req.callback != null)
							{
								// callback
								req.callback(0, 0, libraryBundles[req.res_name]);
							}
						}
						else{
							UnityEngine.Debug.Log( string.Format("error:{0}\n{1}",req.res_name, www.error));
						}
					}
				}
			}
				break;
			}
		}
		// Cleared only after the queue is empty. isLoading then becomes false.
		busyLoading = false;
	}

	public static void releaseSpriteAll(){
		// Clears the sprite caches only. Bundles and voice clips stay loaded.
		libraryCCMaterialSprite.Clear();
		libraryUnitSpriteMC.Clear();
		libraryUnitSpriteDP.Clear();
		libraryUnitSpriteDoll.Clear();
	}

	public static List<UsrUnitData> _temp_debug_party = null;
	public static bool multi_debug_battle = false;

	public enum MultiKind{
		host,
		client,
	}
	
	public static MultiKind _multi_kind = MultiKind.host;

	// リソースをロードしたりする商物 statusとしてリクエストを処理する方式
	private enum REQ_TYPE{
		// アセットバンドル
		BUNDLE,
		// ユニット立ち絵
		UNIT_MC,
		// ユニットカード
		UNIT_DP,
		// カード枠
		UNIT_DP_FRAME,

		// ユニット動く人形
		UNIT_DOLL,

		// ユニット音声
		UNIT_VOICE,

		// 共通SE
		COMMON_SE,
	}
}
