/*
 * Runs the quest-clear result screen as a scene: onLoad caches the dropped items and queues asset
 * loads, onInit applies the coin, stone and exp rewards to UsrData and builds the exp gauge, and
 * onUpdate drives a two-level state machine each frame. main_phase, set through MainPhase, picks
 * which Phase method runs, while step_phase tracks progress inside that phase and is reset to init
 * whenever the main phase changes. Steps advance directly, through StepChange's timed delay,
 * through StayCheck polling end_check_event until a dialog settles, or when the background slide
 * finishes. A run usually goes clear, achievement, rank, acquire, then optionally
 * first_clear_reward and ranking, then helper and the optional post phases, and ends by fading to
 * another scene chosen by game type and tutorial progress. A separate tutorial branch drives the
 * newtutorial_2_2 menu through TutorialStep2.
 */
using UnityEngine;
using pot;
using Calrivio.peripheral;

/// <summary>
/// Scene whose lifecycle hooks (request, load, init, update, dispose) are called by SceneBase. All
/// per-screen progress is kept in the instance fields below, which are shared by the phase methods.
/// </summary>
public class ui_gameClear_result : SceneBase
{
    /// <summary>
    /// Releases every loaded card sprite and the unused Resources assets before the base cleanup,
    /// so the textures loaded for this screen, including the friend card requested in onLoad, are
    /// not kept after the scene ends.
    /// </summary>
    public override void dispose()
    {
        RuntimeData.unloadCardSpriteAll();
        Resources.UnloadUnusedAssets();
        base.dispose();
    }

	protected override bool onStart()
	{
		return true;
	}

    /// <summary>
    /// Both request hooks report readiness only while ApiService is idle, so the scene does not
    /// move on to loading while an API call is still outstanding.
    /// </summary>
    protected override bool onRequest()
    {
        return !ApiService.isBusy;
    }

    protected override bool onRequesting()
    {
        return !ApiService.isBusy;
    }

    /// <summary>
    /// Resolves the helper friend, merges each dropped item into the local item cache and queues
    /// card and bundle loads. The loading coroutine is started only after every request is queued,
    /// and onLoading then holds the scene until RuntimeData.isLoading clears.
    /// </summary>
    protected override bool onLoad()
    {
        // A FriendID of zero means no helper friend was chosen; any other value is used as a key
        // into FriendCanditate.
        if (UsrData.GameSettings.FriendID != 0)
        { friend = UsrData.FriendCanditate[UsrData.GameSettings.FriendID]; }

        //アイテムをキャッシュに追加
        foreach (var item in UsrData.GameResult.DropItems.Data)
        {
            UsrData.localItemAdd(item);
        }
        
        //フレンドのキャラをキャッシュに追加
        if (null != friend)
        {
            // Only the friend's unit card is requested, looked up through its master ID.
            RuntimeData.requestLoadCard(MstData.GetUnit(friend.Unit.MstID));
        }

        // onInit loads the stage and map name sprites from this bundle, so it has to be requested
        // here, before loading starts.
        RuntimeData.requestLoadBundle("quest");
        supportMstId = CommonFunction.LeaderCharaLoad();
        StartCoroutine(RuntimeData.loadResource());
        return true;
    }

    protected override bool onLoading()
    {
        return !RuntimeData.isLoading;
    }

    /// <summary>
    /// Top-level phases. onUpdate dispatches on main_phase, and each Phase method moves to the next
    /// value through MainPhase when its own steps reach end.
    /// </summary>
    public enum eMainPhase {
        _none,
        init,
        clear,
        achievement,
        rank,
        first_clear_reward,
        acquire,
        tutorial,
        treasure,
        ranking,
        lobiPost,
        lobiPostError,
        helper,
        end,
    }

    public static newtutorial_2_2 tutorial_scene_2 = null;

    /// <summary>
    /// Assigning the current value returns early, so step_phase is not reset. Any real change
    /// restarts the new phase at StepPhase.init and toggles the UI pieces that belong to that
    /// phase.
    /// </summary>
    public eMainPhase MainPhase
    {
        get { return main_phase; }
        set {
            if(main_phase == value){return;}
            main_phase = value;
            step_phase = StepPhase.init;
            switch(main_phase){
            case eMainPhase.tutorial:
                break;

            case eMainPhase.achievement:
                break;

            case eMainPhase.first_clear_reward:
                // The first-clear caption is visible only during first_clear_reward and is hidden
                // again when acquire starts.
                first_clear_acquire_text.SetActive(true);
                break;

            case eMainPhase.acquire:
                first_clear_acquire_text.SetActive(false);
                break;

            case eMainPhase.treasure:
                treasureFrame.ChestTransform(true);
                break;

            case eMainPhase.helper:

                //フレンドよだRequestボタンが存在しているので、ヘルパー
                //にいったら消しておく。
                back_info.gameObject.SetActive(false);
                break;

            case eMainPhase.lobiPost:
                back_info.gameObject.SetActive(false);
                break;

            case eMainPhase.lobiPostError:
                back_info.gameObject.SetActive(false);
                break;
            }
        }
    }


    //----------------------------------------------------------
    public enum StepPhase {
        _none, // 自動進行(なし)
        init,

        /// <summary>
        /// Set by StepChange. While step_phase is delay, onUpdate counts step_timer up to
        /// step_delay and then switches to next_change_step.
        /// </summary>
        delay,
        
        move_bg,
        move_bg_after,
        wait,
        dialog_create,
        wait_achievement_stone_get,
        achievement_stone_get,

        treasure_main,
        firstClear_main,


        rank_coin,
        rank_coin_bonus,
        rank_exp,
        rank_count_up,
        rank_gaugeUp,
        rank_log,

        tStep1,
        tStep2,
        tStep3,

        helper_main,
        helper_max,
        helper_wait,

        
        ranking_up_damage,
        ranking_up_damage_show,
        ranking_up_cost,
        ranking_up_cost_show,
        ranking_up_init,
        

        next,
        end,
    }
    /// <summary>
    /// Sub-steps of StepTreasure's chest loop. They are kept in acquire_step_phase, separate from
    /// step_phase, so the chest sequence can progress while step_phase stays unchanged.
    /// </summary>
    public enum AcquireStepPhase 
    {
        init, 
        acquire_chestOpen,
        acquire_chestOpenWait,
        acquire_chestHide,
        acquire_chestHideWait,
        acquire_unitShow, 
        acquire_unitShowWait,
        acquire_main,
        next, 
        end, 
    }


    float gaugeSpeed = 1f;
    /// <summary>
    /// Number of ranks gained from this battle's exp. It is computed in onInit and decremented by
    /// each level-up callback, so UsrData.Status.Rank - upRank is the rank currently shown while
    /// the gauge animates.
    /// </summary>
    int upRank;
    /// <summary>
    /// Schedules a step after step_delay seconds (0.4 by default): step_phase becomes delay, and
    /// onUpdate later swaps in next_change_step once the timer passes the delay.
    /// </summary>
    void StepChange(StepPhase step)
    {
        step_timer = 0.0f;
        step_phase = StepPhase.delay;
        next_change_step = step;
    }
    public GameObject levelUpObject;

    /// <summary>
    /// Starts true and is cleared in onInit when the result has no first-clear reward; PhaseAcquire
    /// reads it to decide whether first_clear_reward runs.
    /// </summary>
    bool first_clear = true;

    public GameObject friendDialog;
    public GameObject friendApplyDialog;
    public GameObject achievementDialogPrefab;
    public GameObject lobiPostDialogPrefab;
    public GameObject lobiWorningDialogPrefab;
    public GameObject achievementStoneGetPrefab;
    public GameObject acquireResultDialogPrefab;
    public GameObject rankingResultDialogPrefab;
    public GameObject rankingUpDialogPrefab;

    [SerializeField] 
    GameObject resultBgRoot;

    [SerializeField]
    GameObject[] resultBg;
    [SerializeField]
    Animator bgAnim;

    /// <summary>
    /// Indices into resultBg: first is element 0 and Second is element 1. none makes ResultBgSet
    /// hide every background.
    /// </summary>
    public enum eBg {
        none = -1,
        first = 0,
        Second,
    }

    [SerializeField]
    GameObject gameclearObject;
    [SerializeField]
    GameObject stageName;
    [SerializeField]
    GameObject mapName;

    [SerializeField]
    PluralFireworksManager fireworksManager;

    [SerializeField]
    GameObject friendResultPrefab;

    /// <summary>
    /// In multi battles this holds every non-null co-player, so PhaseHelper can offer a friend
    /// request to each one in turn.
    /// </summary>
    HelperFriendList friend_player_ids = new HelperFriendList();
    bool multiBattle = false;

    [SerializeField]
    GameObject acquire_text;
    [SerializeField]
    GameObject first_clear_acquire_text;



    float step_timer = 0.0f;
    /// <summary>
    /// Used by wait_achievement_stone_get: the stone dialog appears after wait_delay seconds, or at
    /// once when a tap sets wait_timer to wait_delay.
    /// </summary>
    float wait_delay = 0.5f;
    float wait_timer = 0.0f;
    /// <summary>
    /// Target step for StepChange's delay; it is read only when step_phase is delay.
    /// </summary>
    StepPhase next_change_step = StepPhase.init;

