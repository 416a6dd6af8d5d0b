/*
 * Runs the summon (gacha) menu screen. onRequest starts loading the gacha menu, and onRequesting
 * holds the screen until the menu arrives; onInit and onLoad both read summonMenu.Items, so they
 * rely on that wait. onInit keeps the banners active at the current time, picks one and shows it
 * as a SummonPlate. onUpdate then drives plate rotation, a phase machine for the confirmation
 * dialog, the draw request and the move to the result screen, and removes plates that have
 * finished their close animation. The tutorial region shows step overlays and advances them while
 * the tutorial flag is set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pot;

public class ui_summon : ui_template
{
	/// <summary>
	/// Seconds a settled plate stays before onUpdate advances it to the next character intro page.
	/// </summary>
	const float MOVE_WAIT = 8f;
    
    /// <summary>
    /// Path added to the web base URL; the unit list button can append "#gacha_&lt;id&gt;" to it.
    /// </summary>
    public static string SUMMON_URL = "/menu/summon";
	/// <summary>
	/// When 0 or more at init, picks the banner index (modulo the banner count), then resets to -1
	/// so it applies only once.
	/// </summary>
	public static int open_gacha_page = -1;

	[SerializeField] private GameObject dialog_prefab;
	[SerializeField] private GameObject backGround;
    
    [SerializeField] private GameObject summonPlatePrefab;
	[SerializeField] private GameObject dialogPrefab;
	[SerializeField] private GameObject impossibleDialogPrefab;
	[SerializeField] private GameObject stoneImpossibleDialogPrefab;
	[SerializeField] private CtrlButton leftButton;
	[SerializeField] private CtrlButton rightButton;

	[SerializeField] private TextButton eventButton;
	[SerializeField] private TextButton rareButton;
	[SerializeField] private TextButton normalButton;
	[SerializeField] private TextButton unitListButton;
	[SerializeField] private TextButton playButtonUp;
	[SerializeField] private TextButton playButtonDown;
	[SerializeField] private GameObject buttonSelect;
	[SerializeField] private GameObject eventButtonHighlight;
	[SerializeField] private GameObject rareButtonHighlight;
	[SerializeField] private GameObject normalButtonHighlight;

	[SerializeField] private TextMesh infoText;

	[SerializeField] private  headerNum labelStone;
	[SerializeField] private  headerNum labelTicket;
	[SerializeField] private  headerNum labelCoin;
	[SerializeField] private  headerNum labelGachaPoint;
	[SerializeField] private GameObject illustFrame;

	/// <summary>
	/// Indexed in SetGachaInfo: 0 to 9 for banner 0, 10 to 19 for other banners, 20 for a free
	/// draw, so the array needs at least 21 entries.
	/// </summary>
	[SerializeField] private Sprite[] buttonImage;

    private webview webviewObj = null;

	private SpriteRenderer playButtonUpImage;
	private SpriteRenderer playButtonDownImage;

	private SpriteRenderer illustImage;
	private Vector3 illustOriginPos;
	private float illustOriginHeight;

	/// <summary>
	/// setDialog compares this text to choose the message and unit wording.
	/// </summary>
	private string useItemName = string.Empty;
    /// <summary>
    /// Request type passed to UsrData.gacha: SetGachaInfo sets 3 for free and 1 otherwise, and
    /// TapCheck sets 2 for a multi draw.
    /// </summary>
    private int type = 1;
    private SummonDialog.PointTypes point_type;
    /// <summary>
    /// Number of draws the player can afford, capped at 10; TapCheck sets it to 1 for a single draw
    /// so that the local deduction charges one unit.
    /// </summary>
    private int draw = 0;
    /// <summary>
    /// Cost of the multi draw, unit_price times draw.
    /// </summary>
    private int continuity_point = 0;
	private int unit_price = 1;
	/// <summary>
	/// True when the lower (multi) play button opened the dialog, false for the upper one.
	/// </summary>
	private bool multi_flag = false;

	private GameObject buttonObj;

	/// <summary>
	/// Page within the current banner: 0 is the banner itself and 1 to CharaIntro.Count are intro
	/// pages, so there are Count+1 positions.
	/// </summary>
	private int chara_pos = 0;
    
    //summon_plateの追加用
	bool anime_stay_check = false;
    /// <summary>
    /// While true, onUpdate adds frame time to move_wait_time toward MOVE_WAIT.
    /// </summary>
    bool time_check = false;

	private float move_wait_time = MOVE_WAIT;

	/// <summary>
	/// summon_plate is the plate on screen; summon_plate_list holds outgoing plates still closing.
	/// ChangePlate refuses to run until doCleanup has emptied the list.
	/// </summary>
	SummonPlate summon_plate = new SummonPlate();
    List<SummonPlate> summon_plate_list = new List<SummonPlate>();

    private SummonDialog summon_dialog = null;
    private dialog errorDialog = null;

    /// <summary>
    /// stay means a dialog is shown and polled; request means a draw call is in flight; recived
    /// means the result is ready to show; wait_shop means the shop is open; error means the error
    /// dialog is open.
    /// </summary>
    enum PHASE : int
    {
        none,
        stay,
        request,
        recived,
		wait_shop,
		error,
    }
    /// <summary>
    /// Starts as none, so no dialog is polled until setDialog moves it to stay.
    /// </summary>
    private PHASE phase = PHASE.none;
	private UsrSummonMenu summonMenu = null;
	private DollSurplusDialog doll_surplus_dialog = null;
	
	/// <summary>
	/// Values match banner indices 0 to 2: onInit casts now_show_plate to this type, and the
	/// category buttons pass it as the banner position.
	/// </summary>
	private enum BUTTON_TYPE : int
	{
		normal_button = 0,
		rare_button = 1,
		event_button = 2,
		none = 3,
	}
	
    private List<UsrSummonMenuItem> menu_list = new List<UsrSummonMenuItem>(); 
	private BUTTON_TYPE buttonType = BUTTON_TYPE.none;
	
	/// <summary>
	/// Index into menu_list of the banner on screen; most methods index menu_list with it without a
	/// range check.
	/// </summary>
	private int now_show_plate = 0;

	/// <summary>
	/// Flags and steps for the two tutorial overlays; onUpdate runs each overlay's update only
	/// while its flag is true.
	/// </summary>
	private bool isTutorial_6_2;
	private float tutorial_wait;
	private Tutorial6_2Phase tutorialStep6_2;
	public static newtutorial_6_2 tutorial_scene_6_2;
	private bool isTutorial_6_4;
	private Tutorial6_4Phase tutorialStep6_4;
	public static newtutorial_6_4 tutorial_scene_6_4;
	
	/// <summary>
	/// Starts two requests, but only the gacha menu callback is watched. onRequesting waits until
	/// that callback stores summonMenu.
	/// </summary>
	protected override bool onRequest () {

		UsrData.loadPlayerStatus (null);

		UsrData.gachaMenu (
			(status, result, obj) => {
				summonMenu = result as UsrSummonMenu;
			},
			this
		);
		
		return base.onRequest ();
	}
	
	protected override bool onRequesting () {
		// Returns true once the callback has assigned a non-null menu.
		return ! (summonMenu == null);
	}
	
	/// <summary>
	/// Pointer position at press time and at the last move; select_onReleased compares their x
	/// values to choose the swipe direction.
	/// </summary>
	Vector3 focus_before = Vector3.zero;
	Vector3 focus_after = Vector3.zero;
	/// <summary>
	/// Cleared on press and set on release, so each gesture triggers at most one plate change.
	/// </summary>
	bool create = false;

    /// <summary>
	/// タップが始まった
    /// </summary>
    private void select_onPressed(Control sender, Vector2 pos, Vector2 dif)
    {

        focus_before = pos;
        create = false;
    }

	/// <summary>
    /// タップが終わった
	/// </summary>
	private void select_onReleased(Control sender, Vector2 pos, Vector2 dif)
	{
		//チュートリアル中
		if(UsrData.LocalSettings.isTutorial){
			// Swipes are ignored during the tutorial, which drives the plate through its own
			// steps.
			return;
		}
			
		if(create == false)
		{
			create = true;
			// Press x greater than the last moved x means a leftward drag. The new page then
			// enters as show_right and the old one leaves as close_left, the same as the right
			// wheel button.
			if(focus_before.x > focus_after.x)
			{
				ChangePlate(SummonPlate.eAnimeState.show_right,SummonPlate.eAnimeState.close_left);
			} else {
				ChangePlate(SummonPlate.eAnimeState.show_left,SummonPlate.eAnimeState.close_right);
			}
		}
	}
	
    /// <summary>
	/// タップしながら移動したとき
	/// </summary>
	protected virtual void select_onMoved(Control sender, Vector2 pos, Vector2 dif)
	{
		// Any drag stops auto-advance. Only InitPlateCreate and ChangePlate set anime_stay_check
		// again, so the countdown does not restart until the next plate change.
		anime_stay_check = false;
		time_check = false;
		move_wait_time = 0;
		
		focus_after = pos;
	}
	
	private void onTaped(Control sender, int id, int status) {
	}

	protected override bool onInit()
	{
		root.enableAll();

		headerBar.onInit();

		this.commonButtons.show(global::commonButtons.eState.summon);
		root.headerBarOff();
		root.telopBarOff();
        if (backGround != null)
        {
            backGround.SetActive(true);
        }
		root.telopBar.Text = MstData.LibraryTelopData.GetTelopData(MstLibraryTelopData.SecenKind.Summon).Sentence;
		
		SceneBase.BGM ("10_Summon");
		
		// 左車輪ボタン
        if (leftButton != null)
        {
			// The wheel buttons move chara_pos within the current banner and do not change the
			// banner.
			leftButton.onTapedEvent = delegate(Control sender, int a, int b) {
				if(!UsrData.LocalSettings.isTutorial){
					ChangePlate(SummonPlate.eAnimeState.show_left,SummonPlate.eAnimeState.close_right);
				}
            };
        }

		// 右車輪ボタン
        if (rightButton != null)
        {
			rightButton.onTapedEvent = delegate(Control sender, int a, int b) {
				if(!UsrData.LocalSettings.isTutorial){
					ChangePlate(SummonPlate.eAnimeState.show_right,SummonPlate.eAnimeState.close_left);
				}
            };
		}
		
		if (eventButton != null)
        {
			eventButton.onTapedEvent = delegate(Control sender, int a, int b) {
				if(!UsrData.LocalSettings.isTutorial){
					// buttonType is set before ChangePlate because ChangePlate and SetGachaInfo
					// read it for banner_flag, the intro check and the highlight.
					buttonType = BUTTON_TYPE.event_button;
					ChangePlate(SummonPlate.eAnimeState.show_right,SummonPlate.eAnimeState.close_left,(int)BUTTON_TYPE.event_button);
				}
            };
        }
		
		if (rareButton != null)
        {
			rareButton.onTapedEvent = delegate(Control sender, int a, int b) {
				if(!UsrData.LocalSettings.isTutorial){
					buttonType = BUTTON_TYPE.rare_button;
					ChangePlate(SummonPlate.eAnimeState.show_right,SummonPlate.eAnimeState.close_left,(int)BUTTON_TYPE.rare_button);
				}
            };
        }
		
		if (normalButton != null)
        {
			normalButton.onTapedEvent = delegate(Control sender, int a, int b) {
				if(!UsrData.LocalSettings.isTutorial){
					buttonType = BUTTON_TYPE.normal_button;
					ChangePlate(SummonPlate.eAnimeState.show_right,SummonPlate.eAnimeState.close_left,(int)BUTTON_TYPE.normal_button);
				}
            };
        }
		
		if (unitListButton != null)
        {
			unitListButton.onTapedEvent = delegate(Control sender, int a, int b) {
				//チュートリアル中
				if(!UsrData.LocalSettings.isTutorial){
					var url = ui_summon.SUMMON_URL;
					var num = this.menu_list[this.now_show_plate].GachaID;
					// The category is the millions digit of the ID, e.g. 2000015 / 1000000 = 2,
					// which gives the rare title and a "#gacha_2000015" fragment. Other categories
					// open the bare summon page.
					switch(num / 1000000) {
						// 1 通常ガチャ
						case 1 : {
							this.title = global::commonButtons.eState.summon_normal;
							url = ui_summon.SUMMON_URL + "#gacha_" + num;
						} break;
						// 2 レア・限定ガチャ
						case 2 : {
							this.title = global::commonButtons.eState.summon_rare;
							url = ui_summon.SUMMON_URL + "#gacha_" + num;
						} break;
						// 3 イベントガチャ
						case 3 : {
							this.title = global::commonButtons.eState.summon_event;
							url = ui_summon.SUMMON_URL + "#gacha_" + num;
						} break;
						// その他 (ガチャ共通)
						default : {
							this.title = global::commonButtons.eState.summon_normal;
						} break;
					}
					root.showUrl(pot.Env.wevBaseUrl + url, "ガチャの内容");
				}
			};
		}
		
		if (playButtonUp != null)
        {
			// The single-draw button also works during the tutorial; only the multi draw is
			// blocked there.
			playButtonUp.onTapedEvent = delegate(Control sender, int a, int b) {
				multi_flag = false;
				setDialog();
			};
		}
		
		if (playButtonDown != null)
        {
			playButtonDown.onTapedEvent = delegate(Control sender, int a, int b) {
				// チュートリアル中はガチャ10連を無効にする
			if(!UsrData.LocalSettings.isTutorial){
				multi_flag = true;
				setDialog();
			}
			};
        }

		// These fields are dereferenced without the null checks used above, so both play buttons
		// and the illustration frame must be assigned.
		playButtonUpImage = playButtonUp.gameObject.GetComponent<SpriteRenderer>();
		playButtonDownImage = playButtonDown.gameObject.GetComponent<SpriteRenderer>();

		illustImage = illustFrame.gameObject.GetComponent<SpriteRenderer>();
		illustOriginPos = illustFrame.gameObject.transform.localPosition;
		// Pixel height of the frame's starting sprite; SetGachaInfo offsets later title images
		// against it.
		illustOriginHeight = illustImage.sprite.rect.height;

		// The second argument is the digit count of the limit, e.g. a limit of 99999 gives 5.
		// Tickets, coins and points all use the coin limit's width.
		labelStone.setValue (UsrData.Status.Stone, MstData.LibraryLimitData.Get(LimitType.stone).ToString().Length);
		labelTicket.setValue (UsrData.Status.RaregachaTicket, MstData.LibraryLimitData.Get(LimitType.coin).ToString().Length);
		labelCoin.setValue (UsrData.Status.Coin, MstData.LibraryLimitData.Get(LimitType.coin).ToString().Length);
		labelGachaPoint.setValue (UsrData.Status.FriendPoint, MstData.LibraryLimitData.Get(LimitType.coin).ToString().Length);
		
        // 期間内のガチャをリストに格納する。
        DateTime nowTime = root.GetNowTime();
        // Keeps only banners whose StartTime to EndTime range contains now, both ends inclusive,
        // in the order Items enumerates them.
        foreach ( var gacha in this.summonMenu.Items ) {
            if ((nowTime < gacha.Value.StartTime) ||
                (nowTime > gacha.Value.EndTime)) {
                continue;
            }
            this.menu_list.Add ( gacha.Value );
        }
        // When returning from the result screen, reselects the banner that was drawn; if it is no
        // longer listed, the last banner is used.
        if (ui_summon_nomal.gachaData != null) // ガチャ選択結果ページから戻ってきたとき
        {
			now_show_plate = this.menu_list.FindIndex(item => item.GachaID == ui_summon_nomal.gachaData.GachaID);
			if (now_show_plate < 0 || now_show_plate >= this.menu_list.Count)
			{
				now_show_plate = this.menu_list.Count - 1;
			}
        } else {
			now_show_plate = this.menu_list.Count -1;
		}
				
		if (ui_summon.open_gacha_page >= 0) { // 指定されたページのガチャを表示
			if ( this.menu_list.Count > 0)
			{
				// Wraps the requested page, e.g. page 5 with 3 banners gives index 2.
				now_show_plate = ui_summon.open_gacha_page % this.menu_list.Count;
			}
			ui_summon.open_gacha_page = -1;
		}

		//未来予知したガチャ位置を表示
		if(ui_root.instance.gachaPos >= 0) {
			now_show_plate = ui_root.instance.gachaPos;
		}
		
		//チュートリアル中
		if(UsrData.LocalSettings.isTutorial){
			now_show_plate = 1;
		}
		
		// Indices 0, 1 and 2 map to normal, rare and event; any other index is treated as rare.
		if (now_show_plate >= 0 && now_show_plate < 3)
		{
			buttonType = (BUTTON_TYPE)now_show_plate;
		} else {
			buttonType = BUTTON_TYPE.rare_button;
		}
		
		InitPlateCreate();
		SetGachaInfo();

        // The event button targets banner index 2, so it is hidden when there are fewer than three
        // banners.
        if (menu_list.Count < 3)
        {
			eventButton.gameObject.SetActive(false);
        } else {
			eventButton.gameObject.SetActive(true);
		}

		// The dialog it produces is polled every frame by DollSurplusDialogUpdate in onUpdate.
		DollSurplusCheck (dialog_prefab, out doll_surplus_dialog);

		//チュートリアル中
		if(UsrData.LocalSettings.isTutorial){
			root.disableAll();
			this.commonButtons.showTitleOnly (global::commonButtons.eState.summon);
			this.root.commonButtons.GetComponent<commonButtons>().backButton.gameObject.SetActive(false);

			// Setting the property opens the newtutorial_6_2 menu and records the sub-step.
			TutorialStep6_2 = Tutorial6_2Phase.step1;
		}

		return true;
	}

	protected override bool onLoad() {
		// Queues every asset the banners can show: card data, each banner's content and title
		// image, and each intro's image and unit. onLoading then waits for the coroutine to
		// finish.
		RuntimeData.requestLoadBundle("card", null);
		foreach ( var item in this.summonMenu.Items ) {
			RuntimeData.requestLoadBundle ( item.Value.Content, null );
			RuntimeData.requestLoadBundle ( item.Value.TitleImgName, null );
			if( item.Value.CharaIntro != null && item.Value.CharaIntro.Count > 0 )
			{
				// 情報ページのユニットの画像をロード
				foreach( var chara in item.Value.CharaIntro ){
					RuntimeData.requestLoadBundle( chara.ImgName, null );
					MstUnitData unit = MstData.GetUnit( chara.PuppetId );
					RuntimeData.requestLoadUnit( unit, null );
				}
			}
		}
		
		base.StartCoroutine(RuntimeData.loadResource());
		return base.onLoad();
	}

	protected override bool onLoading() {
		return ! RuntimeData.isLoading;
	}
	
	/// <summary>
    /// 終了したプレートを破棄する
    /// </summary>
    void doCleanup()
    {
        // Finished plates are collected first and removed afterwards, because removing from a List
        // while a foreach enumerates it throws. Null entries are dropped as well.
        List<SummonPlate> listCleanUp = new List<SummonPlate>();
        foreach (SummonPlate plate in summon_plate_list)
        {
            if (plate == null || plate.isEnd)
            {
                listCleanUp.Add(plate);
            }
        }
        foreach( SummonPlate plate in listCleanUp ){
            if (plate != null)
            {
                Destroy(plate.gameObject);
            }
			this.summon_plate_list.Remove( plate );
        }
    }
	
	protected override bool onUpdate()
	{
		//チュートリアル用Update
		if(isTutorial_6_2){
			TutorialUpdate_6_2();
		}

		//チュートリアル用Update
		if(isTutorial_6_4){
			TutorialUpdate_6_4();
		}

		// The plate sets TapeFlag; a tap restarts the auto-advance countdown from zero.
		if(summon_plate != null && summon_plate.TapeFlag){
			move_wait_time = 0;
			summon_plate.TapeFlag = false;
		}
    
        //ロジックイベントダイアログ処理中以外
        if (summon_dialog == null && !UsrData.LocalSettings.isTutorial)
        {
			// Once the new plate has settled, the countdown starts.
			if(anime_stay_check && summon_plate != null && summon_plate.isStay){
				anime_stay_check = false;
				time_check = true;
			}

            if (time_check)
            {
				move_wait_time += Time.deltaTime;
				// After MOVE_WAIT seconds the plate advances one intro page, only for non-normal
				// banners that have intros. If ChangePlate refuses, time_check stays true and it
				// retries after another full wait.
				if(move_wait_time >= MOVE_WAIT){
					anime_stay_check = false;
					move_wait_time = 0f;
					if(buttonType != BUTTON_TYPE.normal_button && this.menu_list[this.now_show_plate].CharaIntro != null && this.menu_list[this.now_show_plate].CharaIntro.Count > 0){
						ChangePlate(SummonPlate.eAnimeState.show_right,SummonPlate.eAnimeState.close_left);
					}
				}
            }
        }

        // While a web view is open, the phase machine, the surplus dialog check and plate cleanup
        // are skipped.
        if (webviewObj != null)
        {
            if (webviewObj.isEnd)
            {
                GameObject.Destroy(webviewObj.gameObject);
                webviewObj = null;
            }
            return base.onUpdate();
        }
        if (root.telopBar.LoopChange)
        {
			root.telopBar.Text = MstData.LibraryTelopData.GetTelopData(MstLibraryTelopData.SecenKind.Summon).Sentence;
        }

		DollSurplusDialogUpdate (doll_surplus_dialog);

        switch (phase)
        {
			case PHASE.stay :
				// In stay, a missing dialog is rebuilt, e.g. after the error dialog closes;
				// TapCheck then polls its result.
				if ( summon_dialog == null ) {
					this.setDialog ();
				}
				this.TapCheck ();
				break;
			case PHASE.recived :
				// The draw has succeeded and the status reload has finished: the confirmation
				// dialog is closed and the screen fades to the result screen.
				summon_dialog.destroy ();
				summon_dialog = null;

			//チュートリアル中
			if(UsrData.LocalSettings.isTutorial){

				// チュートリアルステップカウント増やす
				UsrData.tutolialStep( 7, 1);

				isTutorial_6_4 = false;
				if(tutorial_scene_6_4 != null){
					tutorial_scene_6_4.SelfDestroy();
				}
			}

				fadeToEnd("ui_summon_set", typeof(ui_summon).Name);
				break;
			case PHASE.wait_shop :
				// The dialog is reopened once the shop is no longer the top menu.
				if ( root.CurrenTopMenu != "ui_shop_purchase" ) {
					setDialog();
				}
				break;
			case PHASE.error :
				if ( errorDialog != null && errorDialog.isEnd ) {
					errorDialog.destroy();
					errorDialog = null;
					// Returning to stay makes the next frame reopen the summon dialog.
					phase = PHASE.stay;
				}
				break;
        }
        
		this.doCleanup();
		
		return base.onUpdate ();
	}
	
	public override void onBackTaped() {
		// A back press while a dialog is open hides the dialog and does not leave the screen.
		if ( summon_dialog != null ) {
			summon_dialog.hide();
			return;
		}
        base.onBackTaped();
	}
	
	/// <summary>
	/// 生成直後の初期化
	/// </summary>
	private void InitPlateCreate(){
		// A new banner always starts on its banner page, 0.
		chara_pos = 0;

		bool banner_flag = true;
		// Normal banners are created with banner_flag false.
		if(buttonType == BUTTON_TYPE.normal_button){
			banner_flag = false;
		}

		summon_plate = SummonPlate.show(summonPlatePrefab,
										this.menu_list[this.now_show_plate],
                                        select_onPressed, select_onReleased, select_onMoved,
                                        onTaped, chara_pos,banner_flag);
		summon_plate.transform.parent = transform;
		summon_plate.AnimeState = SummonPlate.eAnimeState.show_right;

		anime_stay_check = true;
	}
	
	/// <summary>
	/// 位置移動
	/// </summary>
	/// <param name="in_scene">表示時</param>
	/// <param name="out_scene">消去時</param>
	private void ChangePlate(SummonPlate.eAnimeState in_scene,SummonPlate.eAnimeState out_scene){
		
		// Refuses while an outgoing plate is still closing or the current plate is still
		// animating, so at most one plate enters and one leaves at a time.
		if(summon_plate_list.Count > 0){
			return;
		}

		if(summon_plate != null && summon_plate.isStay)
		{
		} else {
			return;
		}
		
		// The countdown is cleared before the intro check below. A swipe on a banner without
		// intros therefore turns auto-advance off and changes nothing else.
		anime_stay_check = false;
		time_check = false;
		move_wait_time = 0;	
		
		int char_info_cnt = 0;

		if(buttonType != BUTTON_TYPE.normal_button && this.menu_list[this.now_show_plate].CharaIntro != null && this.menu_list[this.now_show_plate].CharaIntro.Count > 0){
			char_info_cnt = this.menu_list[this.now_show_plate].CharaIntro.Count;
		}

		if(char_info_cnt > 0){
			if(in_scene == SummonPlate.eAnimeState.show_left){
				--chara_pos;
			} else {
				++chara_pos;
			}

			// Wraps over Count+1 pages. With 3 intros, moving right from 3 gives 4, which wraps to
			// 0; moving left from 0 gives -1, which wraps to 3.
			if(chara_pos >= char_info_cnt + 1){
				chara_pos = 0;
			}
			if(chara_pos < 0){
				chara_pos = char_info_cnt;
			}

		} else {
			return;
		}
		
		// The old plate is handed to summon_plate_list to play its close animation; doCleanup
		// destroys it when it ends.
		if(summon_plate != null){
			summon_plate.AnimeState = out_scene;
			summon_plate_list.Add(summon_plate);
			summon_plate = null;
		}

		bool banner_flag = true;
		if(buttonType == BUTTON_TYPE.normal_button){
			banner_flag = false;
		}

		// The banner is unchanged, so SetGachaInfo is not called here.
		summon_plate = SummonPlate.show(summonPlatePrefab, 
										this.menu_list[this.now_show_plate],
                                        select_onPressed, select_onReleased, select_onMoved,
				                        onTaped, chara_pos,banner_flag);
		summon_plate.transform.parent = transform;
		summon_plate.AnimeState = in_scene;
		anime_stay_check = true;
	}
	
	/// <summary>
	/// プレート位置変更
	/// </summary>
	/// <param name="in_scene">表示時</param>
	/// <param name="out_scene">消去時</param>
	/// <param name="plate_pos">表示ガチャ位置</param>
	private void ChangePlate(SummonPlate.eAnimeState in_scene,SummonPlate.eAnimeState out_scene,int plate_pos){
		
		if(summon_plate_list.Count > 0){
			return;
		}
		
		if(summon_plate != null && summon_plate.isStay)
		{
		} else {
			return;
		}

		// Tapping the category already shown does nothing.
		if(now_show_plate == plate_pos){
			return;
		}
		
		anime_stay_check = false;
		time_check = false;
		move_wait_time = 0;	

		now_show_plate = plate_pos;

		// Wraps an out-of-range position to the other end of the list.
		if(now_show_plate >= this.menu_list.Count){
			now_show_plate = 0;
		}
		if(now_show_plate < 0){
			now_show_plate = this.menu_list.Count -1;
		}
				
		if(summon_plate != null){
			summon_plate.AnimeState = out_scene;
			summon_plate_list.Add(summon_plate);
			summon_plate = null;
		}
		
		bool banner_flag = true;
		if(buttonType == BUTTON_TYPE.normal_button){
			banner_flag = false;
		}

		// Switching banners resets to the banner page and then refreshes the buttons and text
		// through SetGachaInfo.
		chara_pos = 0;
        summon_plate = SummonPlate.show(summonPlatePrefab,
										this.menu_list[this.now_show_plate],
                                        select_onPressed, select_onReleased, select_onMoved,
										onTaped, chara_pos, banner_flag);
		summon_plate.transform.parent = transform;
		summon_plate.AnimeState = in_scene;
		anime_stay_check = true;
		SetGachaInfo();
	}

    private void SetGachaInfo() {
    	var gachaData = this.menu_list[this.now_show_plate];
		int currentPoint = 0;
        // Defaults used when no payment fits: draw stays 0, so setDialog shows a shortage dialog.
        // unit_price, type and useItemName keep their previous values.
        point_type = SummonDialog.PointTypes.stone;
        draw = 0;

        //各種ガチャの消費情報を取得
        if (gachaData.FreeCount > 0)
        {
            point_type = SummonDialog.PointTypes.free;
            type = 3;
            unit_price = 1;
            currentPoint = gachaData.FreeCount;
			// Free draws cost 1 each, so 15 remaining free draws give draw 10 after the cap.
			draw = currentPoint / unit_price;
            if (draw > 10)
            {
                draw = 10;
            }
            continuity_point = unit_price * draw;
			useItemName = "無料";
        }
        else if (gachaData.Ticket > 0 && UsrData.Status.RaregachaTicket >= gachaData.Ticket)
		{
			point_type = SummonDialog.PointTypes.ticket;
            type = 1;
            unit_price = gachaData.Ticket;
			currentPoint = UsrData.Status.RaregachaTicket;
            // E.g. a price of 30 with 95 owned gives draw 3 and continuity_point 90.
            draw = currentPoint / unit_price;
			if (draw > 10)
			{
				draw = 10;
			}
            continuity_point = unit_price * draw;
			useItemName = "ガチャチケット";
        }
        else if (gachaData.Stone > 0 && UsrData.Status.Stone >= gachaData.Stone)
		{
			point_type = SummonDialog.PointTypes.stone;
            type = 1;
            unit_price = gachaData.Stone;
			currentPoint = UsrData.Status.Stone;
            draw = currentPoint / unit_price;
			if (draw > 10)
			{
				draw = 10;
			}
            continuity_point = unit_price * draw;
			useItemName = "聖魂石";
        }
        else if (gachaData.GachaPoint > 0 && UsrData.Status.FriendPoint >= gachaData.GachaPoint)
		{
			point_type = SummonDialog.PointTypes.point;
			type = 1;
			unit_price = gachaData.GachaPoint;
			currentPoint = UsrData.Status.FriendPoint;
			draw = currentPoint / unit_price;
			if (draw > 10)
			{
				draw = 10;
			}
			continuity_point = unit_price * draw;
			useItemName = "ガチャポイント";
		}
		
		if (point_type == SummonDialog.PointTypes.free)
        {
			// Free draws use sprite 20 and have no multi button.
			playButtonUpImage.sprite = buttonImage[ 10 * 2 ];
			playButtonDown.gameObject.SetActive(false);
        } else if (now_show_plate != 0) {
			playButtonUpImage.sprite = buttonImage[ 10 ];
			if(draw > 1)
			{
				playButtonDown.gameObject.SetActive(true);
				// Other banners use sprites from 10 up; draw 3 shows sprite 12 on the multi
				// button.
				playButtonDownImage.sprite = buttonImage[ 10 + draw - 1];
			} else {
				playButtonDown.gameObject.SetActive(false);
			}
		} else {
			playButtonUpImage.sprite = buttonImage[ 0 ];
			if(draw > 1)
			{
				playButtonDown.gameObject.SetActive(true);
				// Banner 0 uses sprites from 0 up; draw 3 shows sprite 2.
				playButtonDownImage.sprite = buttonImage[  draw - 1];
			} else {
				playButtonDown.gameObject.SetActive(false);
			}
		}
		
		infoText.text = gachaData.Description;
		
		var buttonObj = rareButton.gameObject;
		
		if(buttonType == BUTTON_TYPE.normal_button){
			buttonObj = normalButton.gameObject;
		} else if(buttonType == BUTTON_TYPE.event_button){
			buttonObj = eventButton.gameObject;
		}
		
		Vector3 button_pos = buttonObj.transform.localPosition;
		// The selector keeps its own depth and takes the x and y of the chosen category button.
		button_pos.z = buttonSelect.transform.localPosition.z;
		buttonSelect.transform.localPosition = button_pos;
		
		string spriteName = gachaData.TitleImgName;
		AssetBundle bundle = RuntimeData.GetBundle (spriteName);
		if ( bundle != null ) {
			illustFrame.gameObject.SetActive(true);
			illustImage.sprite = RuntimeData.GetBundle(spriteName).Load(spriteName, typeof(Sprite)) as Sprite;
			Vector3 pos = illustOriginPos;
			// Taller title images are raised by one unit per 20 pixels of extra height, e.g. 400
			// against 300 pixels moves the frame up 5.
			pos.y += (illustImage.sprite.rect.height - illustOriginHeight) / 20;
			illustFrame.gameObject.transform.localPosition = pos;
		} else {
			illustFrame.gameObject.SetActive(false);
		}
		
		// The wheel buttons appear only when ChangePlate's two-argument form can move to an intro
		// page.
		if( buttonType != BUTTON_TYPE.normal_button && this.menu_list[this.now_show_plate].CharaIntro != null && this.menu_list[this.now_show_plate].CharaIntro.Count > 0)
		{
			leftButton.gameObject.SetActive(true);
			rightButton.gameObject.SetActive(true);
		} else {
			leftButton.gameObject.SetActive(false);
			rightButton.gameObject.SetActive(false);
		}

		SetButtonBlink();
	}
	
	/// <summary>
	/// DialogPrefabの子に配置します。
	/// </summary>
	private void setDialog() {
		var gachaData = this.menu_list[this.now_show_plate];
		
		// A draw of at least 1 opens the confirmation dialog; otherwise a shortage dialog for the
		// banner's category is opened.
		if ( this.draw >= 1 ) {
			summon_dialog = SummonDialog.show (dialogPrefab ,this.point_type, this.unit_price, this.draw, this.continuity_point);
			summon_dialog.transform.parent = this.gameObject.transform;
			string messegeText;
			string costText;
			if (useItemName == "無料")
			{
				messegeText = string.Format("無料で{0}を行いますか？", gachaData.Name);
			}else
			{
				costText = string.Empty;
				int useCost = this.unit_price;
				// The multi draw shows the full multi cost, e.g. 3 draws at 30 shows 90. Tickets
				// and stones get a counter suffix, and points show a bare number.
				if(multi_flag) useCost = continuity_point;
				else useCost = unit_price;
				if (useItemName == "ガチャチケット")
				{
					costText = useCost + "枚";
				} else if (useItemName == "聖魂石")
				{
					costText = useCost + "個";
				}else
				{
					costText = useCost.ToString();
				}
				messegeText = string.Format("{0}を{1}使用して\n{2}を行いますか？", useItemName, costText, gachaData.Name);
			}
			summon_dialog.Summon_text.text = messegeText;
			
			//チュートリアル中
			if(UsrData.LocalSettings.isTutorial){
				// Confirming in the tutorial ends the 6_2 overlay and starts 6_4.
				UsrData.LocalSettings.TutorialStep2 = 4;
				isTutorial_6_2 = false;
				if(tutorial_scene_6_2 != null){
					tutorial_scene_6_2.SelfDestroy();
				}
				TutorialStep6_4 = Tutorial6_4Phase.step1;
			}
		} else {
			int g_cd = gachaData.GachaID / 1000000;
			switch ( g_cd ) {
				// 通常ガチャ（ガチャポイント不足）ダイアログ
			case 1 :
				var friendDialog = SummonDialog.show ( impossibleDialogPrefab, this.point_type, gachaData.GachaPoint, this.draw, this.continuity_point);
				// Category 1 banners show the point shortage text, with the fixed per-draw price
				// in the template replaced by this banner's GachaPoint.
				friendDialog.Summon_text.text = string.Format(MstData.LibraryTextData["dt2202"], UsrData.Status.FriendPoint).Replace("1回：200ガチャポイント", "1回：" + gachaData.GachaPoint + "ガチャポイント");
				summon_dialog = friendDialog;
				break;
				// その他（聖魂石不足）ダイアログ
			default :
				var stoneDialog = SummonDialog.show ( stoneImpossibleDialogPrefab );
				stoneDialog.Summon_text.text = string.Format(MstData.LibraryTextData["dt2201"], UsrData.Status.Stone);
				summon_dialog = stoneDialog;
				break;
			}
			summon_dialog.transform.parent = this.gameObject.transform;
		}

		if ( summon_plate != null ) {
			// Plate buttons stay disabled until TapCheck reads a result, and phase stay makes
			// onUpdate poll the dialog.
			summon_plate.ButtonActive(false);
		}
		phase = PHASE.stay;
	}

	private void TapCheck() {
		
		if ( summon_dialog == null ) {
			return;
		}
		UsrSummonMenuItem gachaData = this.menu_list[this.now_show_plate];
		
		if ( summon_dialog.isEnd ) {
			switch ( summon_dialog.result ) {
			case SummonDialog.eResult.yes :

				// Leaving stay stops onUpdate calling TapCheck, so the finished dialog is not read
				// twice and only one request is sent.
				this.phase = PHASE.request;

				//ガチャをひきます。
				if(tutorial_scene_6_4 != null){
					tutorial_scene_6_4.StepAdd();
				}

				if(multi_flag){
					type = 2;
				}else{
					draw = 1;
				}

				UsrData.gacha( gachaData.GachaID, type, (status, result, obj) => {
					if(status == 1){ 
						switch(point_type) {
						case SummonDialog.PointTypes.free : {
							// On success the local balance drops by the amount spent, e.g. 3 draws
							// at 30 stones subtracts 90, before the player status reload finishes.
							gachaData.FreeCount -= unit_price * draw;
						} break;
						case SummonDialog.PointTypes.point : {
								UsrData.Status.FriendPoint -= unit_price * draw;
							} break;
						case SummonDialog.PointTypes.stone : {
								UsrData.Status.Stone -= unit_price * draw;
							} break;
						case SummonDialog.PointTypes.ticket : {
								UsrData.Status.RaregachaTicket -= unit_price * draw;
							} break;
						}
						// Recording the banner here makes onInit show it again when the player
						// returns from the result screen.
						ui_root.instance.gachaPos = this.now_show_plate;//未来予知したガチャを表示するように記憶
						// The result screen shows what was drawn, and this banner on the way back.
						ui_summon_nomal.gachaData = gachaData;
						ui_summon_nomal.summonResult = result as UsrSummonResult;
						// The phase changes only after the status reload answers, so the result
						// screen opens with fresh player values.
						UsrData.loadPlayerStatus ( ( int status2 , object result2 , object obj2 ) => {
							this.phase = PHASE.recived;
						});
					}else{
						if (summon_dialog != null)
						{
							summon_dialog.destroy ();
							summon_dialog = null;
						}
						// The confirmation dialog is replaced by an error notice, and phase error
						// waits for it to close.
						errorDialog = dialog.showOk( root.dialogOk, "通信エラーのため、ガチャができませんでした。" );
						this.phase = PHASE.error;
					}
				});
				break;
			case SummonDialog.eResult.no :
				if ( summon_dialog != null ) {
					summon_dialog.destroy();
					summon_dialog = null;
				}
				this.phase = PHASE.none;
				break;
			case SummonDialog.eResult.buy :
				summon_dialog.destroy ();
				summon_dialog = null;
				// Goes to the shop; wait_shop reopens the dialog when the shop closes.
				fadeToEnd ("ui_shop_purchase_2");
				phase = PHASE.wait_shop;
				break;
			}
			// Plate buttons come back for any result, including while a draw is pending.
			if ( this.summon_plate != null ) {
				summon_plate.ButtonActive(true);
			}
		}
	}
	
	private void SetButtonBlink()
	{
		// ボタンの点滅をオフ
		eventButtonHighlight.SetActive(false);
		rareButtonHighlight.SetActive(false);
		normalButtonHighlight.SetActive(false);
		
		switch(this.buttonType) {
			case BUTTON_TYPE.event_button :
				eventButtonHighlight.SetActive(true);
				break;
			case BUTTON_TYPE.rare_button :
				rareButtonHighlight.SetActive(true);
				break;
			case BUTTON_TYPE.normal_button :
				normalButtonHighlight.SetActive(true);
				break;
		}
	}

    #region チュートリアル

	/// <summary>
	/// Sub-steps of the 6_2 overlay; their integer values are saved as TutorialSubStep.
	/// </summary>
	public enum Tutorial6_2Phase
	{
		_none,
		step1,
		step2,
		step3,
		step4,
		step5,
		step6,
		step7,
		step8,
		step9,
		step10,
	}

	private Tutorial6_2Phase TutorialStep6_2
	{
		set
		{
			// Setting a step runs its one-time setup. step1 opens the overlay, and later steps
			// call tutorial_scene_6_2, which must already be set.
			tutorialStep6_2 = value;
			switch (tutorialStep6_2)
			{
			case Tutorial6_2Phase.step1:
				isTutorial_6_2 = true;

				newtutorial_6_2.ui_summon = this;
				root.showMenu("newtutorial_6_2");
				break;
			case Tutorial6_2Phase.step2:
				tutorial_scene_6_2.Step2Init();
				break;
			case Tutorial6_2Phase.step3:
				tutorial_scene_6_2.Step3Init();
				break;
			case Tutorial6_2Phase.step4:
				tutorial_scene_6_2.Step4Init();
				break;
			case Tutorial6_2Phase.step5:
				tutorial_scene_6_2.Step5Init();
				break;
			case Tutorial6_2Phase.step6:
				tutorial_scene_6_2.Step6Init();
				break;
			case Tutorial6_2Phase.step7:
				tutorial_scene_6_2.Step7Init();
				break;
			case Tutorial6_2Phase.step8:
				tutorial_scene_6_2.Step8Init();
				break;
			case Tutorial6_2Phase.step9:
				tutorial_scene_6_2.Step9Init();
				break;
			case Tutorial6_2Phase.step10:
				tutorial_scene_6_2.Step10Init();
				break;
			}
			// Saves the step as its enum number, e.g. step3 is stored as 3.
			UsrData.LocalSettings.TutorialSubStep = (int)value;
		}
	}

	void TutorialUpdate_6_2()
	{
		Tutorial6_2Phase tphase = this.tutorialStep6_2;
		// For any active step, the overlay's own update runs before the step's update.
		switch (tphase)
		{
		case Tutorial6_2Phase._none:
			break;
		default:
			if (tutorial_scene_6_2 != null)
			{
				tutorial_scene_6_2.doUpdate();
			}
			break;
		}

		switch (tutorialStep6_2)
		{
		case Tutorial6_2Phase._none:
			break;
		case Tutorial6_2Phase.step1:
			Tutorial6_2_FunctionStep1();
			break;
		case Tutorial6_2Phase.step2:
			Tutorial6_2_FunctionStep2();
			break;
		case Tutorial6_2Phase.step3:
			Tutorial6_2_FunctionStep3();
			break;
		case Tutorial6_2Phase.step4:
			Tutorial6_2_FunctionStep4();
			break;
		case Tutorial6_2Phase.step5:
			Tutorial6_2_FunctionStep5();
			break;
		case Tutorial6_2Phase.step6:
			Tutorial6_2_FunctionStep6();
			break;
		case Tutorial6_2Phase.step7:
			Tutorial6_2_FunctionStep7();
			break;
		case Tutorial6_2Phase.step8:
			Tutorial6_2_FunctionStep8();
			break;
		case Tutorial6_2Phase.step9:
			Tutorial6_2_FunctionStep9();
			break;
		case Tutorial6_2Phase.step10:
			Tutorial6_2_FunctionStep10();
			break;
		}
	}

	private void Tutorial6_2_FunctionStep1(){
		if (tutorial_scene_6_2 != null)
		{
			// Step 1 asks the overlay to advance on every frame until the step changes.
			tutorial_scene_6_2.StepAdd();
		}
	}
	private void Tutorial6_2_FunctionStep2(){
		// Step 2 waits 0.5 seconds, counted from the reset in Tutorial6_2_ChangeStep2, before
		// advancing.
		if(tutorial_wait >= 0.5f){
			tutorial_scene_6_2.StepAdd();
		}else{
			tutorial_wait += Time.deltaTime;
		}
	}
	private void Tutorial6_2_FunctionStep3(){}
	private void Tutorial6_2_FunctionStep4(){}
	private void Tutorial6_2_FunctionStep5(){}
	private void Tutorial6_2_FunctionStep6(){}
	private void Tutorial6_2_FunctionStep7(){}
	private void Tutorial6_2_FunctionStep8(){}
	private void Tutorial6_2_FunctionStep9(){}
	private void Tutorial6_2_FunctionStep10(){}
	
	/// <summary>
	/// Public entry point that maps a newtutorial_6_2 phase to the matching step here; step1 and
	/// unknown values change nothing.
	/// </summary>
	public void Tutorial6_2_FunctionChangeStep(newtutorial_6_2.TutorialPhase step)
	{
		switch (step)
		{
		case newtutorial_6_2.TutorialPhase.step1:
			Tutorial6_2_ChangeStep1();
			break;
		case newtutorial_6_2.TutorialPhase.step2:
			Tutorial6_2_ChangeStep2();
			break;
		case newtutorial_6_2.TutorialPhase.step3:
			Tutorial6_2_ChangeStep3();
			break;
		case newtutorial_6_2.TutorialPhase.step4:
			Tutorial6_2_ChangeStep4();
			break;
		case newtutorial_6_2.TutorialPhase.step5:
			Tutorial6_2_ChangeStep5();
			break;
		case newtutorial_6_2.TutorialPhase.step6:
			Tutorial6_2_ChangeStep6();
			break;
		case newtutorial_6_2.TutorialPhase.step7:
			Tutorial6_2_ChangeStep7();
			break;
		case newtutorial_6_2.TutorialPhase.step8:
			Tutorial6_2_ChangeStep8();
			break;
		case newtutorial_6_2.TutorialPhase.step9:
			Tutorial6_2_ChangeStep9();
			break;
		case newtutorial_6_2.TutorialPhase.step10:
			Tutorial6_2_ChangeStep10();
			break;
		default:
			break;
		}
	}
	
	public void Tutorial6_2_ChangeStep1(){}
	public void Tutorial6_2_ChangeStep2(){
		this.TutorialStep6_2 = Tutorial6_2Phase.step2;
		// tutorial_wait is shared by both overlays, so each step-2 change resets it.
		this.tutorial_wait = 0;
	}
	public void Tutorial6_2_ChangeStep3(){this.TutorialStep6_2 = Tutorial6_2Phase.step3;}
	public void Tutorial6_2_ChangeStep4(){this.TutorialStep6_2 = Tutorial6_2Phase.step4;}
	public void Tutorial6_2_ChangeStep5(){this.TutorialStep6_2 = Tutorial6_2Phase.step5;}
	public void Tutorial6_2_ChangeStep6(){this.TutorialStep6_2 = Tutorial6_2Phase.step6;}
	public void Tutorial6_2_ChangeStep7(){this.TutorialStep6_2 = Tutorial6_2Phase.step7;}
	public void Tutorial6_2_ChangeStep8(){this.TutorialStep6_2 = Tutorial6_2Phase.step8;}
	public void Tutorial6_2_ChangeStep9(){this.TutorialStep6_2 = Tutorial6_2Phase.step9;}
	public void Tutorial6_2_ChangeStep10(){this.TutorialStep6_2 = Tutorial6_2Phase.step10;}

	// 6_4
	public enum Tutorial6_4Phase
	{
		_none,
		step1,
		step2,
		step3,
		step4,
	}

	private Tutorial6_4Phase TutorialStep6_4
	{
		set
		{
			// step1 opens the overlay; later steps call tutorial_scene_6_4, which must already be
			// set. Every step is saved as TutorialSubStep.
			tutorialStep6_4 = value;
			switch (tutorialStep6_4)
			{
			case Tutorial6_4Phase.step1:
				isTutorial_6_4 = true;
				
				newtutorial_6_4.ui_summon = this;
				root.showMenu("newtutorial_6_4");
				break;
			case Tutorial6_4Phase.step2:
				tutorial_scene_6_4.Step2Init();
				break;
			case Tutorial6_4Phase.step3:
				tutorial_scene_6_4.Step3Init();
				break;
			case Tutorial6_4Phase.step4:
				tutorial_scene_6_4.Step4Init();
				break;
			}
			UsrData.LocalSettings.TutorialSubStep = (int)value;
		}
	}

	void TutorialUpdate_6_4()
	{
		// For any active step, the overlay's update runs first, then the step's own update.
		Tutorial6_4Phase tphase = this.tutorialStep6_4;
		switch (tphase)
		{
		case Tutorial6_4Phase._none:
			break;
		default:
			if (tutorial_scene_6_4 != null)
			{
				tutorial_scene_6_4.doUpdate();
			}
			break;
		}
		
		switch (tutorialStep6_4)
		{
		case Tutorial6_4Phase._none:
			break;
		case Tutorial6_4Phase.step1:
			Tutorial6_4_FunctionStep1();
			break;
		case Tutorial6_4Phase.step2:
			Tutorial6_4_FunctionStep2();
			break;
		case Tutorial6_4Phase.step3:
			Tutorial6_4_FunctionStep3();
			break;
		case Tutorial6_4Phase.step4:
			Tutorial6_4_FunctionStep4();
			break;
		}
	}
	
	private void Tutorial6_4_FunctionStep1(){
		if (tutorial_scene_6_4 != null)
		{
			tutorial_scene_6_4.StepAdd();
		}
	}
	private void Tutorial6_4_FunctionStep2(){
		// Step 2 waits 0.5 seconds from its reset before asking the overlay to advance.
		if(tutorial_wait >= 0.5f){
			tutorial_scene_6_4.StepAdd();
		}else{
			tutorial_wait += Time.deltaTime;
		}
	}
	private void Tutorial6_4_FunctionStep3(){}
	private void Tutorial6_4_FunctionStep4(){}
	
	/// <summary>
	/// Maps a newtutorial_6_4 phase to the matching step here; step1 and unknown values do nothing.
	/// </summary>
	public void Tutorial6_4_FunctionChangeStep(newtutorial_6_4.TutorialPhase step)
	{
		switch (step)
		{
		case newtutorial_6_4.TutorialPhase.step1:
			Tutorial6_4_ChangeStep1();
			break;
		case newtutorial_6_4.TutorialPhase.step2:
			Tutorial6_4_ChangeStep2();
			break;
		case newtutorial_6_4.TutorialPhase.step3:
			Tutorial6_4_ChangeStep3();
			break;
		case newtutorial_6_4.TutorialPhase.step4:
			Tutorial6_4_ChangeStep4();
			break;
		default:
			break;
		}
	}
	
	public void Tutorial6_4_ChangeStep1(){}
	public void Tutorial6_4_ChangeStep2(){
		this.TutorialStep6_4 = Tutorial6_4Phase.step2;
		this.tutorial_wait = 0;
	}
	public void Tutorial6_4_ChangeStep3(){this.TutorialStep6_4 = Tutorial6_4Phase.step3;}
	public void Tutorial6_4_ChangeStep4(){this.TutorialStep6_4 = Tutorial6_4Phase.step4;}
	#endregion
}
