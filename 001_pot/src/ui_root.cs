/*
 * Runs the app's single UI root: a frame-driven state machine that performs startup (server
 * domain, content version check, download and unzip, master data, user data, common assets, SDK
 * hookup, login) and afterwards drives every scene change, back navigation, top menu, dialog, web
 * view and sound. Other code asks for work through public methods such as fadeToEnd, fadeToBack,
 * popup, restart or showMenu; these only enqueue FlowReq items into flowQue. Update dequeues one
 * request at a time into m_flow and currentReq, resets m_phase, and calls the matching step method
 * every frame until it returns true, then goes back to idle. Scene history lives in sceneStack
 * (names) and backScene (one popped-up scene), and the day shown by GetNowTime is watched so a
 * date change reloads the data and returns home.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using FiveRocksUnity;
using Calrivio;
using Calrivio.peripheral;
using pot;
using Touch = Calrivio.peripheral.Touch;

/// <summary>
/// Also handles purchase and reward requests dispatched from FiveRocks placements, through the
/// FiveRocksActionRequestHandler interface.
/// </summary>
public class ui_root : MonoBehaviour, FiveRocksActionRequestHandler
{
	/// <summary>
	/// Snapshot of which HUD parts are active, plus the common buttons' state; the settings
	/// property produces one and applies one.
	/// </summary>
	public class Settings
	{
		public bool	headerBar;
		public bool	shortcutBar;
		public bool	telopBar;
		public bool	commonButtons;
		public commonButtons.eState	commonButtons_state;
		public bool	backgroundSprite;
	}

	/// <summary>
	/// Top-level step that Update runs; each value other than idle, _none_ and set_rady maps to a
	/// step method that is polled every frame until it reports completion.
	/// </summary>
	internal enum eFlow
	{
		_none_,

		idle,

		access_domain,

		contents_version,

		contents_download,

		contents_install,

		authorization,

		load_mstdata,

		load_usrdata,

		load_common,

		init_common,

		set_rady,

		scene_change,

		scene_fadein,

		scene_fadeout,

		scene_push,

		scene_pop,

		restart,
		date_changed
	}

    public bool isTutorialTap = false;
	/// <summary>
	/// Sub-state inside the current eFlow step. Update sets it back to _none_ whenever it dequeues
	/// a request, and every step method treats _none_ through its default branch as "start the
	/// work".
	/// </summary>
	internal enum ePhase
	{
		_none_,

		access_domain_load,

		access_domain_loading,

		access_domain_loaded,

		access_domain_error,

		contents_version_load,

		contents_version_loading,

		contents_version_loaded,

		contents_version_error,

		contents_download,

		contents_downloading,

		contents_downloaded,

		contents_install,

		contents_installing,

		contents_installed,

		auth_create,

		auth_wait,

		auth_login,

		auth_error,

		auth_ok,

		mstdata_load,

		mstdata_loading,

		mstdata_loaded,

		usrdata_load,

		usrdata_loading,

		usrdata_loaded,

		common_load,

		common_loading,

		common_loaded,

		common_init,

		scene_load,

		scene_loading,

		scene_loaded,

		scene_start,

		scene_fadeout,

	    date_changed,
	}

	/// <summary>
	/// One queued unit of work for the Update state machine; the base form carries only the step to
	/// run.
	/// </summary>
	private class FlowReq
	{
        public eFlow flow;

		protected FlowReq()
		{
		}

		public FlowReq(eFlow flow)
		{
            this.flow = flow;
		}
	}

	/// <summary>
	/// Scene-change request; nextSceneOpe keeps the async load alive across the frames sceneChange
	/// spends on it, and push decides whether the scene being left goes on the back stack.
	/// </summary>
	private class FlowReq_Scene : FlowReq
	{
		public string		scene_name;
		public bool			push;
		public AsyncOperation	nextSceneOpe;

		public FlowReq_Scene() : base(eFlow.scene_change)
		{
		}

		public FlowReq_Scene(string scene_name, bool push) : base(eFlow.scene_change)
		{
			this.scene_name = scene_name;
			this.push       = push;
		}
	}
	
    //----------------------------------

    public static int startMode = 0;
    /// <summary>
    /// First instance to run Awake becomes the shared instance; a later ui_root leaves it
    /// unchanged.
    /// </summary>
    static ui_root ms_instance;

    public static bool lobiActive = false;

    /// <summary>
    /// Day the date-change check compares against; refreshed at Start and every time a change is
    /// detected.
    /// </summary>
    DateTime date = DateTime.Now;

    /// <summary>
    /// FIFO of pending work; Update takes a new item only while idle, so requests run strictly in
    /// the order they were enqueued.
    /// </summary>
    Queue<FlowReq> flowQue = new Queue<FlowReq>();

    //アプリ内設定
    public static ui_root instance
    {
        get { return ms_instance; }
    }

    #region serializedProperty Methods

/*
	becauseof UnityEditor
*/
    //アプリ内設定
    public HeaderBar headerBar
    {
        get { return m_headerBar; }
    }

    public ShortcutBar shortcutBar
    {
        get { return m_shortcutBar; }
    }

    public Telop telopBar
    {
        get { return m_telopBar; }
    }

    public commonButtons commonButtons
    {
        get { return m_commonButtons; }
    }

    public SpriteRenderer backgroundSprite
    {
        get { return m_backgroundSprite; }
    }

    public Fader topFader
    {
        get { return m_topFader; }
    }

    public Fader bodyFader
    {
        get { return m_bodyFader; }
    }

    public Camera controlCamera
    {
        get { return m_bodyCamera;}
    }


    //アプリ内設定
    public AudioSource audioSourceBgm
    {
        get { return m_audioSourceBgm; }
    }

    public AudioSource audioSourceSe
    {
        get { return m_audioSourceSe; }
    }

    public AudioSource audioSourceVoice
    {
        get { return m_audioSourceVoice; }
    }

    public GameObject dialogYesNo
    {
        get { return m_dialogYesNo; }
    }

    public GameObject dialogNoYes
    {
        get { return m_dialogNoYes; }
    }

    public GameObject dialogOk
    {
        get { return m_dialogOk; }
    }
    
    public bool isReady
    {
        get { return ready; }
    }
    #endregion

    #region gatchaPos
    /// <summary>
    /// -1 is the reset value written when the summon scene is chosen from the shortcut bar.
    /// </summary>
    private int _gachaPos = -1;
    public int gachaPos
    {
        get { return _gachaPos; }
        set { _gachaPos = value; }
    }
    #endregion
    
    // gatchaからのリザルトから現在のアイテムス一覧にもどったときに
    // マイパペットの所へ戻る前にアイテム一覧に戻りたい時があるので
    // その場合ユアイルクエストに戻るのを防ぐためにバトルシーンから戻るシーンを一時的に
    public string sceneBattleReturn = "ui_quest";
    /// <summary>
    /// Scenes with these two names are never pushed on sceneStack by sceneChange, so back
    /// navigation skips over them.
    /// </summary>
    private string dollstatusSceneName = "ui_dollstatus";
    private string partySetSceneName = "ui_party_set";

    /// <summary>
    /// While locked, the date-change check in Update does not fire; pair every call with
    /// restart_unlock.
    /// </summary>
    public void restart_lock()
    {
        m_restart_lock = true;
    }

    public void restart_unlock()
    {
        m_restart_lock = false;
    }

    //////////////////////////////////////////////////

	private void Awake()
	{
        Logger.Log("Application.Awake");
        appLocalNotification.register();
        Screen.autorotateToLandscapeLeft = true;  //画面閉じも許可
        Screen.autorotateToLandscapeRight = true;  //画面閉じも許可
        Screen.orientation = ScreenOrientation.AutoRotation;
        FoxPlugin.sendConversion("mamopape-APP_KEY_PLACEHOLDER://");
        FoxPlugin.sendStartSession();
        Logger.Log(string.Format("deviceUniqueIdentifier:{0}", Env.deviceUniqueIdentifier));
        // Only the first instance records itself; the logging and plugin calls above still run for
        // every instance.
        if (ms_instance != null) {
            return;
        }
        ms_instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
        Logger.Log("Application.Start");
        // m_touch must exist before the first Update, which calls updateFrame on it every frame.
        m_touch = Touch.CreateInstance();
        Logger.Log(string.Format("client version:{0}:{1}", Env.BundleVersionString, Env.clientVersionString));
        pot.UsrData.loadLocalSettings();
        this.shortcutBar.onSelect = new ShortcutBar.SBEvent(this.shortcutBar_onSelect);
        this.m_commonButtons.onBackEvent = new Control.Event(this.backButtonTaped);
        pot.MstData.LoadWaitProc = true;
        // Startup order: domain, content version, download, install, master data, user data (only
        // when startMode is not 0), common load, SDK init, login, ready, then the logo scene when
        // startMode is 0. With startMode 0, ten requests are queued, 0 excluded from user data and
        // the logo scene added.
        flowQue.Enqueue(new FlowReq(eFlow.access_domain));
        flowQue.Enqueue(new FlowReq(eFlow.contents_version));
        flowQue.Enqueue(new FlowReq(eFlow.contents_download));
        flowQue.Enqueue(new FlowReq(eFlow.contents_install));
        flowQue.Enqueue(new FlowReq(eFlow.load_mstdata));
        if (startMode != 0) {
            flowQue.Enqueue(new FlowReq(eFlow.load_usrdata));
        }
        flowQue.Enqueue(new FlowReq(eFlow.load_common));
        flowQue.Enqueue(new FlowReq(eFlow.init_common));
        flowQue.Enqueue(new FlowReq(eFlow.authorization));
        flowQue.Enqueue(new FlowReq(eFlow.set_rady));
        if (startMode == 0) {
            flowQue.Enqueue(new FlowReq_Scene("ui_logo", false));
        }

        // Takes the first reading of GetNowTime so the date check compares against today from the
        // start.
        date = GetNowTime();

        //初期化完了まではUIは非アクティブ
        disableAll();
    }

    /// <summary>
    /// Scene that owns the screen and receives back taps and focus.
    /// </summary>
    SceneBase currentScene;
    /// <summary>
    /// Scene kept alive by SceneDestroyPass across one activate call instead of being destroyed.
    /// </summary>
    SceneBase holdScene;
    /// <summary>
    /// Scene hidden by popup; while set, fadeToBack pops back to it instead of using sceneStack.
    /// </summary>
    SceneBase backScene;
    /// <summary>
    /// HUD settings captured by sceneChange just before activation, restored by scene_pop.
    /// </summary>
    Settings backSettings;
    bool holdSceneFlag = false;
    /// <summary>
    /// Set by SceneDestroyPass; lets the next scene_fadeout request finish at once without fading.
    /// </summary>
    bool fade_pass = false;
    bool ui_quest_flag = false;

    bool ready = false;

    /// <summary>
    /// Starts idle so the first Update dequeues the requests Start queued.
    /// </summary>
    eFlow			m_flow = eFlow.idle;
    FlowReq			currentReq;
    ePhase			m_phase = ePhase._none_;
    /// <summary>
    /// Name of the current scene; sceneChange sets it and pushes the old value onto sceneStack when
    /// a push is requested.
    /// </summary>
    string currenSceneName = null;
    /// <summary>
    /// Name of the open top menu, null when none; used to toggle the same menu closed on a second
    /// select.
    /// </summary>
    string currenTopMenu = null;
    /// <summary>
    /// Names to return to on back; the top is popped by fadeToBack, and an empty stack sends back
    /// to ui_home.
    /// </summary>
    Stack<string> sceneStack = new Stack<string>();

    dialog quitDialog;
    dialog dateChangetDialog;
    bool m_restart_lock = false;
    dialog loginFailDialog;
    /// <summary>
    /// Filled by HUD_save and read by HUD_restore; null until HUD_save has run.
    /// </summary>
    Dictionary<string, object> m_HUD_save;


    /// <summary>
    /// BGM volume is the user setting times this factor, e.g. a setting of 0.8 gives 0.4.
    /// </summary>
    private float	base_bgm_vol = 0.5f;

    /// <summary>
    /// Seconds of voice still playing; while above zero BGM_VOLUME keeps the music at half volume.
    /// </summary>
    float		cv_active_timer = 0;
    AudioClip	cv_clip = null;
    string	currentBgm;

    //////////////////////////////////////////////////
    // Update is called once per frame
    private void Update()
    {
        // Touch state is advanced first so updateControl, when it runs later in this frame, sees
        // this frame's input.
        m_touch.updateFrame(Time.deltaTime);
        // A finished web view is destroyed here; webviewObj going back to null re-enables the quit
        // and date checks below.
        if (webviewObj != null && webviewObj.isEnd)
        {
            Destroy(webviewObj.gameObject);
            webviewObj = null;
        }

        if (quitDialog == null)
        {
            // The quit prompt opens only when no purchase or API call is running, no web view is
            // shown and the body fader is at rest, so quitting cannot interrupt those.
            if (Input.GetKey(KeyCode.Escape)
                && !inAppPurcaseService.isBusy && !ApiService.isBusy && webviewObj == null && m_bodyFader.isStay)
            {
                quitDialog = dialog.showYesNo(dialogNoYes, "守って！パペットを\n終了しますか？");
            }
        }
        else if (quitDialog.isEnd)
        {
            // A result of 1 means the user confirmed and the application quits; any other result
            // just closes the dialog.
            int result = quitDialog.result;
            if (result == 1)
            {
                Application.Quit();
            }
            quitDialog.destroy();
        }

        switch (m_flow)
        {
        case eFlow._none_:
        case eFlow.idle:
        default:
            {
                // _none_ and unknown values are folded into idle, so setting m_flow to _none_
                // elsewhere simply means "take the next request".
                m_flow = eFlow.idle;
                if (flowQue.Count > 0)
                {
                    var req = flowQue.Dequeue();
                    if (req != null)
                    {
                        currentReq = req;
                        m_flow = currentReq.flow;
                        // Resetting the phase here is what makes the step method start from its
                        // default branch.
                        m_phase = ePhase._none_;
                    }
                }
            }
            break;

        case eFlow.access_domain:
            if (accessDomain())
            {
                m_flow = eFlow.idle;
            }
            break;

        case eFlow.contents_version:
            if (contentsVersion())
            {
                m_flow = eFlow.idle;
            }
            break;

        case eFlow.contents_download:
            if (contentsDownload())
            {
                m_flow = eFlow.idle;
            }
            break;

        case eFlow.contents_install:
            if (contentsInstall())
            {
                m_flow = eFlow.idle;
            }
            break;

        case eFlow.load_mstdata:
            if (masterDataLoad())
            {
                currentReq = null;
                m_flow = eFlow.idle;
            }
            break;

        case eFlow.authorization:
            if (authorization())
            {
                currentReq = null;
                m_flow = eFlow.idle;
            }
            break;

        case eFlow.load_usrdata:
            if (userDataLoad())
            {
                currentReq = null;
                m_flow = eFlow.idle;
            }
            break;

        case eFlow.load_common:
            if (commonLoad())
            {
                currentReq = null;
                m_flow = eFlow.idle;
            }
            break;

        case eFlow.init_common:
            if (commonInit())
            {
                currentReq = null;
                m_flow = eFlow.idle;
            }
            break;

        case eFlow.set_rady:
            // Needs no polling; isReady reports true from this frame on.
            ready = true;
            m_flow = eFlow.idle;
            break;

        case eFlow.scene_change:
            if (sceneChange(currentReq))
            {
                // The back handler is reattached after every scene change, so a scene that
                // replaced onBackEvent loses that override when the next scene loads.
                this.m_commonButtons.onBackEvent = new Control.Event(this.backButtonTaped);
                currentReq = null;
                m_flow = eFlow.idle;
            }
            break;

        case eFlow.scene_pop:
            // Undoes popup: the popped scene is disposed and destroyed, the hidden scene is
            // reactivated with its saved HUD settings and focused, and the body fades back in.
            // With no backScene the request does nothing.
            if (backScene != null)
            {
                currentScene.dispose();
                this.m_commonButtons.onBackEvent = new Control.Event(this.backButtonTaped);
                Destroy(currentScene.gameObject);
                settings = backSettings;
                currentScene = backScene;
                currentScene.gameObject.SetActive(true);
                currentScene._state_stay();
                currenSceneName = backScene.name;
                currentScene.onFocus(true);
                backScene = null;
                bodyFader.fadeIn();
            }
            m_flow = eFlow.idle;
            break;

        case eFlow.scene_fadeout:
            // When SceneDestroyPass set fade_pass, the fade-out is skipped once and the flag is
            // cleared.
            if (fade_pass)
            {
                fade_pass = false;
                currentReq = null;
                m_flow = eFlow.idle;
            }
            else if (sceneFadeout(currentReq))
            {
                currentReq = null;
                m_flow = eFlow.idle;
            }
            break;

        case eFlow.restart:
            // Clears all static data and reloads scene 0; startMode 0 makes the next Start run the
            // full startup with the logo scene.
            ui_root.startMode = 0;
            MstData.releaseAll();
            UsrData.releaseAll();
            RuntimeData.releaseAll();
            Resources.UnloadUnusedAssets();
            Application.LoadLevel(0);
            // _none_ is handled like idle by the default branch above.
            m_flow = eFlow._none_;
            break;

        case eFlow.date_changed:
            // First frame shows the notice; the frames after wait for it to close. Closing it
            // hides the HUD, empties the back stack and queues fade-out, content version,
            // download, install, master data, user data and the home scene.
            if (dateChangetDialog == null)
            {
                dateChangetDialog = dialog.showYesNo(dialogOk, MstData.LibraryTextData["dt1001"]);
            }
            else if (dateChangetDialog.isEnd)
            {
                dateChangetDialog.destroy();
                dateChangetDialog = null;
                disableAll();

                sceneStack.Clear();
                MstData.LoadWaitProc = false;
                flowQue.Enqueue(new FlowReq(eFlow.scene_fadeout));
                flowQue.Enqueue(new FlowReq(eFlow.contents_version));
                flowQue.Enqueue(new FlowReq(eFlow.contents_download));
                flowQue.Enqueue(new FlowReq(eFlow.contents_install));
                flowQue.Enqueue(new FlowReq(eFlow.load_mstdata));
                flowQue.Enqueue(new FlowReq(eFlow.load_usrdata));
                flowQue.Enqueue(new FlowReq_Scene("ui_home", false));

                // Leaving _none_ lets the next Update dequeue the fade-out queued above.
                m_flow = eFlow._none_;
            }
            break;
        }

        // 初回チュートリアル中は時間確認でのダイアログはださない
        if (!(UsrData.LocalSettings.isTutorial))
        {
            // Fires only when the calendar day has changed and nothing else is in progress: idle
            // flow, no restart lock, no purchase or API call, no web view, no top menu, no popup
            // and a resting fader. The stored date is updated at once so the request is queued a
            // single time.
            if (date.Date != GetNowTime().Date && m_flow == eFlow.idle && !m_restart_lock
                && !inAppPurcaseService.isBusy && !ApiService.isBusy
                && webviewObj == null && topMenu == null && backScene == null
                && m_bodyFader.isStay)
            {
                date = GetNowTime();
                flowQue.Enqueue(new FlowReq(eFlow.date_changed));
            }
        }


        // Runs each frame so voice ducking and volume setting changes take effect without another
        // call.
        if (audioSourceBgm != null)
        {
            BGM_VOLUME(audioSourceBgm);
        }
    }

    /// <summary>
    /// Starts the domain load coroutine, then polls MstData.IsUrlready each frame; returns true
    /// once it is set.
    /// </summary>
    bool accessDomain()
    {
        switch (m_phase)
        {
        case ePhase.access_domain_load:
        default:
            m_phase = ePhase.access_domain_loading;
            StartCoroutine(MstData.loadAccessDomain());
            break;

        case ePhase.access_domain_loading:
            if (MstData.IsUrlready)
            {
                m_phase = ePhase.access_domain_loaded;
                return true;
            }
            break;

        case ePhase.access_domain_loaded:
            return true;

        case ePhase.access_domain_error:
            m_phase = ePhase.access_domain_load;
            break;
        }
        return false;
    }

    /// <summary>
    /// Result of the content version check: 0 makes contentsDownload and contentsInstall return
    /// true at once, a negative value means error, and the initial 1 lets them run.
    /// </summary>
    int m_contentsResult = 1;
    bool contentsVersion()
    {
        switch (m_phase)
        {
        case ePhase.contents_version_load:
        default:
            m_phase = ePhase.contents_version_loading;
            // The callback sets the phase, so completion is seen on the next poll; a negative
            // result goes to the error phase, which restarts the check, so it is retried until it
            // succeeds.
            StartCoroutine(MstData.loadAndCheckContents((result) => {
                m_contentsResult = result;
                if (m_contentsResult < 0)
                {
                    m_phase = ePhase.contents_version_error;
                }
                else
                {
                    m_phase = ePhase.contents_version_loaded;
                }
            }));
            break;

        case ePhase.contents_version_loading:
            break;

        case ePhase.contents_version_loaded:
            return true;

        case ePhase.contents_version_error:
            m_phase = ePhase.contents_version_load;
            break;
        }
        return false;
    }

    bool contentsDownload()
    {
        // Nothing to download when the version check reported 0.
        if (m_contentsResult == 0)
        {
            return true;
        }
        switch (m_phase)
        {
        case ePhase.contents_download:
        default:
            progressBar.gameObject.SetActive(true);
            // The bar's range is the content size from contentsInfo, and progress values are
            // compared against it.
            progressBar.Max   = MstData.contentsInfo.Length;
            progressBar.Value = 0;
            loadingText.gameObject.SetActive(true);
            updateInfoText.gameObject.SetActive(true);
            loadingText.text = "downloading...0%";
            updateInfoText.text = string.Format("dat.{0}", MstData.contentsInfo.VersionString);
            ApiService.contentsDownload(MstData.contentsInfo, delegate(int status, object result, object usr_data) {
                switch (status)
                {
                // Status 2 reports progress as a float; e.g. 500000 of a Length of 2000000 shows
                // "downloading...25.0%". Status 3 ends the download.
                case 2:		//progress
                    {
                        float num = (float)result;
                        progressBar.Value = num;
                        loadingText.text = string.Format("downloading...{0:0.0}%", (num / (float)MstData.contentsInfo.Length) * 100);
                    }
                    break;
                case 3:		//end process
                    m_phase = ePhase.contents_downloaded;
                    break;
                }
            });
            // Set after the call so the download is only started once; the status 3 callback later
            // moves on to downloaded.
            m_phase = ePhase.contents_downloading;
            break;

        case ePhase.contents_downloading:
            break;

        // updateInfoText stays visible here; contentsInstall hides it when installation ends.
        case ePhase.contents_downloaded:
            progressBar.gameObject.SetActive(false);
            loadingText.text = string.Empty;
            loadingText.gameObject.SetActive(false);
            return true;
        }
        return false;
    }

    bool contentsInstall()
    {
        if (m_contentsResult == 0)
        {
            return true;
        }
        // The archive is expected in the cache folder under the name from contentsInfo and is
        // extracted into Env.StoragePath.
        string zipFile = string.Format("{0}/{1}", Env.CachePath, MstData.contentsInfo.Name);
        switch (m_phase)
        {
        case ePhase.contents_install:
        default:
            progressBar.gameObject.SetActive(true);
            progressBar.Max = 1.0f;
            progressBar.Value = 0;
            loadingText.gameObject.SetActive(true);
            string from = zipFile;
            Logger.Log(string.Format("install from {0}", from));
            m_phase = ePhase.contents_installing;
            StartCoroutine(Calrivio.Zip.Extract(
                from, 
                Env.StoragePath,
                (status, file, num, max) => {
                    // Status 1 starts, 2 reports num of max (e.g. 30 of 120 gives
                    // "installing...25%"), 3 finishes and moves the phase to installed.
                    switch (status)
                    {
                    case 1:
                        loadingText.text = string.Format("installing...0%");
                        break;
                    case 2:
                        progressBar.Max   = max;
                        progressBar.Value = num;
                        loadingText.text  = string.Format("installing...{0}%", (num * 100) / max);
                        break;
                    case 3:
                        m_phase = ePhase.contents_installed;
                        progressBar.Value = progressBar.Max;
                        loadingText.text = string.Format("installing...100%");
                        break;
                    }
                }
            ));
            break;

        case ePhase.contents_installing:
            break;

        case ePhase.contents_installed:
            // The downloaded archive is removed after extraction so it is not left in the cache.
            if (System.IO.File.Exists(zipFile))
            {
                System.IO.File.Delete(zipFile);
            }
            progressBar.gameObject.SetActive(false);
            loadingText.gameObject.SetActive(false);
            updateInfoText.gameObject.SetActive(false);
            return true;
        }
        return false;
    }

    bool authorization()
    {
        switch (m_phase)
        {
        case ePhase.auth_create:
        default:
            // A PlayerID of 0 means no player exists yet, so one is created first; on success its
            // ID is stored and the first tutorial step is recorded before logging in.
            if (Env.PlayerID == 0)
            {
                m_phase = ePhase.auth_wait;
                UsrData.playerCreate((int status, object data, object usr_data) => {
                    if (status == 1)
                    {
                        Env.PlayerID = UsrData.Status.PlayerID;
                        UsrData.tutolialStep(0, 1);
                        m_phase = ePhase.auth_login;
                    } else {
                        m_phase = ePhase.auth_error;
                    }
                });
            }
            else
            {
                m_phase = ePhase.auth_login;
            }
            break;

        case ePhase.auth_wait:
            break;

        case ePhase.auth_login:
            m_phase = ePhase.auth_wait;
            // A status of 1 with a true data value is success; anything else goes to the error
            // phase.
            UsrData.playerLogin((int status, object data, object usr_data) =>
            {
                if (status == 1)
                {
                    bool result = (bool)data;
                    m_phase = result ? ePhase.auth_ok : ePhase.auth_error;
                }
                else
                {
                    m_phase = ePhase.auth_error;
                }
            });
            break;

        case ePhase.auth_error:
            // The only call to updateControl in this class, so touch input reaches Controls while
            // the failure dialog is open.
            updateControl();
            if (loginFailDialog == null)
            {
                loginFailDialog = dialog.showOk(dialogOk, MstData.LibraryTextData["dt5002"]);
            }
            else if (loginFailDialog != null && loginFailDialog.isEnd)
            {
                loginFailDialog.destroy();
                loginFailDialog = null;
                // After the dialog closes, PlayerID is cleared, so the retry creates a new player
                // rather than logging in again with the old ID.
                Env.PlayerID = 0;
                m_phase = ePhase.auth_create;
            }
            break;

        case ePhase.auth_ok:
            return true;
        }
        return false;
    }

    bool masterDataLoad()
    {
        switch (m_phase)
        {
        case ePhase.mstdata_load:
        default:
            m_phase = ePhase.mstdata_loading;
            // Completion is detected by polling MstData.IsReady, not by the coroutine ending.
            StartCoroutine(MstData.loadAllResource());
            break;

        case ePhase.mstdata_loading:
            if (MstData.IsReady)
            {
                m_phase = ePhase.mstdata_loaded;
                return true;
            }
            break;

        case ePhase.mstdata_loaded:
            return true;
        }
        return false;
    }

    bool userDataLoad()
    {
        switch (m_phase)
        {
        case ePhase.usrdata_load:
        default:
            // The phase moves to loaded only when the callback runs, whatever its status.
            StartCoroutine(UsrData.loadSyncResource((int status, object result, object usr_data) => {
                m_phase = ePhase.usrdata_loaded;
            }));
            m_phase = ePhase.usrdata_loading;
            break;

        case ePhase.usrdata_loading:
            break;

        case ePhase.usrdata_loaded:
            return true;
        }
        return false;
    }

    bool commonLoad()
    {
        switch (m_phase)
        {
        case ePhase.common_load:
        default:
            m_phase = ePhase.common_loading;
            // commonLoading finishes after one frame, so this step completes without waiting for
            // the RuntimeData.loadResource coroutine started below.
            StartCoroutine(commonLoading());
            RuntimeData.requestLoadBundle("EFFECTS");
            RuntimeData.requestLoadSE();
            StartCoroutine(RuntimeData.loadResource());
            break;

        case ePhase.common_loading:
            break;

        case ePhase.common_loaded:
            return true;
        }
        return false;
    }

    IEnumerator commonLoading()
    {
        yield return null;
        m_phase = ePhase.common_loaded;
    }

    //FiveRocks
    bool commonInit()
    {
        FiveRocks.OnPlacementContentNone += OnPlacementContentNone;
        FiveRocks.OnPlacementContentReady += OnPlacementContentReady;
        FiveRocks.OnPlacementContentShow += OnPlacementContentShow;
        FiveRocks.OnPlacementContentClose += OnPlacementContentClose;
        FiveRocks.OnPlacementContentClick += OnPlacementContentClick;
        FiveRocks.OnPlacementContentDismiss += OnPlacementContentDismiss;
        FiveRocks.SetAppDataVersion(MstData.LibraryAsset.VersionString);
        FiveRocks.SetUserCohortVariable(1, "DemoUser");
        return true;
    }

    void OnPlacementContentNone(string placement) {
        ShowMessage("FiveRocks.OnPlacementContentNone({0})", placement);
    }
    
    void OnPlacementContentReady(string placement) {
        ShowMessage("FiveRocks.OnPlacementContentReady({0})", placement);
    }
    
    void OnPlacementContentShow(string placement) {
        ShowMessage("FiveRocks.OnPlacementContentShow({0})", placement);
    }
    
    void OnPlacementContentClose(string placement) {
    }
    
    /// <summary>
    /// Click and dismiss both forward any action request to this object, which ends up in
    /// OnPurchaseRequest or OnRewardRequest.
    /// </summary>
    void OnPlacementContentClick(string placement, FiveRocksActionRequest actionRequest) {
        if (actionRequest != null) actionRequest.DispatchTo(this);
    }
    
    void OnPlacementContentDismiss(string placement, FiveRocksActionRequest actionRequest) {
        if (actionRequest != null) actionRequest.DispatchTo(this);
    }
    
    // FiveRocksActionRequestHandler methods
    
    public void OnPurchaseRequest(string campaignId, string productId) {
        ShowMessage("FiveRocks.OnPurchaseRequest(campaignId={0}, productId={1})", campaignId, productId);
    }
    
    public void OnRewardRequest(string id, string name, int quantity, string token) {
        ShowMessage("FiveRocks.OnRewardRequest(id={0}, name={1}, quantity={2}, token={3})", id, name, quantity, token);
    }
    
    /// <summary>
    /// Formats the message, shows it as an on-screen toast and writes it to the log.
    /// </summary>
    void ShowMessage(string format, params object[] args) {
        string message = string.Format(format, args);
        GUIToast.Add(message);
        Logger.Log(message);
    }

    /// <summary>
    /// Loads the scene additively with activation held back; Unity stops progress at 0.9 in that
    /// case, which is the ready signal. One frame later the old name is pushed on sceneStack when
    /// requested, the HUD settings are saved into backSettings and activation is released.
    /// </summary>
    bool sceneChange(FlowReq req)
    {
        var sceneReq = req as FlowReq_Scene;

        switch (m_phase)
        {
        case ePhase.scene_load:
        default:
            sceneReq.nextSceneOpe               = Application.LoadLevelAdditiveAsync(sceneReq.scene_name);
            sceneReq.nextSceneOpe.allowSceneActivation = false;
            m_phase                     = ePhase.scene_loading;
            break;

        case ePhase.scene_loading:
            if (sceneReq.nextSceneOpe.progress >= 0.9f)
            {
                m_phase = ePhase.scene_loaded;
            }
            break;

        case ePhase.scene_loaded:
            m_phase = ePhase.scene_start;
            break;

        case ePhase.scene_start:
            // No push happens when there is no current scene name, as at the first scene after
            // startup.
            if (sceneReq.push && !string.IsNullOrEmpty(currenSceneName))
            {
                if (currenSceneName != dollstatusSceneName && currenSceneName != partySetSceneName)
                {
                    sceneStack.Push(currenSceneName);
                }
            }
            backSettings = settings;
            currenSceneName = sceneReq.scene_name;
            sceneReq.nextSceneOpe.allowSceneActivation = true;
            m_phase = ePhase._none_;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Starts the body fade-out on the first call and completes once the fader is covered or at
    /// rest.
    /// </summary>
    bool sceneFadeout(FlowReq req)
    {
        switch (m_phase)
        {
        default:
            bodyFader.fadeOut();
            m_phase = ePhase.scene_fadeout;
            break;

        case ePhase.scene_fadeout:
            if (bodyFader.isCoverd || bodyFader.isStay)
            {
                m_phase = ePhase._none_;
                return true;
            }
            break;
        }
        return false;
    }
    
    /// <summary>
    /// Closes any top menu and resets the current scene's state, then picks the target: the
    /// popped-up scene if there is one, otherwise the top of sceneStack, otherwise ui_home. Each
    /// case queues a fade-out followed by the move.
    /// </summary>
    public virtual void fadeToBack()
    {
        if (m_topMenu != null)
        {
            shortcutBar.selected = ShortcutBar.eItem.none;
            m_topMenu.hide();
            m_topMenu		= null;
            currenTopMenu	= null;
            shortcutBar.selected = ShortcutBar.eItem.none;
        }
        if (currentScene != null)
        {
            currentScene._state_none();
        }

        if (backScene != null)
        {
            commonButtons.hide();
            flowQue.Enqueue(new FlowReq(eFlow.scene_fadeout));
            flowQue.Enqueue(new FlowReq(eFlow.scene_pop));
        }
        else if (sceneStack.Count > 0)
        {
            commonButtons.hide();
            var backSceneName = sceneStack.Pop();
            Logger.Log(string.Format("ui_root.fadeToBack({0})", backSceneName));
            flowQue.Enqueue(new FlowReq(eFlow.scene_fadeout));
            flowQue.Enqueue(new FlowReq_Scene(backSceneName, false));
        }
        else
        {
            commonButtons.hide();
            Logger.Log(string.Format("ui_root.fadeToBack(null)"));
            flowQue.Enqueue(new FlowReq(eFlow.scene_fadeout));
            flowQue.Enqueue(new FlowReq_Scene("ui_home", false));
        }
    }

    /// <summary>
    /// Clears any top menu and popped-up scene, then queues a fade-out and the load of nextScene;
    /// push decides whether the current scene goes on sceneStack.
    /// </summary>
    public virtual void fadeToEnd(string nextScene, bool push)
    {
        if (m_topMenu != null)
        {
            shortcutBar.selected = ShortcutBar.eItem.none;
            m_topMenu.hide();
            m_topMenu		= null;
            currenTopMenu	= null;
            shortcutBar.selected = ShortcutBar.eItem.none;
        }
        if (currentScene != null)
        {
            currentScene._state_none();
        }
        if (backScene != null)
        {
            Destroy(backScene.gameObject);
            backScene = null;
        }
        commonButtons.hide();
        flowQue.Enqueue(new FlowReq(eFlow.scene_fadeout));
        flowQue.Enqueue(new FlowReq_Scene(nextScene, push));
    }
    
    /// <summary>
    /// With two strings, C# picks this overload over the params one. Does nothing (beyond closing
    /// the top menu) when nextScene is already current; otherwise the back stack is replaced by the
    /// single name backScene.
    /// </summary>
    public virtual void fadeToEnd(string nextScene, string backScene)
    {
        if (m_topMenu != null)
        {
            shortcutBar.selected = ShortcutBar.eItem.none;
            m_topMenu.hide();
            m_topMenu		= null;
            currenTopMenu	= null;
            shortcutBar.selected = ShortcutBar.eItem.none;
        }

        if (currenSceneName == nextScene)
        {
            return;
        }

        if (currentScene != null)
        {
            currentScene._state_none();
        }
        if (this.backScene != null)
        {
            Destroy(this.backScene.gameObject);
            this.backScene = null;
        }
        commonButtons.hide();
        Logger.Log(string.Format("ui_root.fadeToEnd({0})", nextScene));
        sceneStack.Clear();
        // Here backScene is the string parameter, not the field cleared just above.
        sceneStack.Push(backScene);
        flowQue.Enqueue(new FlowReq(eFlow.scene_fadeout));
        flowQue.Enqueue(new FlowReq_Scene(nextScene, false));
    }
    
    /// <summary>
    /// Back scenes are pushed in array order, so the last one is popped first: fadeToEnd("a",
    /// "ui_home", "list") returns to "list", then "ui_home".
    /// </summary>
    public virtual void fadeToEnd(string nextScene, params string[] backScenes)
    {
        if (m_topMenu != null)
        {
            shortcutBar.selected = ShortcutBar.eItem.none;
            m_topMenu.hide();
            m_topMenu		= null;
            currenTopMenu	= null;
            shortcutBar.selected = ShortcutBar.eItem.none;
        }
        if (currentScene != null)
        {
            currentScene._state_none();
        }
        if (backScene != null)
        {
            Destroy(backScene.gameObject);
            backScene = null;
        }
        commonButtons.hide();
        Logger.Log(string.Format("ui_root.fadeToEnd({0})", nextScene));
        sceneStack.Clear();
        for(int i=0; i<backScenes.Length; i++)
        {
            sceneStack.Push(backScenes[i]);
        }
        flowQue.Enqueue(new FlowReq(eFlow.scene_fadeout));
        flowQue.Enqueue(new FlowReq_Scene(nextScene, false));
    }

    /// <summary>
    /// Same as fadeToEnd(string, bool) but calls _state_none on currentScene unconditionally, so it
    /// needs a current scene.
    /// </summary>
    public virtual void fadeToEnd2(string nextScene, bool push)
    {
        if (m_topMenu != null)
        {
            shortcutBar.selected = ShortcutBar.eItem.none;
            m_topMenu.hide();
            m_topMenu		= null;
            currenTopMenu	= null;
            shortcutBar.selected = ShortcutBar.eItem.none;
        }
        currentScene._state_none();
        if (backScene != null)
        {
            Destroy(backScene.gameObject);
            backScene = null;
        }
        commonButtons.hide();
        flowQue.Enqueue(new FlowReq(eFlow.scene_fadeout));
        flowQue.Enqueue(new FlowReq_Scene(nextScene, push));
    }

    /// <summary>
    /// Pushes in argument order, so the last name given is the first one back navigation goes to.
    /// </summary>
    public void setSceneStack(params string[] backScenes)
    {
        sceneStack.Clear();
        for(int i=0; i<backScenes.Length;i++)
        {
            sceneStack.Push(backScenes[i]);
        }
    }

    public void clearSceneStack()
    {
        sceneStack.Clear();
    }

    public void disableAll()
    {
        // Uses the serialized fields directly; all five must be assigned in the inspector.
        m_headerBar.gameObject.SetActive(false);
        m_shortcutBar.gameObject.SetActive(false);
        m_telopBar.gameObject.SetActive(false);
        m_commonButtons.gameObject.SetActive(false);
        m_backgroundSprite.gameObject.SetActive(false);
    }

    public void enableAll()
    {
        m_headerBar.gameObject.SetActive(true);
        m_shortcutBar.gameObject.SetActive(true);
        m_telopBar.gameObject.SetActive(true);
        m_commonButtons.gameObject.SetActive(true);
        m_backgroundSprite.gameObject.SetActive(true);
    }

    public void dispShortcutBar()
    {
        m_shortcutBar.gameObject.SetActive(true);
    }

    public void setUiQuestFlag(bool value)
    {
        ui_quest_flag = value;
    }

    public bool getUiQuestFlag()
    {
        return ui_quest_flag;
    }

    /// <summary>
    /// Like enableAll but leaves the telop bar as it is.
    /// </summary>
    public void enableTutorial()
    {
        m_headerBar.gameObject.SetActive(true);
        m_shortcutBar.gameObject.SetActive(true);
        m_commonButtons.gameObject.SetActive(true);
        m_backgroundSprite.gameObject.SetActive(true);
    }

    public void headerBarOff()
    {
        m_headerBar.gameObject.SetActive(false);
    }

    public void telopBarOff()
    {
        m_telopBar.gameObject.SetActive(false);
    }

    /// <summary>
    /// Records which HUD parts are active; the common buttons' state and back button state are
    /// recorded only when the buttons are active.
    /// </summary>
    public void HUD_save()
    {
        var save = new Dictionary<string, object>();

        save.Add("m_headerBar", m_headerBar.gameObject.activeSelf);
        save.Add("m_shortcutBar", m_shortcutBar.gameObject.activeSelf);
        save.Add("m_telopBar", m_telopBar.gameObject.activeSelf);
        save.Add("m_commonButtons-activeSelf", m_commonButtons.gameObject.activeSelf);
        if (m_commonButtons.gameObject.activeSelf)
        {
            save.Add("m_commonButtons", m_commonButtons.state);
            save.Add("m_backButtons", m_commonButtons.backButton.state);
        }
        m_HUD_save = save;
    }

    /// <summary>
    /// Needs HUD_save to have run first; it reapplies only the keys that were stored, so button
    /// states are left alone when the buttons were inactive at save time.
    /// </summary>
    public void HUD_restore()
    {
        foreach (var pair in m_HUD_save)
        {
            switch (pair.Key)
            {
            case "m_headerBar":
                m_headerBar.gameObject.SetActive((bool)pair.Value);
                break;
            case "m_shortcutBar":
                m_shortcutBar.gameObject.SetActive((bool)pair.Value);
                break;
            case "m_telopBar":
                m_telopBar.gameObject.SetActive((bool)pair.Value);
                break;
            case "m_commonButtons-activeSelf":
                m_commonButtons.gameObject.SetActive((bool)pair.Value);
                break;
            case "m_commonButtons":
                m_commonButtons.show((commonButtons.eState)(int)pair.Value);
                break;
            case "m_backButtons":
                m_commonButtons.backButton.state = (int)pair.Value;
                break;
            }
        }
    }

    public Settings settings
    {
        get
        {
            // Every read builds a new snapshot; changing the returned object does not touch the
            // HUD.
            return new Settings()
            {
                headerBar               = m_headerBar.gameObject.activeSelf,
                shortcutBar             = m_shortcutBar.gameObject.activeSelf,
                telopBar                = m_telopBar.gameObject.activeSelf,
                commonButtons          = m_commonButtons.gameObject.activeSelf,
                commonButtons_state    = m_commonButtons.state,
                backgroundSprite        = m_backgroundSprite.gameObject.activeSelf
            };
        }
        set
        {
            m_headerBar.gameObject.SetActive(value.headerBar);
            m_shortcutBar.gameObject.SetActive(value.shortcutBar);
            m_telopBar.gameObject.SetActive(value.telopBar);
            // When the buttons should be shown only their state is set, with no SetActive(true);
            // when they should be hidden they are deactivated.
            if (value.commonButtons)
            {
                m_commonButtons.state = value.commonButtons_state;
            }
            else
            {
                m_commonButtons.gameObject.SetActive(value.commonButtons);
            }
            m_backgroundSprite.gameObject.SetActive(value.backgroundSprite);
        }
    }

    /// <summary>
    /// Installs a newly loaded scene as current. The previous one is destroyed, unless
    /// SceneDestroyPass requested holding it, in which case it becomes holdScene and is destroyed
    /// on the next activate. currenSceneName is filled from the scene only if sceneChange has not
    /// set it already.
    /// </summary>
    public void activate(SceneBase scene)
    {
        if (currentScene != null)
        {
            if (holdScene != null)
            {
                holdScene.dispose();
                Destroy(holdScene.gameObject);
            }
            if (holdSceneFlag)
            {
                holdSceneFlag = false;
                holdScene     = currentScene;
            }
            else
            {
                currentScene.dispose();
                Destroy(currentScene.gameObject);
            }
        }
        if (string.IsNullOrEmpty(currenSceneName))
        {
            currenSceneName = scene.name;
        }
        currentScene = scene;
        currentScene.onFocus(true);
    }

    /// <summary>
    /// Shows scene on top of the current one without destroying it; the old scene loses focus and
    /// is kept in backScene until scene_pop.
    /// </summary>
    public void popup(SceneBase scene)
    {
        backScene = currentScene;
        if (backScene != null)
        {
            backScene.onFocus(false);
        }
        currentScene = scene;
        currentScene.onFocus(true);
    }

    /// <summary>
    /// The HUD is hidden now; the data release and level reload happen when Update reaches the
    /// queued request.
    /// </summary>
    internal void restart()
    {
        disableAll();
        flowQue.Enqueue(new FlowReq(eFlow.restart));
    }

    //---------------------

    public void BGM_VOLUME(AudioSource source)
    {
        // Outside voice playback the music is held at setting × 0.5. During playback it drops once
        // to half that, e.g. setting 0.8 gives 0.4 normally and 0.2 while a voice plays, and the
        // timer counts down by the frame time.
        if(cv_active_timer <= 0 )
        {
            if(source.volume != pot.UsrData.LocalSettings.SoundnBgmVolume * base_bgm_vol)
            {
                source.volume = pot.UsrData.LocalSettings.SoundnBgmVolume * base_bgm_vol;
            }
        }
        else
        {
            cv_active_timer -= Time.deltaTime;
            if(cv_active_timer >= 0 )
            {
                // Only halves when the volume is at the full level, so it is not halved again on
                // later frames.
                if(source.volume == pot.UsrData.LocalSettings.SoundnBgmVolume * base_bgm_vol)
                {
                    source.volume = (pot.UsrData.LocalSettings.SoundnBgmVolume * base_bgm_vol) / 2; // 鳴り始めちょっとだけ小さい音に
                }
            }
        }
    }
/*    シナリオ、チュートリアルだよっ */
	public static string	SQ_TAG_NAME(string tag_name, out string chara_number)
	{
		// Splits on '_' and '-', forces the second piece to "6" and rebuilds as
		// first-second_third. Example: "sq_3_010" gives "sq-6_010" with chara_number "6". Pieces
		// after the third are dropped, and fewer than three pieces give "error" for both results.
		var pieces = new List<string>();
		var buffer = new System.Text.StringBuilder();
		foreach (var c in tag_name)
		{
			if (c == '_' || c == '-')
			{
				pieces.Add(buffer.ToString());
				buffer.Length = 0;
			}
			else
			{
				buffer.Append(c);
			}
		}
		pieces.Add(buffer.ToString());
		if (pieces.Count < 3)
		{
			chara_number = "error";
			return "error";
		}
		pieces[1] = "6";//ペト子固定
		chara_number = pieces[1];
		return string.Format("{0}-{1}_{2}", pieces[0], pieces[1], pieces[2]);
	}

/** SQで使われています */
	public float SQ_VOICE(string cv_name)
	{
	    var chara_number = string.Empty;
		cv_name = SQ_TAG_NAME(cv_name, out chara_number);
		var clip = RuntimeData.GetVoice(cv_name);
		audioSourceVoice.volume = UsrData.LocalSettings.SoundVoiceVolume;

		if (clip != null)
		{
            // The ducking timer is only extended, never shortened, so overlapping voices keep the
            // music lowered until the longest finishes.
            if (cv_active_timer < clip.length)
            {
                cv_active_timer = clip.length;
            }
            audioSourceVoice.PlayOneShot(clip);
			return clip.length;
		}
		else
		{
	       // A bundle-loaded voice replaces the source's clip and does not set cv_active_timer, so
	       // the music is not lowered for it.
	       StartCoroutine(loadAndPlayVoiceBundles(audioSourceVoice, cv_name));
		}

		return 0;
	}

	/// <summary>
	/// Same as SQ_VOICE but uses cv_name as given, without the tag rewrite.
	/// </summary>
	public float VOICE(string cv_name)			/** scn_effectから使用中 */
	{
		var clip = RuntimeData.GetVoice(cv_name);
		audioSourceVoice.volume = UsrData.LocalSettings.SoundVoiceVolume;

		if (clip != null)
		{
            if (cv_active_timer < clip.length)
            {
                cv_active_timer = clip.length;
            }
            audioSourceVoice.PlayOneShot(clip);
			return clip.length;
		}
		else
		{
		   StartCoroutine(loadAndPlayVoiceBundles(audioSourceVoice, cv_name));
		}

		return 0;
	}
	
	private IEnumerator playVoice(string res_name)
	{
		yield return null;
		var	clip = (AudioClip)Resources.Load(res_name);
		cv_clip = clip;
		if (clip != null)
		{
            if (cv_active_timer < cv_clip.length)
            {
                cv_active_timer = cv_clip.length;
            }
			audioSourceVoice.PlayOneShot(clip);
		}
		else
		{
			Logger.Log(string.Format("playVoice({0}):error", res_name));
		}
		yield break;
	}
	
	private IEnumerator loadAndPlayVoiceBundles(AudioSource source, string res_name)
	{
        // Names missing from the asset library load nothing and play nothing.
        if (MstData.LibraryAsset.contains(res_name))
        {
            var www = new WWW(pot.Env.ContentsPath + "/" + MstData.LibraryAsset[res_name]);
            yield return www;
            if (!string.IsNullOrEmpty(www.error)) {
                Logger.Log(string.Format("error:{0}\n{1}", res_name, www.error));
            }
            var clip = www.assetBundle.mainAsset as AudioClip;
            // Unloading with false frees the bundle but keeps the clip that was taken from it.
            www.assetBundle.Unload(false);
            www.Dispose();
            if (clip != null)
            {
                source.clip = clip;
                source.Play();
                source.volume = UsrData.LocalSettings.SoundVoiceVolume;
            }
            else
            {
                source.Stop();
                source.clip = null;
                Logger.Log(string.Format("loadAndPlayVoice({0}):error", res_name));
            }
            yield break;
        }
	}

//----------

	public void SE(string se_name)
	{
		var clip = RuntimeData.GetSE(se_name);
		audioSourceSe.volume = UsrData.LocalSettings.SoundSeVolume;
		if (clip != null)
		{
			audioSourceSe.PlayOneShot(clip);
		}
		else
		{
			audioSourceSe.PlayOneShot(Resources.Load(se_directory + se_name) as AudioClip);
		}
	}

	private static string	se_directory = "sound/SE/";

//----------

	public void BGM_stop()
	{
		if (audioSourceBgm.isPlaying)
		{
			// Clearing currentBgm lets a later BGM call with the same name start that track again.
			currentBgm = null;
			audioSourceBgm.Stop();
		}
	}

	public void BGM_play()
	{
		if (!audioSourceBgm.isPlaying)
		{
			audioSourceBgm.Play();
		}
	}

	public void BGM_pause()
	{
		if (audioSourceBgm.isPlaying)
		{
			audioSourceBgm.Pause();
		}
	}

	/// <summary>
	/// Calls with the name already playing are ignored; a new name is recorded at once, before its
	/// bundle has loaded.
	/// </summary>
	public void BGM(string bgm_name)
	{
        if (currentBgm != bgm_name)
        {
            currentBgm = bgm_name;

            StartCoroutine(loadAndPlayBgmBundles(audioSourceBgm, bgm_name));
        }
	}

	private IEnumerator loadAndPlayBgm(AudioSource source, string res_name)
	{
		yield return null;

		var	clip = (AudioClip)Resources.Load(res_name);
		if (clip != null)
		{
			Logger.Log(string.Format("loadAndPlayBgm({0}):ok", clip.name));
			source.clip = clip;
			source.Play();
			source.volume = UsrData.LocalSettings.SoundnBgmVolume * base_bgm_vol;
		}
		else
		{
			source.Stop();
			source.clip = null;
			Logger.Log(string.Format("loadAndPlayBgm({0}):error", res_name));
		}
		yield break;
	}
	
	private IEnumerator loadAndPlayBgmBundles(AudioSource source, string res_name)
	{
        if (MstData.LibraryAsset.contains(res_name))
        {
			var www = new WWW(pot.Env.ContentsPath + "/" + MstData.LibraryAsset[res_name]);
			yield return www;
			if (!string.IsNullOrEmpty(www.error)) {
				Logger.Log(string.Format("error:{0}\n{1}", res_name, www.error));
				www.Dispose();
				// The stop is skipped when another BGM call has changed currentBgm while this one
				// was loading, so a later track is not cut off.
				if (currentBgm == res_name)
				{
					currentBgm = null;
					source.Stop();
					source.clip = null;
				}
				yield break;
			}
			var clip = www.assetBundle.mainAsset as AudioClip;
			www.assetBundle.Unload(false);
			www.Dispose();
			if (clip != null)
			{
				source.clip = clip;
				source.Play();
				source.volume = UsrData.LocalSettings.SoundnBgmVolume * base_bgm_vol;
			}
			else
			{
				source.Stop();
				source.clip = null;
				Logger.Log(string.Format("loadAndPlayBgm({0}):error", res_name));
			}
			yield break;
		}
	}

	/// <summary>
	/// An open top menu is closed first and consumes the tap; otherwise the tap goes to the current
	/// scene, but only while no flow step is running.
	/// </summary>
	private void backButtonTaped(Control sender, int id, int status)									// backScene : 元の選択画面に戻る
	{
        //topmenu(ステータス、アイテム、装備、…)表示中でのback ボタン
        if (m_topMenu != null)
        {
            shortcutBar.selected = ShortcutBar.eItem.none;
            m_topMenu.hide();
            m_topMenu		= null;
            currenTopMenu	= null;
            shortcutBar.selected = ShortcutBar.eItem.none;
			return;
		}
        if (m_flow == eFlow.idle && currentScene != null)
        {
	        currentScene.onBackTaped();
		}
    }

    /// <summary>
    /// Handles shortcut bar picks. Home and summon replace the scene with a back stack holding only
    /// ui_home; any other value toggles a top menu. During the tutorial only the listed step
    /// combinations are allowed.
    /// </summary>
    private void shortcutBar_onSelect(object sender, string value)										// ui_home, 部屋選択, 編成, 魔法, ツール
    {
        bool result = false;
        isTutorialTap = false;
        // Outside the tutorial any open top menu closes before the pick is handled; during the
        // tutorial it stays open.
        if (!(pot.UsrData.LocalSettings.isTutorial) && m_topMenu != null)
        {
            m_topMenu.hide();
            m_topMenu		= null;
        }

        if (m_flow == eFlow.idle)
        {
            switch(value)
            {
            case "ui_home":
            case "ui_summon":
            {
                    // During the tutorial, result true blocks the selection. Only the listed step
                    // combinations go through, and they set isTutorialTap; at step 7 the home ends
                    // the tutorial. Outside the tutorial, result stays false and everything goes
                    // through.
                    if (pot.UsrData.LocalSettings.isTutorial && pot.UsrData.LocalSettings.TutorialStep == 6
                                                             && pot.UsrData.LocalSettings.TutorialSubStep == 6
                                                             && value == "ui_summon")
                    {
                        result = false;
                        isTutorialTap = true;
                        pot.UsrData.LocalSettings.TutorialStep2 = 2;
                    }
                    else if (pot.UsrData.LocalSettings.isTutorial && pot.UsrData.LocalSettings.TutorialStep == 7
                                                                  && value == "ui_home")
                    {
                        pot.UsrData.tutolialStep(8);
                    }
                    else if (pot.UsrData.LocalSettings.isTutorial)
                    {
                        result = true;
                    }

                    // Picking the scene already shown does nothing but clear the bar's selection.
                    if (currenSceneName != value && !result)
				    {
					    sceneStack.Clear();
					    sceneStack.Push("ui_home");		//サモンでロビーに戻ってきたときはbackからとばしたい		2014/11/12
					    if (value == "ui_summon")
					    {
						    instance.gachaPos = -1;
					    }
					    fadeToEnd(value, false);
				    }
				    shortcutBar.selected = ShortcutBar.eItem.none;
            }
			    break;
            default:
                    // ステータスボタンをおしたとき
                    if (pot.UsrData.LocalSettings.isTutorial && pot.UsrData.LocalSettings.TutorialStep == 3
                                                             && pot.UsrData.LocalSettings.TutorialStep2 == 1
                                                             && pot.UsrData.LocalSettings.TutorialSubStep == 8
                                                             && value == "ui_topmenu_puppet")
                    {
                        result = false;
                        isTutorialTap = true;
                        pot.UsrData.LocalSettings.TutorialSubStep = 11;
                    }
                    // ステータスのシーンを2回押して開いたとき
                    else if (pot.UsrData.LocalSettings.isTutorial && pot.UsrData.LocalSettings.TutorialStep == 3
                                                                  && pot.UsrData.LocalSettings.TutorialStep2 == 4 
                                                                  && pot.UsrData.LocalSettings.TutorialSubStep == 105
                                                                  && value == "ui_topmenu_puppet")
                    {
                        result = false;
                        isTutorialTap = true;
                    }
                    // リストを開いたのちに時計ボタンを押したとき
                    else if (pot.UsrData.LocalSettings.isTutorial && pot.UsrData.LocalSettings.TutorialStep == 4
                                                                  && pot.UsrData.LocalSettings.TutorialStep2 == 1
                                                                  && pot.UsrData.LocalSettings.TutorialSubStep == 7
                                                                  && value == "ui_topmenu_battle")
                    {
                        result = false;
                        isTutorialTap = true;
                    }
                    else if (pot.UsrData.LocalSettings.isTutorial)
                    {
                        result = true;
                    }

                    // Picking the menu that is already open closes the selection instead, as does
                    // a pick blocked by the tutorial.
                    if (currenTopMenu != value && !result)
				    {
                    lockMenu();
				    showMenu(value);
				    }
				    else
				    {
					currenTopMenu = null;
                    shortcutBar.selected = ShortcutBar.eItem.none;
				    }
                break;
            }
        }
    }

    /// <summary>
    /// Closes any open menu, records the name and loads the menu scene additively; m_topMenu itself
    /// is assigned through the topMenu setter.
    /// </summary>
    public void showMenu(string sceneName)
    {
        hideMenu();
        currenTopMenu = sceneName;
        Application.LoadLevelAdditive(sceneName);
    }

    public void showMenu(string sceneName, ApiService.API_EVENT closeEvent)
    {
        hideMenu();
        currenTopMenu = sceneName;
        Application.LoadLevelAdditive(sceneName);
    }

    public string CurrenTopMenu
    {
        get { return currenTopMenu; }
    }
    /// <summary>
    /// currenTopMenu is cleared only when a menu object exists.
    /// </summary>
    public void hideMenu()
    {
        if (m_topMenu != null)
        {
            m_topMenu.hide();
            m_topMenu = null;
            currenTopMenu = null;
        }
    }

    // Application Events
    void OnApplicationPause(bool pause)
    {
        // On pause the API is suspended and a stamina reminder is scheduled; on resume the API
        // resumes, reminders are cancelled and server time is requested again.
        if (pause)
        {
            ApiService.suspend();
            setNotification();
        }
        else
        {
			ApiService.resume();
            appLocalNotification.cancelAll();
            pot.UsrData.getServerTime();
        }
    }
    
    IEnumerator OnApplicationQuit()
    {
        ApiService.logout();
        setNotification();
        yield return new WaitForSeconds(1.0f);
    }
    
    // Notifications
    void setNotification()
    {
        // Existing reminders are cancelled first so only one is pending; a reminder is set only
        // when the stamina recovery time is still in the future.
        appLocalNotification.cancelAll();
        var date = pot.UsrData.Status.staminaDateTime;
        if (date > GetNowTime())
        {
            Logger.Log(date);
            appLocalNotification.set(date, "スタミナが回復しました！");
        }
    }
    
    public TopMenuScene topMenu
    {
        get { return m_topMenu; }
        set { m_topMenu = value; }
    }
    
    public void unlockMenu()
    {
        m_lockMenu = false;
    }
    
    public void lockMenu()
    {
        m_lockMenu = true;
    }
    
    public void showUrl(string url, string title)
    {
        if (m_topMenu != null)
        {
            shortcutBar.selected = ShortcutBar.eItem.none;
            m_topMenu.hide();
            m_topMenu		= null;
            currenTopMenu	= null;
            shortcutBar.selected = ShortcutBar.eItem.none;
        }
        // The returned web view is polled in Update and destroyed once it reports it has ended.
        webviewObj = webview.showUrl(webviewDialog, url, title);
    }
    public void showUrl(string url, string title, bool hideMenu)
    {
        if (hideMenu)
        {
            if (m_topMenu != null)
            {
                shortcutBar.selected = ShortcutBar.eItem.none;
                m_topMenu.hide();
                m_topMenu		= null;
                currenTopMenu	= null;
                shortcutBar.selected = ShortcutBar.eItem.none;
            }
        }
        webviewObj = webview.showUrl(webviewDialog, url, title);
    }

    public void createTapEffect(Vector3 pos)
    {
        GameObject gObj = Instantiate(tapEffect) as GameObject;
        gObj.transform.parent = this.transform;
        gObj.transform.localPosition = pos;
        // The string form of AddComponent attaches the script by its class name.
        gObj.AddComponent("EffectSelf"); // 動的にスクリプトをアタッチ
    }

    //スキップ動画が再生されてる間はエフェクトが消えないようにする
    public void SceneDestroyPass()
    {
        holdSceneFlag = true;
        fade_pass = true;
    }

    /// <summary>
    /// Seconds from the server; 0 means none has been received and GetNowTime falls back to the
    /// device clock.
    /// </summary>
    private long serverUnixTime;    // 秒
    private System.DateTime setTime;
    
    public void SetServerTime(long time)
    {
        serverUnixTime = time;
        setTime = System.DateTime.Now;    
    }

    /// <summary>
    /// The base is nine hours after the Unix epoch, so times built from server seconds carry that
    /// offset.
    /// </summary>
    private static readonly System.DateTime UNIX_EPOCH = new System.DateTime(1970, 1, 1, 9, 0, 0, 0);
    
    /// <summary>
    /// Server seconds plus the device time elapsed since SetServerTime. Example: serverUnixTime
    /// 1000 set 30 seconds ago gives the base plus 1030 seconds.
    /// </summary>
    public System.DateTime GetNowTime()
    {
        if (serverUnixTime != 0)
        {
            var dt = UNIX_EPOCH.AddSeconds(serverUnixTime);
            var passedTime = System.DateTime.Now - setTime;
            var currentServerTime = dt.Add(passedTime);
            return currentServerTime;
        }
        else
        {
            return System.DateTime.Now;    
        }
    }
    
    // Control関連ここか

    private Control focusedControl;
    private Vector2	lastPos = Vector2.zero;
    
    bool b_hold = false;
    float f_hold_time = 0.0f;

    /// <summary>
    /// Dispatches touches to the Control under the finger. Each frame it checks, in this order: a
    /// hold of at least 0.5 s (sent once per press), a tap on the same control, a release (which
    /// always clears focus), a new press (hit test with Physics2D.OverlapPoint) and a move.
    /// </summary>
    protected virtual void updateControl()		// 編集：Update → updateControl に変更
    {
        var cameraComponent = ui_root.instance.controlCamera;
        if (cameraComponent == null) return;

        var curTouch = Touch.Instance;
        
        if (focusedControl != null && b_hold == true)
        {
            f_hold_time += Time.deltaTime;
            // onHolded fires once; b_hold is cleared so it does not repeat until the next press.
            if (f_hold_time >= 0.5f)
            {
                Vector2 currentPos = curTouch.getPosition(0);
                currentPos = cameraComponent.ScreenToWorldPoint(new Vector3(currentPos.x, currentPos.y, -100));
                Vector2 moved = currentPos - lastPos;
                
                focusedControl.onHolded(null, currentPos, moved);

                
                b_hold = false;
            }    
        }

        if ((focusedControl != null) && (curTouch.isTaped(0)))
        {
            b_hold = false;
            Vector2 currentPos = curTouch.getPosition(0);
            currentPos = cameraComponent.ScreenToWorldPoint(new Vector3(currentPos.x, currentPos.y, -100));
            Vector2 moved = currentPos - lastPos;
            
            var collider = Physics2D.OverlapPoint(currentPos);
            if (collider != null)
            {
                var control = collider.gameObject.GetComponent<Control>();
                // A tap counts only if the finger is still over the control that was pressed.
                if ((collider != null) && (control == focusedControl))
                {
                    focusedControl.onTaped(null, currentPos, moved);
                }
            }
        }
        
        if (curTouch.isReleased(0))
        {
            b_hold = false;
            Vector2 currentPos = curTouch.getPosition(0);
            currentPos = cameraComponent.ScreenToWorldPoint(new Vector3(currentPos.x, currentPos.y, -100));
            Vector2 moved = currentPos - lastPos;
            if (focusedControl)
            {
                focusedControl.onReleased(null, currentPos, moved);
            }
            focusedControl = null;
        }
        
        if (curTouch.isPressed(0))
        {
            lastPos = cameraComponent.ScreenToWorldPoint(curTouch.getPosition(0));
            var collider = Physics2D.OverlapPoint(lastPos);
            if (collider != null)
            {
                focusedControl = collider.GetComponent<Control>();
                if (focusedControl != null)
                {
                    focusedControl.onPressed(null, lastPos, Vector2.zero);
                    b_hold = true;
                    f_hold_time = 0f;
                }
            }
        }
        
        if ((focusedControl != null) && (curTouch.isMoved(0)))
        {
            b_hold = false;
            Vector2 currentPos = cameraComponent.ScreenToWorldPoint(Touch.Instance.getPosition(0));
            // moved is the change since the previous press or move, and lastPos is advanced so the
            // next move reports only its own change.
            Vector2 moved = currentPos - lastPos;
            if (focusedControl)
            {
                focusedControl.onMoved(null, currentPos, moved);
            }
            lastPos = currentPos;
        }
    }
    
    // Control関連ここまで

    protected Touch m_touch;
    /// <summary>
    /// Set by lockMenu and cleared by unlockMenu; shortcutBar_onSelect locks it before opening a
    /// menu.
    /// </summary>
    bool m_lockMenu;
    TopMenuScene m_topMenu;
    /// <summary>
    /// Non-null while a web view is open; Update uses this to block the quit and date-change
    /// dialogs.
    /// </summary>
    webview webviewObj;

    #region serializedProperty
	//アプリ内設定
	[SerializeField]
	private HeaderBar		m_headerBar;
	[SerializeField]
    private ShortcutBar	    m_shortcutBar;
	[SerializeField]
	private Telop           m_telopBar;
    [SerializeField]
    private commonButtons  m_commonButtons;
	[SerializeField]
	private SpriteRenderer	m_backgroundSprite;
	[SerializeField]
    private Fader           m_topFader;
    [SerializeField]
    private Fader           m_bodyFader;
    [SerializeField]
    private Camera          m_backCamera;
    [SerializeField]
    private Camera          m_bodyCamera;
    [SerializeField]
    private Camera          m_frontCamera;
    	
	//アプリ内設定(音デバイス)
    [SerializeField]
    private AudioSource		m_audioSourceBgm;
	[SerializeField]
	private AudioSource		m_audioSourceSe;
	[SerializeField]
	private AudioSource		m_audioSourceVoice;

    //アプリ内設定(UI)
    [SerializeField]
    private TextMesh		loadingText;
    [SerializeField]
    private TextMesh		updateInfoText;
    [SerializeField]
    private progressBar		progressBar;
    [SerializeField]
    protected GameObject	m_dialogYesNo;
    [SerializeField]
    protected GameObject	m_dialogNoYes;
    [SerializeField]
    protected GameObject	m_dialogOk;
    [SerializeField]
    protected GameObject	webviewDialog;
    [SerializeField]
    protected GameObject	tapEffect;
    #endregion
}