    AcquireStepPhase acquire_step_phase = AcquireStepPhase.init;
    eMainPhase main_phase = eMainPhase.init;
    StepPhase step_phase = StepPhase.init;
    /// <summary>
    /// Pause, in seconds, that StepChange puts between the end of one count-up and the start of the
    /// next step.
    /// </summary>
    float step_delay = 0.4f;

    [SerializeField]
    GameObject speechDialogPrefab;

    [SerializeField]
    CharaSprite dami_chara_sprite;

    SpeechDialog speech_dialog;

    int supportMstId;
    AchievementDialog achievement_dialog;
    CommonDialog stone_get_dialog;
    CommonDialog common_dialog;
    ResultAnime result_anime;
    ui_result_Info result_info;
    FriendResultDialog friendResultDialog;
    bool coin_achievement_bonus;
    bool stone_achievement_bonus;
    pot.UsrFriendStatus friend;

    [SerializeField] GetPresent treasureFrame;
    [SerializeField] ui_result_Info Info;
    [SerializeField] acquirePane acquirePane;
    [SerializeField] acquirePane acquirePaneFirst;

    [SerializeField]
    Control backyard;
    /// <summary>
    /// Set by the backyard control's tap handler. Phases reset it to false just before they start
    /// waiting on it, so only taps made after that point count.
    /// </summary>
    bool backyard_taped = false;

    [SerializeField] ui_result_Info back_info;

    GaugeRise gauge_rise;

    pot.UsrPlayerStatusData result_player_status = null;
	pot.UsrGameResult usr_game_result = null;

    bool isTutorial = false;
    int  tutorial_map_nubmer;
    /// <summary>
    /// Step that StayCheck applies once end_check_event returns true; it goes back to _none after
    /// it has been applied.
    /// </summary>
    StepPhase next_step = StepPhase._none;

    delegate bool DialogCreateEndCheck();
    /// <summary>
    /// Completion test installed by DialogCreate or PhaseRankUp for the dialog currently being
    /// waited on.
    /// </summary>
    DialogCreateEndCheck end_check_event = null;

    /// <summary>
    /// Base coin reward, taken from the reward bonus only when that bonus is a coin item.
    /// </summary>
    int reward_coin;
    /// <summary>
    /// Coins actually credited: equal to reward_coin, or 1.5 times it when the achievement bonus
    /// applies.
    /// </summary>
    int reward_coin_pulas;
    /// <summary>
    /// Exp from this battle; it is the target of the exp display and is also passed to GaugeRise.
    /// </summary>
    int get_player_exp;

	/// <summary>
	/// Applies every reward to UsrData before any animation runs, so the counters and gauge on
	/// screen only replay values that are already stored. It also sets up the scene chrome, the exp
	/// gauge, the name sprites and the multi-battle friend list.
	/// </summary>
	protected override bool onInit()
	{
		// Tutorial battles record their map number, converted from the reference map ID.
		if(UsrData.GameRequest.GameType == pot.UsrGameRequest.eGameType.eTutorial) {
			isTutorial = true;
			tutorial_map_nubmer = MstData.ReferenceMapIdConvertMapNumber (UsrData.GameSettings.ReferenceMapID);
		}
        usr_game_result = UsrData.GameResult;

        // Stage management data for the cleared map; it supplies the resource names of the stage
        // and map title sprites.
        MstStageManagementData smd = MstData.LibraryStageManagementData.Get(usr_game_result.RefMapID);

        SceneBase.BGM("63_クエスト結果");

        root.enableAll();

        headerBar.hide();

        commonButtons.showTitleOnly(commonButtons.eState.result_clear);

        telopBar.hide();
        shortcutBar.hide();

        root.backgroundSprite.gameObject.SetActive(true);
        //ステータスバー、戻るボタンを無効化
        if (commonButtons.backButton != null)
        { commonButtons.backButton.gameObject.SetActive(false); }        


        if(fireworksManager != null)
        {
            fireworksManager.Init(PluralFireworksManager.PluralFireworksKind.normal);
        }
        Time.timeScale = 1.0f;

        // When the reward bonus is not a coin item, reward_coin and reward_coin_pulas both stay 0.
        if (usr_game_result != null && usr_game_result.RewardBonu.itemKind == ItemKind.coin)
        {
            reward_coin = usr_game_result.RewardBonu.itemAmount;
            reward_coin_pulas = reward_coin;
        }
                
        // Example: a 100-coin reward with AchievemrntBonus 2 gives reward_coin_pulas = (int)(100 *
        // 1.5f) = 150. A bonus above 2 also passes the next check and adds one stone.
        if (usr_game_result.AchievemrntBonus > 1)
        {
            reward_coin_pulas = (int)(reward_coin * 1.5f);
            coin_achievement_bonus = true;
        }

        if (usr_game_result.AchievemrntBonus > 2)
        {
            ++UsrData.Status.Stone;
            stone_achievement_bonus = true;
        }

        // The bonus-adjusted total is credited at once, and the header is refreshed so it shows
        // the new coin count.
        UsrData.Status.Coin += reward_coin_pulas;
        ui_root.instance.headerBar.refresh();

        Info.CoinTextHide();
        Info.ExpTextHide();

        get_player_exp = usr_game_result.PlayerExp;

        Info.CoinText.text = "0";
        Info.ExpText.text = "0";
        Info.NextExpText.text = "0";
        // The bar starts at the pre-battle progress rate, read from OldStatus before this battle's
        // exp is added.
        Info.ExpBar.value = StatusCalculate.PlayerExpRate(UsrData.OldStatus);

        upRank = UsrData.OldStatus.Rank;
        // The rank is read again after TotalExp grows. Example: rank 5 before and rank 7 after
        // gives upRank 2; no rank change gives 0.
        UsrData.OldStatus.TotalExp += usr_game_result.PlayerExp;

        if(upRank < UsrData.OldStatus.Rank)
        {
            upRank = UsrData.OldStatus.Rank - upRank;
        }
        else
        {
            upRank = 0;
        }

        Debug.Log("player経験値：" + usr_game_result.PlayerExp);

        float gauge_speed;

        // Distance the gauge has to travel, measured in bar lengths. Example: upRank 2, a new rate
        // of 0.3 and an old fill of 0.8 give 2 + 0.3 - 0.8 = 1.5.
        gauge_speed = (int)upRank;

        gauge_speed += StatusCalculate.PlayerExpRate(UsrData.OldStatus);
        gauge_speed -= Info.ExpBar.value;


        // The gauge starts from the pre-battle rank (current rank minus upRank) for its max exp,
        // and is given the bar, the next-exp text and the exp text to update as it rises.
        gauge_rise = new GaugeRise(
            gauge_speed,
            StatusCalculate.PlayerNextMaxExp(UsrData.OldStatus.Rank - upRank), StatusCalculate.PlayerToNextExp(UsrData.OldStatus),
            Info.ExpBar, null, 
            Info.NextExpText, null, Info.ExpText, 
            get_player_exp);

        
        // onEndEvent moves the rank phase to next, and onLevelUpEvent advances the displayed rank
        // and returns the max exp of the next bar.
        gauge_rise.onEndEvent = GaugeRise_onEndEvent;
        gauge_rise.onLevelUpEffectEvent = GaugeRise_onLevelUpEffect;
        gauge_rise.onLevelUpEvent = GaugeRise_onLevelUpEvent;
        gauge_rise.LevelUpWait = true;

        // treasureFrame is prepared from the same result; ChestEndEvent is registered as its end
        // callback.
        treasureFrame.baseInit(usr_game_result);
        treasureFrame.onEndEvent = ChestEndEvent;
        
        string stageName = smd.ResStageName;
        // Relies on the "quest" bundle requested in onLoad having finished loading before onInit
        // runs.
        Info.StageName.sprite = RuntimeData.GetBundle("quest").Load(stageName, typeof(Sprite)) as Sprite;

        string mapName = smd.ResMapName;
        Info.MapName.sprite = RuntimeData.GetBundle("quest").Load(mapName, typeof(Sprite)) as Sprite;

        // Every background stays hidden until the achievement phase selects one.
        ResultBgSet(eBg.none);

        // back_info shows the same stage and map sprites as Info.
        back_info.MapName.sprite = Info.MapName.sprite;
        back_info.StageName.sprite = Info.StageName.sprite;

        // Resolves the helper friend the same way onLoad does, keyed by FriendID.
        if (pot.UsrData.GameSettings.FriendID != 0) {
			friend = pot.UsrData.FriendCanditate[pot.UsrData.GameSettings.FriendID];
		}

        // Any tap on backyard sets the flag; phases that wait for a backyard tap clear it once
        // they consume it.
        backyard.onTapedEvent = (sender, id, status) => {
            backyard_taped = true;
        };

        Info.gameObject.SetActive(false);

        touch = Touch.Instance;


        // Without a first-clear reward list, or when this was not a first clear, the
        // first_clear_reward phase is reached only through the stone bonus.
        if (usr_game_result.RewardDrop == null || (usr_game_result.FirstClear == false))
        {
            first_clear = false;
        }

        //クエストクリアした時に処理される
        switch (UsrData.GameSettings.GameType)
        {
            // マルチ
            case UsrGameRequest.eGameType.eMulti:
                //フレンド表示をするか
                friend_player_ids = new HelperFriendList();
                // Null slots in the multi-player info are skipped, and every other co-player is
                // queued for the helper phase.
                foreach (var multiUsr in UsrData.GameMultiPlayerInfo)
                {
                    if (null == multiUsr)
                    {
                        continue;
                    }

                    friend_player_ids.Append(multiUsr);

                }
                multiBattle = true;
                break;
        }

        
        //上限開放 ==　2のレイド
        //cRaid 1, pRaid 2 (MultiRoomKind)
        //クエストまたはマルチで上限銀以外の場合覚える。
        if (RuntimeData._multi_kind == 0 || multiBattle == false)
        {
            int next_map = MstData.LibraryStageManagementData.getNextReferenceMap(UsrData.GameSettings.ReferenceMapID);
            //BattleResultで進化後のマップが解放されているかもありますが現状はここです。
            if (UsrData.isMapOpen(next_map) == false)
            {
                ui_quest.setSelect(next_map);
            }
            UsrData.Status.QuestAdvance.SaveAdvanceQuest_rMapId(next_map);

            // Falls back to MstData.DefaultReferenceMapID when GameSettings is null.
            int before_battle = (UsrData.GameSettings != null) ?
    UsrData.GameSettings.ReferenceMapID : MstData.DefaultReferenceMapID;

            int sbn = MstData.ReferenceMapIdConvertStageNumber(before_battle);
            int nbn = MstData.ReferenceMapIdConvertStageNumber(next_map);
        }
       

        return base.onInit();
	}

	/// <summary>
	/// Order of work in each frame: the tutorial overlay, the fireworks, the current main phase,
	/// the delay timer, StayCheck and the background slide. A step set by the last three is
	/// therefore first seen by a phase handler on the next frame.
	/// </summary>
	protected override bool onUpdate()
	{
        if (isTutorial_2)
        {
            TutorialUpdate_2();
        }

        if(fireworksManager != null)
        {
            fireworksManager.doUpdate();
        }

        switch (main_phase)
        {
        case eMainPhase.init:
            // init only moves the scene into clear; the step reset done by the MainPhase setter
            // prepares PhaseClear.
            MainPhase = eMainPhase.clear;
            break;

        case eMainPhase.clear:
            PhaseClear();
            break;

        case eMainPhase.achievement:
			PhaseAchievement();
			break;

        case eMainPhase.rank:
            PhaseRankUp();
            break;

        case eMainPhase.first_clear_reward:
            PhaseFarstClearReward();
            break;

		case eMainPhase.acquire:
			PhaseAcquire();
			break;

        case eMainPhase.ranking:
            PhaseRanking();
            break;

        case eMainPhase.lobiPost:
            PhaseLobiPost();
            break;

        case eMainPhase.lobiPostError:
            PhaseLobiPostError();
            break;

		case eMainPhase.helper:
			PhaseHelper();
			break;

        // No handler runs here; the chest sequence is not driven from this phase by onUpdate.
        case eMainPhase.treasure:
            break;
        
        case eMainPhase.end:
			// The end phase picks the scene to return to from the game type.
			switch (UsrData.GameSettings.GameType)
            {
                case UsrGameRequest.eGameType.eQuest:
                    {
                        // After a quest on MultiOpenMapID the player deck is reloaded before
                        // returning home.
                        if (UsrData.GameResult.RefMapID == UsrData.MultiOpenMapID)
                        {
                            //解放されたマップのクエストだったなら
                            //デッキを更新しておくことで安心安全
                            UsrData.loadPlayerDeck();
                        }
                        fadeToEnd(root.sceneBattleReturn, "ui_home");
                    }
                    break;

                case UsrGameRequest.eGameType.eMulti:
                    {
                        fadeToEnd(root.sceneBattleReturn, "ui_home");
                    }
                    break;

                case UsrGameRequest.eGameType.eEvent:
                    {
                        fadeToEnd(root.sceneBattleReturn, "ui_home");
                    }
                    break;

                case UsrGameRequest.eGameType.eTutorial:
                    // Tutorial step 2 with TutorialFirst 0 records the next tutorial steps and
                    // returns home. Otherwise the tutorial 2 overlay is started, and the
                    // isTutorial_2 guard keeps step1 from being entered again on later frames.
                    if (UsrData.LocalSettings.TutorialStep == 2)
                    {
                        if (UsrData.LocalSettings.TutorialFirst == 0)
                        {
                            UsrData.tutolialStep(3, 8);
                            UsrData.LocalSettings.TutorialStep2 = 1;
                            fadeToEnd("ui_home");
                        }
                        else if (!isTutorial_2)
                        {
                            isTutorial_2 = true;
                            TutorialStep2 = Tutorial2Phase.step1;
                        }
                    }
                    else if (UsrData.LocalSettings.TutorialStep == 5)
                    {
                        if (UsrData.LocalSettings.TutorialFirst == 1)
                        {
                            UsrData.tutolialStep(6, 6);
                        }
                        else
                        {
                            UsrData.tutolialStep(7);
                        }
                        UsrData.LocalSettings.TutorialStep2 = 1;
                        fadeToEnd("ui_home");
                    }
                    break;

                default:
                    fadeToEnd("ui_home", "ui_home");
                    break;
            }
			break;
        }

        switch (step_phase)
        {
        // Example: with step_delay 0.4 at 60 fps, about 24 frames of deltaTime accumulate before
        // next_change_step takes over; the timer is reset so the next delay starts from 0.
        case StepPhase.delay:

            if(step_timer >= step_delay){
                step_timer = 0.0f;
                step_phase = next_change_step;
            }else{
                step_timer += Time.deltaTime;
            }
			break;
        }
        // Runs after the phase handler, so a dialog that settles during this frame switches the
        // step for the next frame.
        StayCheck();

        ResultBgSlideUpdate();
        return true;
    }

    /// <summary>
    /// Kinds of dialog DialogCreate can open; each has its own prefab and completion rule.
    /// </summary>
    public enum DialogKind
    {
        Achievement,
        StoneGet,
        Acquire,
        Ranking,
        Helper,
        LobiPost,
        LobiPostError,

        Tutorial_1,
        Tutorial_2,
    }

    /// <summary>
    /// Puts the step into dialog_create and opens the requested dialog under this transform. For
    /// most kinds it also installs end_check_event and next_step, so StayCheck moves to next once
    /// the dialog settles. The helper dialog instead relies on the background slide to reach next.
    /// </summary>
    void DialogCreate(DialogKind kind, StepPhase next)
    {
		step_phase = StepPhase.dialog_create;
        switch (kind)
        {
        case DialogKind.Achievement:
            achievement_dialog = AchievementDialog.show(achievementDialogPrefab, UsrData.GameResult.AchievementBool, reward_coin);
            achievement_dialog.transform.parent = transform;
            end_check_event = () =>
            {
                // The achievement dialog counts as finished once its NextFlag is raised, not when
                // it reaches the stay animation state.
                if (achievement_dialog != null && achievement_dialog.NextFlag)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            };
            next_step = next;
            break;

        case DialogKind.StoneGet:
            stone_get_dialog = CommonDialog.show(achievementStoneGetPrefab);
            stone_get_dialog.transform.parent = transform;
            end_check_event = () =>
            {
                if (stone_get_dialog != null && stone_get_dialog.AnimeState == CommonDialog.eStatus.stay)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            };
            next_step = next;
            break;

        case DialogKind.Acquire:
            common_dialog = CommonDialog.show(acquireResultDialogPrefab);
			// The acquire dialog's own ui_result_Info gets the same stage and map sprites as the
			// main Info panel.
			result_info = common_dialog.gameObject.GetComponent<ui_result_Info>();
			result_info.MapName.sprite = Info.MapName.sprite;
			result_info.StageName.sprite = Info.StageName.sprite;
            common_dialog.transform.parent = transform;
            end_check_event = () =>
            {
                if (common_dialog != null && common_dialog.AnimeState == CommonDialog.eStatus.stay)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            };
            next_step = next;
            break;

        case DialogKind.Ranking:
            // The ranking dialog receives the total and ranking values for both damage and cost
            // from the game result.
            common_dialog = GameResultRankingDialog.show(rankingResultDialogPrefab, UsrData.GameResult.TotalDamage, UsrData.GameResult.RankingDamage, UsrData.GameResult.TotalCost, UsrData.GameResult.RankingCost);
            common_dialog.transform.parent = transform;
            end_check_event = () =>
            {
                if (common_dialog != null && common_dialog.AnimeState == CommonDialog.eStatus.stay)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            };
            next_step = next;
            break;

        case DialogKind.LobiPost:
            // No new end_check_event is installed for the post dialogs; PhaseLobiPost and
            // PhaseLobiPostError poll common_dialog.isEnd themselves.
            common_dialog = lobiPostDialog.show(lobiPostDialogPrefab);
            common_dialog.transform.parent = transform;
            next_step = next;
            break;

        case DialogKind.LobiPostError:

            //6801はかなりエラーの種類ががあり過ぎるから6801t
            common_dialog = lobiWorningDialog.show(lobiWorningDialogPrefab,
                MstData.LibraryTextData["dt6801t"],MstData.LibraryTextData["dt6801"]);
            common_dialog.transform.parent = transform;
            next_step = next;
            break;

        case DialogKind.Helper:

            // Opens nothing when friend is null. A player who is not yet a friend gets the apply
            // dialog with the dt4401 text; an existing friend gets the plain dialog.
            if (friend != null)
            {
                //フレンド状態ではない場合はApply表示
                if (friend.FriendStatus != FriendStatus.friend)
                {
                    common_dialog = FriendRequestDialog.show(friendApplyDialog, friend, multiBattle);
                    common_dialog.text_label.text = MstData.LibraryTextData["dt4401"];
                }
                else
                {
                    common_dialog = FriendRequestDialog.show(friendDialog, friend, multiBattle);
                }

                common_dialog.transform.parent = transform;
                // The dialog root is moved to this scene's layer here, because LayerChange only
                // changes the layers of its descendants.
                common_dialog.gameObject.layer = gameObject.layer;
                Vector3 pos; pos = new Vector3();
                pos.x = 0;
                pos.y = -2.0f;
                // The dialog is placed at local (0, -2, -10) under this scene.
                pos.z = -10f;
                common_dialog.transform.localPosition = pos;


                LayerChange(common_dialog.gameObject.transform, "ui2D_Body2");

                // The dialog slides in from x = 80, and when it arrives ResultBgSlideUpdate sets
                // step_phase to next.
                ResultBgSlideSet(common_dialog.gameObject, next);
            }
            break;

        case DialogKind.Tutorial_1:
            // Any open speech bubble is destroyed before the new one is shown, so at most one
            // exists at a time.
            if (speech_dialog != null)
            {
                speech_dialog.destroy();
                speech_dialog = null;
            }
            speech_dialog = SpeechDialog.showPrincess(speechDialogPrefab, MstData.LibraryTextData["ST-1-22"], false, false);
            next_step = next;
            end_check_event = () =>
            {
                if (speech_dialog != null && speech_dialog.AnimeState == CommonDialog.eStatus.stay)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            };
            break;

        case DialogKind.Tutorial_2:
            if (speech_dialog != null)
            {
                speech_dialog.destroy();
                speech_dialog = null;
            }
            speech_dialog = SpeechDialog.showPrincess(speechDialogPrefab, MstData.LibraryTextData["ST-1-23"], false, false);
            next_step = next;
            end_check_event = () =>
            {
                if (speech_dialog != null && speech_dialog.AnimeState == CommonDialog.eStatus.stay)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            };
            break;
        }
    }

    /// <summary>
    /// Does nothing while next_step is _none. Otherwise it tests end_check_event each frame, and on
    /// the first true result applies next_step and clears it, so the transition happens only once.
    /// </summary>
    void StayCheck()
    {
        if (next_step == StepPhase._none) { return; }

        if (end_check_event != null) {
            if (end_check_event()) {
                step_phase = next_step;
                next_step = StepPhase._none;
            }
        }
    }

    /// <summary>
    /// Shows the game-clear banner, waits for a tap and then destroys the banner and enters the
    /// achievement phase.
    /// </summary>
    void PhaseClear()
    {
        switch (step_phase)
        {
            case StepPhase.init:
                if (bgAnim != null)
                {
                    bgAnim.gameObject.SetActive(true);
                }

                // The null check keeps a second banner from being created if init runs again.
                if (common_dialog == null)
                {
                    common_dialog = CommonDialog.show(gameclearObject);
                    common_dialog.transform.parent = transform;
                }
                step_phase = StepPhase.dialog_create;
                break;

            case StepPhase.dialog_create:

                if (touch.isTaped(0))
                {
                    step_phase = StepPhase.end;
                    return;
                }
                break;

            // The banner is destroyed at once, with no closing animation, before the phase
            // changes.
            case StepPhase.end:
                if (common_dialog != null)
                {
                    common_dialog.destroy();
                    common_dialog = null;
                }
                MainPhase = eMainPhase.achievement;
                break;
        }
    }


    /// <summary>
    /// Brings in the header and the first background, slides it into place, shows the achievement
    /// dialog and lets a tap skip its animation before moving on to rank.
    /// </summary>
    void PhaseAchievement()
    {
        switch (step_phase)
        {
            case StepPhase.init:

                // Lobi
                if (!multiBattle && !UsrData.LocalSettings.isTutorial)
                { LobiService.StopCapture(); }


                headerBar.onInit();
                headerBar.show();

                //ステータスバー、戻るボタンを無効化
                commonButtons.showTitleOnly(commonButtons.eState.result_get);
                root.commonButtons.backButton.gameObject.SetActive(false);

                // move_bg has no case in this method, so the phase idles until the slide finishes
                // and sets move_bg_after.
                ResultBgSlideSet(resultBgRoot, StepPhase.move_bg_after);
                ResultBgSet(eBg.first);

                step_phase = StepPhase.move_bg;
				break;

            case StepPhase.move_bg_after:
                // StayCheck moves the step to end once the dialog raises NextFlag.
                DialogCreate(DialogKind.Achievement, StepPhase.end);
                break;

            case StepPhase.dialog_create:

                // A tap, or autoSkip, calls skip on the dialog; the step stays dialog_create until
                // StayCheck sees NextFlag.
                if (touch.isTaped(0) || autoSkip)
                {
                    achievement_dialog.skip();
                    return;
                }

                break;

            case StepPhase.end:

                // With no result animation active the scene moves straight to the rank phase.
                if (result_anime == null)
                {
                    MainPhase = eMainPhase.rank;
                }

                if (result_anime != null && result_anime.isEnd)
                {
                    result_anime.destroy();
                    result_anime = null;
                }


                break;
        }

    }

    /// <summary>
    /// State for the single running count-up: the target text, the start value, the amount to add,
    /// the step that follows, and the elapsed time against a 1-second duration.
    /// </summary>
    bool autoSkip;
    TextMesh count_up_num;
    int init_num;
    int up_num;
    StepPhase end_step;
    float count_delay = 1.0f;
    float count_timer = 0.0f;
    
    /// <summary>
    /// Records what to count; up_num is the difference, so counting from 100 to 150 stores init_num
    /// 100 and up_num 50. CountUpUpdate and CountUpSkip do the display.
    /// </summary>
    void CountUpShow(TextMesh num, int init_num, int end_num, StepPhase end_step)
    {
        count_up_num = num;
        this.init_num = init_num;
        up_num = end_num - init_num;
        this.end_step = end_step;
    }
    /// <summary>
    /// Example: counting 0 to 150 coins, at 0.4 s it shows (int)(150 * 0.4) + 0 = 60, formatted
    /// with group separators by "#,0". Because count_delay is 1, elapsed seconds act as the
    /// fraction done; after that CountUpSkip finishes.
    /// </summary>
    void CountUpUpdate()
    {
        if (count_timer > count_delay)
        {
            CountUpSkip();
        }
        else
        {
            count_timer += Time.deltaTime;
            count_up_num.text = ((int)(up_num * count_timer) + init_num).ToString("#,0");
        }
    }
    /// <summary>
    /// Shows the exact final value, resets the timer for the next count and schedules end_step
    /// through StepChange, so the next step starts after step_delay.
    /// </summary>
    void CountUpSkip()
    {
        count_timer = 0;
        count_up_num.text = (up_num + init_num).ToString("#,0");
        StepChange(end_step);
    }
    RankingUpDialog ranking_up_dialog;
    /// <summary>
    /// True while the base coin count runs, so a tap at that point can jump over the bonus count as
    /// well.
    /// </summary>
    bool form_rank_coin = true;
    /// <summary>
    /// Shows the Info panel, counts up the coins (and the bonus coins), shows the exp and runs the
    /// exp gauge through any rank-ups, then moves on to acquire.
    /// </summary>
    void PhaseRankUp()
    {
        switch (step_phase)
        {
            case StepPhase.init:
                Info.gameObject.SetActive(true);
                step_phase = StepPhase.wait;
                break;

            // The test is installed again on every frame spent in wait; StayCheck switches to
            // rank_coin once Info reaches the stay state.
            case StepPhase.wait:
                end_check_event = () =>
                {
                    if (Info != null && Info.AnimeState == CommonDialog.eStatus.stay)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                };
                next_step = StepPhase.rank_coin;
                break;

            // The count from 0 to reward_coin is followed by the bonus count when the coin bonus
            // applies, otherwise by exp.
            case StepPhase.rank_coin:
                step_phase = StepPhase.rank_count_up;
                form_rank_coin = true;
                Info.CoinTextShow();
                if (coin_achievement_bonus)
                {
                    CountUpShow(Info.CoinText, 0, reward_coin, StepPhase.rank_coin_bonus);
                }
                else
                {
                    CountUpShow(Info.CoinText, 0, reward_coin, StepPhase.rank_exp);
                }
                break;

            // Opens the bonus display and counts from reward_coin up to reward_coin_pulas, for
            // example from 100 to 150.
            case StepPhase.rank_coin_bonus:
                step_phase = StepPhase.rank_count_up;
                form_rank_coin = false;
                Info.ResultBounsDailogShow();
                CountUpShow(Info.CoinText, reward_coin, reward_coin_pulas, StepPhase.rank_exp);
                break;

            // The step moves straight to rank_gaugeUp, where gauge_rise, which was given
            // Info.ExpText, updates the exp figures while the bar rises.
            case StepPhase.rank_exp:
                step_phase = StepPhase.rank_gaugeUp;
                Info.ExpTextShow();
                CountUpShow(Info.ExpText, 0, get_player_exp, StepPhase.rank_gaugeUp);
                break;

            case StepPhase.rank_count_up:
                if (touch.isTaped(0) || autoSkip)
                {
                    // A tap during the base count, with a bonus due, retargets the count to the
                    // bonus range, so CountUpSkip shows reward_coin_pulas and schedules rank_exp
                    // directly.
                    if (coin_achievement_bonus && form_rank_coin)
                    {
                        Info.ResultBounsDailogShow();
                        CountUpShow(Info.CoinText, reward_coin, reward_coin_pulas, StepPhase.rank_exp);
                    }
                    CountUpSkip();
                    return;
                }
                CountUpUpdate();
                break;

            case StepPhase.rank_gaugeUp:
                if (touch.isTaped(0) || autoSkip)
                {
                    // Skipping finishes the gauge, and one more doUpdate applies the skipped state
                    // in the same frame.
                    gauge_rise.Skip();
                    gauge_rise.doUpdate();
                    return;
                }
                // The header exp gauge mirrors the Info bar while it rises.
                if (headerBar.GaugeExp != null)
                {
                    headerBar.GaugeExp.value = Info.ExpBar.value;
                }
                gauge_rise.doUpdate();
                break;

            case StepPhase.next:
                step_phase = StepPhase.end;
                break;

            case StepPhase.end:

				if (result_anime == null)
				{
					MainPhase = eMainPhase.acquire;
				}
				if (result_anime != null)
				{
					result_anime.destroy();
					result_anime = null;
				}
                break;

            // Nothing runs during delay, so onUpdate's timer can hand over to the scheduled step.
            case StepPhase.delay:
                break;


            // Any other step keeps the gauge running and mirrored in the header.
            default:
                if (headerBar.GaugeExp != null)
                {
                    headerBar.GaugeExp.value = Info.ExpBar.value;
                }
                gauge_rise.doUpdate();
                break;
        }
    }

    /// <summary>
    /// Compares the stamina of the rank just below the displayed rank with that of the displayed
    /// rank. Example: stamina 50 and then 52 gives a message that stamina rose by 2 to 52; an
    /// unchanged value gives an empty string.
    /// </summary>
    public string LevelUpStaminaText()
    {
        MstRankupData prev_rank = MstData.RankupTable.GetRankFromRank(UsrData.Status.Rank - upRank - 1);
        MstRankupData next_rank = MstData.RankupTable.GetRankFromRank(UsrData.Status.Rank - upRank);
        
        string text = string.Empty;

        int plus_stamina = (next_rank.Stamina - prev_rank.Stamina);
        if(plus_stamina == 0)
        {
            text = string.Empty;
        }
        else
        {
            text = string.Format(
				"スタミナ上限が{0}増えて{1}になりました。",
                plus_stamina, next_rank.Stamina);
        }
        return text;
    }

    public string LevelUpFriendText()
    {
        MstRankupData next_rank = MstData.RankupTable.GetRankFromRank(UsrData.Status.Rank - upRank);

        string text = string.Empty;

        int plus_stamina = 0;
        if (plus_stamina == 0)
        {
            text = string.Empty;
        }
        else
        {
            text = string.Format(
				"フレンド上限が{0}増えて{1}になりました。",
                plus_stamina, next_rank.Stamina);
        }
        return text;
    }

    public bool GaugeRise_onLevelUpEffect()
    {
        return false;
    }

    /// <summary>
    /// With no result animation, or one that has already finished, the rank phase moves to next. An
    /// animation that is still running is told to close_out and the step is left unchanged.
    /// </summary>
    public void GaugeRise_onEndEvent()
    {
        if (result_anime == null)
        {
        }

        else if (!result_anime.isEnd)
        {
            result_anime.AnimeState = ResultAnime.eStatus.close_out;
            return;
        }
        step_phase = StepPhase.next;

    }

    /// <summary>
    /// Each level-up lowers upRank by one, so the displayed rank rises by one. Example: Status.Rank
    /// 7 with upRank 2 gives rank 6 on the first call. The rank is clamped to at least 1, and the
    /// method returns 0 at or past the last rank in RankupTable, otherwise the max exp of the new
    /// rank.
    /// </summary>
    public int GaugeRise_onLevelUpEvent()
    {
        upRank--;
        int rank = UsrData.Status.Rank - upRank;
        if (rank  < 1)
        {
            rank = 1;
        }
        headerBar.Rank = rank;

        if (rank >= MstData.RankupTable.Data.Count - 1)
        {
            return 0;
        }

        return StatusCalculate.PlayerNextMaxExp(rank);
    }

    /// <summary>
    /// Opens the treasure chests one by one using the openChest index. It plays a sound by content
    /// kind, waits for each opening animation and passes one frame through each of the hide and
    /// show steps. Example: AcquireNum 3 opens indices 0, 1 and 2 and then sets step_phase to next.
    /// </summary>
    void StepTreasure()
    {
        Debug.Log(step_phase);
        switch (acquire_step_phase)
        {
            case AcquireStepPhase.init:
                openChest = 0;
                acquire_step_phase = AcquireStepPhase.acquire_chestOpen;
                // With no chests the loop goes straight to next.
                if (treasureFrame.AcquireNum > 0)
                {
                    acquire_step_phase = AcquireStepPhase.acquire_chestOpen;
                }
                else
                {
                    acquire_step_phase = AcquireStepPhase.next;
                }
                break;

            case AcquireStepPhase.acquire_chestOpen:
                switch (treasureFrame.isContentItemKind(openChest))
                {
                    case ItemKind.unit: SceneBase.SE("61"); break;
                    case ItemKind.coin: SceneBase.SE("59"); break;
                    case ItemKind.stone: SceneBase.SE("60"); break;
                    case ItemKind.gacha_ticket:
                    // Gacha tickets and power items share one sound and play it through
                    // ui_root.instance rather than SceneBase.
                    case ItemKind.power_item: ui_root.instance.SE("58"); break;
                }

                treasureFrame.OpenAnime(openChest);
                acquire_step_phase = AcquireStepPhase.acquire_chestOpenWait;
                break;

            case AcquireStepPhase.acquire_chestOpenWait:
                if (treasureFrame.isOpenAnime(openChest))
                {
                    acquire_step_phase = AcquireStepPhase.acquire_chestHide;
                }
                break;

            case AcquireStepPhase.acquire_chestHide:
                acquire_step_phase = AcquireStepPhase.acquire_chestHideWait;
                break;

            case AcquireStepPhase.acquire_chestHideWait:
                acquire_step_phase = AcquireStepPhase.acquire_unitShow;
                break;

            case AcquireStepPhase.acquire_unitShow:
                acquire_step_phase = AcquireStepPhase.acquire_unitShowWait;
                break;

            case AcquireStepPhase.acquire_unitShowWait:
                acquire_step_phase = AcquireStepPhase.acquire_main;
                break;

            case AcquireStepPhase.acquire_main:
                openChest++;
                // The loop continues while a chest remains at the new index: AcquireNum >=
                // openChest + 1.
                if (treasureFrame.AcquireNum >= (openChest + 1))
                {
                    acquire_step_phase = AcquireStepPhase.acquire_chestOpen;
                }
                else
                {
                    acquire_step_phase = AcquireStepPhase.next;
                }
                break;

            case AcquireStepPhase.next:
                step_phase = StepPhase.next;
                break;
        }
    }

    /// <summary>
    /// Slides in the second background, lists the first-clear reward items, optionally shows the
    /// stone bonus dialog, waits for a tap and then moves to ranking or helper.
    /// </summary>
    void PhaseFarstClearReward()
    {
        switch(step_phase)
        {
            case StepPhase.init:
                ResultBgSlideSet(resultBgRoot, StepPhase.move_bg_after);
                ResultBgSet(eBg.Second);
                step_phase = StepPhase.move_bg;
                break;

            case StepPhase.move_bg_after:
                // The first-clear pane is filled from RewardDrop with false as its second
                // argument; PhaseAcquire passes true for the normal drops.
                acquirePaneFirst.setItems(UsrData.GameResult.RewardDrop, false);
                DialogCreate(DialogKind.Acquire, StepPhase.wait);
                break;

            case StepPhase.wait:
                acquirePaneFirst.gameObject.SetActive(true);
                backyard_taped = false;
                step_phase = StepPhase.treasure_main;
                break;

            case StepPhase.treasure_main:

                if (touch.isTaped(0))
                {
                    acquirePaneFirst.OpenSkip();
                    // acquireSkip is a field, so it stays set after this frame.
                    acquireSkip = true;
                }

                acquirePaneFirst.doUpdateOpen();
                if (acquirePaneFirst.isOpenEnd || acquireSkip)
                {
                    // Without the stone bonus the step goes to next. After a skip the stone dialog
                    // opens at once; otherwise it opens after wait_delay.
                    if (!stone_achievement_bonus)
                    {
                        step_phase = StepPhase.next;
                    }
                    else if (acquireSkip)
                    {
                        DialogCreate(DialogKind.StoneGet, StepPhase.next);
                        step_phase = StepPhase.achievement_stone_get;
                    }
                    else
                    {
                        step_phase = StepPhase.wait_achievement_stone_get;
                    }
                    backyard_taped = false;
                }
                break;

            case StepPhase.wait_achievement_stone_get:
                if(touch.isTaped(0))
                {
                    // A tap makes the timer reach the delay, so the dialog opens on this same
                    // frame.
                    wait_timer = wait_delay;
                    backyard_taped = false;
                }
                if(wait_timer >= wait_delay)
                {
					DialogCreate(DialogKind.StoneGet, StepPhase.next);
                    step_phase = StepPhase.achievement_stone_get;
                    wait_timer = 0.0f;
                }
                else
                {
                    wait_timer += Time.deltaTime;
                }
                break;

            // Idle while StayCheck waits for the stone dialog to settle and then sets next.
            case StepPhase.achievement_stone_get:
                break;

            case StepPhase.next:
                // With fewer than 10 reward drops, or none, any tap continues; with 10 or more
                // only a tap on backyard does.
                if ((UsrData.GameResult.RewardDrop == null || UsrData.GameResult.RewardDrop.Count < 10) ?
					touch.isTaped(0) : backyard_taped)
				{
                    backyard_taped = false;
                    if (common_dialog != null)
                    {
                        common_dialog.Close();
                    }

                    if (stone_get_dialog != null)
                    {
                        stone_get_dialog.Close();
                    }
                    acquirePaneFirst.gameObject.SetActive(false);

                    step_phase = StepPhase.end;
				}
				break;

			case StepPhase.end:

                // The phase changes only after common_dialog is gone; closed dialogs are destroyed
                // in this step once their isEnd is true.
                if (common_dialog == null)
				{
                    if (usr_game_result.hasRanking)
                    {
                        MainPhase = eMainPhase.ranking;
                    }
                    else
                    {
                        MainPhase = eMainPhase.helper;
                    }
				}
				if (common_dialog != null && common_dialog.isEnd)
				{
					common_dialog.destroy();
					common_dialog = null;
				}

                if (stone_get_dialog != null && stone_get_dialog.isEnd)
                {
                    stone_get_dialog.destroy();
                    stone_get_dialog = null;
                }

				break;
        }
    }
    bool acquireSkip = false;
    /// <summary>
    /// Fills the drop pane, shows the acquire dialog, lets a tap skip the item reveal and, after a
    /// further tap, closes everything and picks the next phase.
    /// </summary>
    void PhaseAcquire()
    {
        switch (step_phase)
        {
            case StepPhase.init:
                acquirePane.setItems(UsrData.GameResult.DropItems.Data, true);
                DialogCreate(DialogKind.Acquire, StepPhase.wait);
                break;
            // On a backyard tap the speech bubble is closed and the acquire dialog opened.
            // DialogCreate then replaces tStep2 with dialog_create, and StayCheck later sets wait.
            case StepPhase.tStep1:
                if (backyard_taped)
                {
                    if (speech_dialog != null)
                    {
                        speech_dialog.Close();
                    }
                    step_phase = StepPhase.tStep2;
                    DialogCreate(DialogKind.Acquire, StepPhase.wait);
                }
                break;

            case StepPhase.tStep2:

                break;

            case StepPhase.wait:
                acquirePane.gameObject.SetActive(true);
                backyard_taped = false;
                step_phase = StepPhase.treasure_main;
                break;

            case StepPhase.treasure_main:

                // A tap finishes the item reveal and goes straight to next without running
                // doUpdateOpen for this frame.
                if (touch.isTaped(0))
                {
                    acquirePane.OpenSkip();
                    step_phase = StepPhase.next;
                    backyard_taped = false;
                    return;
                }

                acquirePane.doUpdateOpen();
                if (acquirePane.isOpenEnd)
                {
                    step_phase = StepPhase.next;
                    backyard_taped = false;
                }
                break;

            case StepPhase.next:
                // With fewer than 12 drops any tap continues; with 12 or more only a tap on
                // backyard does.
                if ((UsrData.GameResult.DropItems.Data.Count < 12) ?
                    touch.isTaped(0) : backyard_taped)
                {
                    backyard_taped = false;
                    if (achievement_dialog != null)
                    {
                        achievement_dialog.Close();
                    }
                    Info.gameObject.SetActive(false);
                    if (common_dialog != null)
                    {
                        common_dialog.Close();
                    }
                    acquirePane.gameObject.SetActive(false);

                    step_phase = StepPhase.end;
                }
                break;

            case StepPhase.end:

                if (common_dialog == null)
                {
                    // first_clear_reward runs for a first clear or for the stone bonus; after
                    // that, ranking runs only when the result has ranking data.
                    if (first_clear || stone_achievement_bonus)
                    {
                        MainPhase = eMainPhase.first_clear_reward;
                    }
                    else if (usr_game_result.hasRanking)
                    {
                        MainPhase = eMainPhase.ranking;
                    }
                    else
                    {
                        MainPhase = eMainPhase.helper;
                    }
                }

                if (achievement_dialog != null && achievement_dialog.isEnd)
                {
                    achievement_dialog.destroy();
                    achievement_dialog = null;
                }

                if (common_dialog != null && common_dialog.isEnd)
                {
                    common_dialog.destroy();
                    common_dialog = null;
                }
                break;
        }
    }
    
    /// <summary>
    /// Slides in the second background with the stage and map names, shows a rank-up dialog for
    /// damage and then for cost when each applies, then the ranking dialog, and goes on to helper
    /// after a tap.
    /// </summary>
    void PhaseRanking()
    {
        switch (step_phase)
        {
            case StepPhase.init:

                ResultBgSlideSet(resultBgRoot, StepPhase.ranking_up_damage);
                ResultBgSet(eBg.Second);
                stageName.SetActive(true);
                mapName.SetActive(true);
                step_phase = StepPhase.move_bg;
                break;

            case StepPhase.ranking_up_damage:

                // Example: RankingMeData.Damage 5000 and RankingDamage 4200 show dialog kind 0
                // with 800. A zero Damage, or a difference of 0 or less, skips to cost.
                int ranking_up_damage = UsrData.RankingMeData.Damage - UsrData.GameResult.RankingDamage;
                if (UsrData.RankingMeData.Damage != 0 && ranking_up_damage > 0)
                {
                    ranking_up_dialog = RankingUpDialog.show(rankingUpDialogPrefab, 0, ranking_up_damage);
                    ranking_up_dialog.transform.parent = transform;

                    step_phase = StepPhase.ranking_up_damage_show;
                }
                else
                {
                    step_phase = StepPhase.ranking_up_cost;
                }
                break;

            case StepPhase.ranking_up_damage_show:

                // The step moves on once the rank-up dialog ends or no longer exists.
                if(ranking_up_dialog == null || ranking_up_dialog.isEnd)
                {
                    step_phase = StepPhase.ranking_up_cost;
                }
                break;

            case StepPhase.ranking_up_cost:

                // Same test for cost, shown with dialog kind 1.
                int ranking_up_cost = UsrData.RankingMeData.Cost - UsrData.GameResult.RankingCost;
                if (UsrData.RankingMeData.Cost != 0 && ranking_up_cost > 0)
                {
                    ranking_up_dialog = RankingUpDialog.show(rankingUpDialogPrefab, 1, ranking_up_cost);
                    ranking_up_dialog.transform.parent = transform;

                    step_phase = StepPhase.ranking_up_cost_show;
                }
                else
                {
                    step_phase = StepPhase.ranking_up_init;
                }
                break;

            case StepPhase.ranking_up_cost_show:

                if(ranking_up_dialog == null || ranking_up_dialog.isEnd)
                {
                    step_phase = StepPhase.ranking_up_init;
                }
                break;

            case StepPhase.ranking_up_init:

                // StayCheck sets wait once the ranking dialog settles, and wait moves straight to
                // next.
                DialogCreate(DialogKind.Ranking, StepPhase.wait);
                break;

            case StepPhase.wait:
                step_phase = StepPhase.next;
                break;

            case StepPhase.next:

                if (touch.isTaped(0))
                {
                    if (common_dialog != null)
                    {
                        common_dialog.Close();
                    }
                    step_phase = StepPhase.end;
                }
                break;

            case StepPhase.end:

                // The move to helper waits until the closed dialog has been destroyed.
                if (common_dialog == null)
                {
                    MainPhase = eMainPhase.helper;
                }

                if (common_dialog != null && common_dialog.isEnd)
                {
                    common_dialog.destroy();
                    common_dialog = null;
                }
                break;
        }
    }
    
    int openChest = 0;
    bool chest_end = false;
    
    #region Scene処理
    #region Phase処理

    /// <summary>
    /// Shows the post prompt and posts the capture only when the player answers ok; either answer
    /// leads to the end phase.
    /// </summary>
    void PhaseLobiPost()
    {
        switch (step_phase)
        {
            case StepPhase.init:
                DialogCreate(DialogKind.LobiPost, StepPhase.wait);
                break;

            case StepPhase.wait:
            // Both steps are handled, so the answer is read whether or not StayCheck has already
            // switched the step to wait.
            case StepPhase.dialog_create:

                //Stepが移動したら処理される
                if (common_dialog != null && common_dialog.isEnd)
                {
                    switch (common_dialog.result)
                    {
                        case CommonDialog.eResult.ok:
                            LobiService.PostCapture(0L, "ストラテジー");
                            break;

                        case CommonDialog.eResult.cansel:
                            break;
                    }
                    common_dialog.destroy();
                    common_dialog = null;
                    step_phase = StepPhase.next;
                }
                break;

            case StepPhase.next:
                step_phase = StepPhase.end;
                break;

            case StepPhase.end:
                MainPhase = eMainPhase.end;
                break;
        }
    }

    /// <summary>
    /// Shows the post-error dialog and moves to the end phase after it closes.
    /// </summary>
    void PhaseLobiPostError()
    {
        switch (step_phase)
        {
            case StepPhase.init:
                DialogCreate(DialogKind.LobiPostError, StepPhase.wait);
                break;

            case StepPhase.wait:
                if (common_dialog != null && common_dialog.isEnd)
                {
                    common_dialog.destroy();
                    common_dialog = null;
                    step_phase = StepPhase.next;
                }
                break;

            case StepPhase.next:
                step_phase = StepPhase.end;
                break;

            case StepPhase.end:
                MainPhase = eMainPhase.end;
                break;
        }
    }

    /// <summary>
    /// Offers a friend request to the helper friend, or to each co-player in a multi battle in
    /// turn, handles the reply, then decides whether to prompt a video post.
    /// </summary>
    void PhaseHelper()
    {
        switch (step_phase)
        {
            case StepPhase.init:
                // In multi battles the next co-player from the list replaces friend; an empty
                // result leaves no one to ask.
                if (multiBattle && friend_player_ids != null)
                {
                    HelperFriend next_data = friend_player_ids.NextData();
                    if (null == next_data)
                    {
                        friend = null;
                    }
                    else
                    {
                        friend = next_data.friend_status;
                    }
                }

                //フレンド状態の際表示をしない
                if (friend != null)
                {
                    // Players who are already friends are skipped.
                    if (friend.FriendStatus == FriendStatus.friend)
                    {
                        friend = null;
                    }
                }

                if (friend == null)
                {
                    step_phase = StepPhase.end;
                }
                else
                { DialogCreate(DialogKind.Helper, StepPhase.wait); }
                break;

            // On a backyard tap the speech bubble is closed and the tutorial progress is recorded
            // the same way as in onUpdate's end phase, then the scene fades home.
            case StepPhase.tStep1:

                if (backyard_taped)
                {
                    step_phase = StepPhase.tStep2;
                    if (speech_dialog != null)
                    {
                        speech_dialog.Close();
                    }

                    int ref_map = MstData.ReferenceMapIdConvertMapNumber(pot.UsrData.GameSettings.ReferenceMapID);
                    if (UsrData.LocalSettings.TutorialStep == 2)
                    {
                        UsrData.tutolialStep(3, 8);
                        UsrData.LocalSettings.TutorialStep2 = 1;
                        fadeToEnd("ui_home");
                    }
                    else if (UsrData.LocalSettings.TutorialStep == 5)
                    {
                        if (UsrData.LocalSettings.TutorialFirst == 1)
                        {
                            UsrData.tutolialStep(6, 6);
                        }
                        else
                        {
                            UsrData.tutolialStep(7);
                        }
                        UsrData.LocalSettings.TutorialStep2 = 1;
                        fadeToEnd("ui_home");
                    }
                }
                break;

            case StepPhase.tStep2:

                break;

            // Reached after StayCheck or the slide sets wait; the next frame starts handling the
            // dialog's answer.
            case StepPhase.wait:
                step_phase = StepPhase.helper_main;
                break;

            case StepPhase.helper_main:

                if (common_dialog == null) { break; }

                if (common_dialog.isEnd)
                {
                    // OK
                    if (common_dialog.result == CommonDialog.eResult.ok)
                    {
                        // When FriendPlayerMaxCheck returns true, its result dialog is pushed back
                        // in z by -2 plus backyard's z; for example, a backyard z of -5 moves it
                        // by -7. The step then waits in helper_max.
                        if (FriendPlayerMaxCheck(friendResultPrefab, out friendResultDialog))
                        {
                            if (null != friendResultDialog)
                            {
                                //位置調整。
                                Vector3 new_pos = friendResultDialog.transform.localPosition;
                                float up_point = -2.0f;
                                if (null != backyard)
                                {
                                    up_point += backyard.transform.localPosition.z;
                                }
                                new_pos.z += up_point;
                                friendResultDialog.transform.localPosition = new_pos;
                            }
                            step_phase = StepPhase.helper_max;
                        }
                        else
                        {
                            // The request is sent asynchronously and the step waits in helper_wait
                            // until the callback runs. Status 1 leads to next; anything else shows
                            // the max dialog and waits in helper_max. The callback destroys the
                            // helper dialog in both cases.
                            step_phase = StepPhase.helper_wait;
                            if (friend.FriendStatus != FriendStatus.friend)
                            {
                                UsrData.friendRequest(friend.PlayerID,
                                    1, (status, result, usr_data) =>
                                {
                                    if (status == 1)
                                    {
                                        step_phase = StepPhase.next;
                                    }
                                    else
                                    {
                                        //ダイアログを表示
                                        FriendFriendMaxDialog(friendResultPrefab, out friendResultDialog);
                                        if (null != friendResultDialog)
                                        {
                                            //位置調整。
                                            Vector3 new_pos = friendResultDialog.transform.localPosition;
                                            float up_point = -2.0f;
                                            if (null != backyard)
                                            {
                                                up_point += backyard.transform.localPosition.z;
                                            }
                                            new_pos.z += up_point;
                                            friendResultDialog.transform.localPosition = new_pos;
                                        }
                                        step_phase = StepPhase.helper_max;
                                    }
                                    if (common_dialog != null)
                                    {
                                        common_dialog.destroy();
                                        common_dialog = null;
                                    }
                                });
                            }
                            else
                            {
                                //フルールだったら申請できない
                                if (common_dialog != null)
                                {
                                    common_dialog.destroy();
                                    common_dialog = null;
                                }
                                step_phase = StepPhase.next;
                            }
                        }
                    }
                    else
                    {
                        // Any answer other than ok destroys the dialog and moves on.
                        step_phase = StepPhase.next;
                        // cansel
                        if (common_dialog != null)
                        {
                            common_dialog.destroy();
                            common_dialog = null;
                        }
                    }
                }

                break;

            case StepPhase.helper_max:
                // Stays here until FriendResultDialogUpdate returns true.
                if (FriendResultDialogUpdate(ref friendResultDialog))
                {
                    step_phase = StepPhase.next;
                }
                break;
            // Idle until the friendRequest callback sets the step.
            case StepPhase.helper_wait:

                break;

            case StepPhase.next:

                // Multi battles go back to init until the co-player list reports End, so each
                // co-player gets a turn.
                if (multiBattle && friend_player_ids != null
                    && !friend_player_ids.End)
                {
                    step_phase = StepPhase.init;
                }
                else
                {
                    step_phase = StepPhase.end;
                }
                break;

            case StepPhase.end:

                // A post or post-error phase follows only when recording was active for a
                // non-multi, non-tutorial battle; otherwise the scene ends.
                if (LobiService.LobiRecRecoding && !multiBattle && !UsrData.LocalSettings.isTutorial)
                {
                    if (LobiService.LobiHasMovie)
                    {
                        // ツイートいくよ
                        MainPhase = eMainPhase.lobiPost;
                    }
                    else
                    {
                        // ツイートいけないよ
                        MainPhase = eMainPhase.lobiPostError;
                    }
                }
                else
                {
                    MainPhase = eMainPhase.end;
                }
                break;
        }
    }

    public void ChestEndEvent()
    {
        if (!chest_end) { return; }
        chest_end = true;
    }
    
    /// <summary>
    /// Loads the stage title sprite named by ResStageName from the "quest" bundle, and returns null
    /// when that bundle is not loaded.
    /// </summary>
    public static Sprite findTitle(MstStageManagementData mmd)
	{
		string name = string.Format(mmd.ResStageName);
		AssetBundle bundle = RuntimeData.GetBundle("quest");
		if (bundle != null) {
			return bundle.Load(name, typeof(Sprite)) as Sprite;
		}
		return null;
	}
	
	/// <summary>
	/// Same as findTitle, using the map name resource.
	/// </summary>
	public static Sprite findMapName(MstStageManagementData msmd)
	{
		string name = string.Format(msmd.ResMapName);
		AssetBundle bundle = RuntimeData.GetBundle("quest");
		if (bundle != null) {
			return bundle.Load(name, typeof(Sprite)) as Sprite;
		}
		return null;
	}
    #endregion

    #region Unit ステータス

    /// <summary>
    /// When focus comes back, DollStatusEnd is called on both the treasure frame and the acquire
    /// pane before the base handling.
    /// </summary>
    public override bool onFocus(bool value)
    {
        if (value)
        {
            treasureFrame.DollStatusEnd();
            acquirePane.DollStatusEnd();
        }
        return base.onFocus(value);
    }
    #endregion
    #region Background

    /// <summary>
    /// Hides every background and then shows only the selected index, for example element 1 for
    /// Second. none leaves all of them hidden.
    /// </summary>
    void ResultBgSet(eBg bg)
    {
        foreach (GameObject go in resultBg)
        {
            go.SetActive(false);
        }
        if (bg != eBg.none)
        {
            resultBg[((int)bg)].SetActive(true);
        }
    }
    /// <summary>
    /// Recurses through every descendant of obj and leaves obj itself unchanged, which is why
    /// DialogCreate sets the root layer on its own.
    /// </summary>
    void LayerChange(Transform obj, string layerName) 
    {
        foreach (Transform child in obj)
        {
            child.gameObject.layer = LayerMask.NameToLayer("ui2D_Body2");
            LayerChange(child, layerName);
        }
    }

    #endregion

    #region background slide

    /// <summary>
    /// State of one slide-in: the moving object, the step to apply on arrival, its current x, the
    /// start offset of 80 and the duration of 0.5 seconds. slide_end_phase starts at _none, which
    /// means no slide is running.
    /// </summary>
    GameObject slide_obj;
    StepPhase slide_end_phase;
    float slide_result_bg_x = 0;
    float slide_len = 80;
    float slide_time = 0.5f;
    /// <summary>
    /// Places obj at x = 80 and records the step to apply when it reaches 0. A null obj returns
    /// before anything is recorded, so no step is scheduled.
    /// </summary>
    void ResultBgSlideSet(GameObject obj, StepPhase next)
    {
        if (obj == null)
        { return; }

        slide_obj = obj;
        slide_end_phase = next;

        slide_result_bg_x = slide_len;
        Vector3 pos = slide_obj.transform.localPosition;
        pos.x = slide_result_bg_x;
        slide_obj.transform.localPosition = pos;
    }
    void ResultBgSlideUpdate()
    {
        if (slide_end_phase == StepPhase._none) { return; }

        // Moves at 80 / 0.5 = 160 units per second; at 60 fps that is about 2.67 per frame, so the
        // slide ends after about 0.5 s. x is clamped to 0, the recorded step is applied and the
        // slide is disarmed.
        slide_result_bg_x -= slide_len * Time.deltaTime / slide_time;
        if (slide_result_bg_x < 0)
        {
            slide_result_bg_x = 0;
            step_phase = slide_end_phase;
            slide_end_phase = StepPhase._none;
        }
        Vector3 pos = slide_obj.transform.localPosition;
        pos.x = slide_result_bg_x;
        slide_obj.transform.localPosition = pos;
    }

    #endregion
    #endregion
    // 他：
    public void Check() { }

    #region Tutorial_2の制御

    /// <summary>
    /// True while the tutorial 2 overlay is being driven; it is set in onUpdate's end phase and
    /// cleared in Tutorial2_ChangeStep6.
    /// </summary>
    bool isTutorial_2 = false;
    public enum Tutorial2Phase
    {
        _none,
        step1,
        step2,
        step3,
        step4,
        step5,
        step6,
    };
    Tutorial2Phase tutorialStep2 = Tutorial2Phase._none;
    /// <summary>
    /// step1 gives newtutorial_2_2 a reference to this scene and opens its menu. Later steps call
    /// the matching init on tutorial_scene_2. Every value is written to
    /// LocalSettings.TutorialSubStep as its integer, for example 3 for step3.
    /// </summary>
    Tutorial2Phase TutorialStep2
    {
        set
        {
            tutorialStep2 = value;
            switch (tutorialStep2)
            {
                case Tutorial2Phase.step1:
                    newtutorial_2_2.ui_gameClear_result = this;
                    root.showMenu("newtutorial_2_2");
                    break;
                case Tutorial2Phase.step2:
                    tutorial_scene_2.Step2Init();
                    break;
                case Tutorial2Phase.step3:
                    tutorial_scene_2.Step3Init();
                    break;
                case Tutorial2Phase.step4:
                    tutorial_scene_2.Step4Init();
                    break;
                case Tutorial2Phase.step5:
                    tutorial_scene_2.Step5Init();
                    break;
                case Tutorial2Phase.step6:
                    tutorial_scene_2.Step6Init();
                    break;
            }

            UsrData.LocalSettings.TutorialSubStep = (int)value;
        }
    }

    /// <summary>
    /// From step2 onward this calls tutorial_scene_2.doUpdate each frame when it is set; step1
    /// instead calls StepAdd each frame through Tutorial2_FunctionStep1.
    /// </summary>
    void TutorialUpdate_2()
    {
        switch (tutorialStep2)
        {
            case Tutorial2Phase._none:
            case Tutorial2Phase.step1:
                break;
            default:
                if (tutorial_scene_2 != null)
                {
                    tutorial_scene_2.doUpdate();
                }
                break;
        }
        switch (tutorialStep2)
        {
            case Tutorial2Phase._none:
                break;

            case Tutorial2Phase.step1:
                Tutorial2_FunctionStep1();
                break;

            case Tutorial2Phase.step2:
                Tutorial2_FunctionStep2();
                break;

            case Tutorial2Phase.step3:
                Tutorial2_FunctionStep3();
                break;

            case Tutorial2Phase.step4:
                Tutorial2_FunctionStep4();
                break;

            case Tutorial2Phase.step5:
                Tutorial2_FunctionStep5();
                break;

            case Tutorial2Phase.step6:
                Tutorial2_FunctionStep6();
                break;
        }
    }

    /// <summary>
    /// Does nothing until tutorial_scene_2 has been assigned, so StepAdd is called only once the
    /// menu exists.
    /// </summary>
    void Tutorial2_FunctionStep1()
    {
        if (tutorial_scene_2 != null)
        {
            tutorial_scene_2.StepAdd();
        }
    }

    void Tutorial2_FunctionStep2()
    {

    }


    void Tutorial2_FunctionStep3()
    {

    }


    void Tutorial2_FunctionStep4()
    {

    }

    void Tutorial2_FunctionStep5()
    {

    }

    void Tutorial2_FunctionStep6()
    {

    }
    
    /// <summary>
    /// Entry point for the tutorial menu: each newtutorial_2_2 phase is mapped to the matching
    /// ChangeStep method, and step1 does nothing.
    /// </summary>
    public void Tutorial2_FunctionChangeStep(newtutorial_2_2.TutorialPhase step)
    {
        switch (step)
        {
            case newtutorial_2_2.TutorialPhase.step1:
                Tutorial2_ChangeStep1();
                break;

            case newtutorial_2_2.TutorialPhase.step2:
                Tutorial2_ChangeStep2();
                break;

            case newtutorial_2_2.TutorialPhase.step3:
                Tutorial2_ChangeStep3();
                break;

            case newtutorial_2_2.TutorialPhase.step4:
                Tutorial2_ChangeStep4();
                break;

            case newtutorial_2_2.TutorialPhase.step5:
                Tutorial2_ChangeStep5();
                break;

            case newtutorial_2_2.TutorialPhase.step6:
                Tutorial2_ChangeStep6();
                break;
        }
    }

    //再開時
    public void Tutorial2_ChangeStep1()
    {
    }

    public void Tutorial2_ChangeStep2()
    {
        TutorialStep2 = Tutorial2Phase.step2;
    }

    public void Tutorial2_ChangeStep3()
    {
        TutorialStep2 = Tutorial2Phase.step3;
    }

    public void Tutorial2_ChangeStep4()
    {
        TutorialStep2 = Tutorial2Phase.step4;
    }

    public void Tutorial2_ChangeStep5()
    {
        TutorialStep2 = Tutorial2Phase.step5;
    }

    /// <summary>
    /// Finishes the overlay: it stops further TutorialUpdate_2 calls, destroys the tutorial menu,
    /// records tutorial step (3, 8) and fades home.
    /// </summary>
    public void Tutorial2_ChangeStep6()
    {
        TutorialStep2 = Tutorial2Phase.step6;
        isTutorial_2 = false;
        tutorial_scene_2.SelfDestroy();
        UsrData.tutolialStep(3, 8);
        UsrData.LocalSettings.TutorialStep2 = 1;
        fadeToEnd("ui_home");
    }
    #endregion
}
