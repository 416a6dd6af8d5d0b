/*
 * Screen header that combines a MenuPlate title with a back button, a sort button and further
 * button hooks. A screen picks an eState. show records that state, activates the object, starts
 * loading the title sprite whose resource name is found in res_plate_text at the enum's index, and
 * shows the back button. When RuntimeData.loadPlate reports success, the sprite goes to
 * MenuPlate.show together with a plate type from plateType; on failure the plate is hidden. The
 * event properties forward handlers either to the header's own back button or to every MenuPlate
 * variant.
 */
using UnityEngine;
using System.Collections;


public class commonButtons : MonoBehaviour {
	/// <summary>
	/// The order of these values must match res_plate_text, which is indexed by (int)eState. A new
	/// value needs a new entry at the same position in that table.
	/// </summary>
	public enum eState{
		none,
		
		doll,
		doll_box,
		doll_evolution,
		doll_party,
		doll_sabbox,
		doll_sale,
		doll_strengthen,
		
		friend,
		friend_approve,
		friend_greet,
		friend_List,
		friend_mail,
		friend_request,
		friend_search,
		friend_select,
		
		menu,
		menu_dolllist,
		menu_help,
		menu_news,
		menu_option,
		menu_others,
		menu_profile,
		menu_property,
		menu_ranking,
		
		present,
		
		quest_map,
		quest_stage,
		
		result_clear,
		result_continue,
		result_get,
		
		shop,
		shop_boxextention,
		shop_buy,
		shop_get,
		shop_sabboxextention,
		
		summon,
		summon_event,
		summon_normal,
		summon_rare,
		
		user,
		
		menu_help_01,
		menu_help_02,
		menu_help_03,
		menu_help_04,
		menu_help_05,
		menu_help_06,
		
		event_boss_01,
		event_day_01,
		event_enhance_01,
		event_vs_01,
		event_vs_02,
		event_vs_03,
		event_vs_04,
		event_vs_05,
		
		quest_kakunin,
		
		menu_plate_menu_kishuhen,
		
		loginbonus_renzoku,
		loginbonus_tuusan,

		home,
		gatya_result,
		movie_setting,
		
		multi_battle,
		sponsor_choice,

		participation_recruit,
		puppet_party_confirmation,
		puppet_multi_party,
		ranking_cost,
		ranking_damage,
		ranking_reward,
		serialcode,
		puppet_change,
		
		classchange,
	}
	
	private eState m_state;
	/// <summary>
	/// Setting the state runs the full show, including activating the object, loading the plate and
	/// showing the back button. Reading it gives none whenever the object is inactive, whatever
	/// m_state holds.
	/// </summary>
	public eState state {
		set {
			show(value);
		}
		get {
			if (!gameObject.activeSelf) {
				return eState.none;
			}
			return m_state;
		}
	}
	
	[SerializeField]
	private MenuPlate menuPlate;
	
    [SerializeField]
    public BackButton backButton;

	[SerializeField]
	private SortButton sortButton;

	[SerializeField]
	private CtrlButton removeButton;
	
	[SerializeField]
	private Sprite[] titles;
	
    /// <summary>
    /// Resource names of the title sprites, indexed by enum value. Example: (int)eState.summon_rare
    /// selects "new_menu_plate_rare_gatya", and all five shop states share "new_menu_plate_shop".
    /// </summary>
    private static string[] res_plate_text = new string[]{ 
	string.Empty,									// none,
	
	string.Empty,									// doll,
	"new_menu_plate_puppet_box",					// doll_box,
	string.Empty,									// doll_evolution,
	"new_menu_plate_puppet_party",					// doll_party,
	string.Empty,									// doll_sabbox,
	"new_menu_plate_puppet_sale",					// doll_sale,
	"new_menu_plate_puppet_strengthen",				// doll_strengthen,
	
	string.Empty,									// friend,
	"new_menu_plate_friend_approval",				// friend_approve,
	string.Empty,									// friend_greet,
	"new_menu_plate_friendlist",					// friend_List,
	"new_menu_plate_mail",							// friend_mail,
	"new_menu_plate_friend_application",			// friend_request,
	"new_menu_plate_friend_search",					// friend_search,
	"new_menu_plate_friend_select",					// friend_select,
	
	string.Empty,									// menu,
	"new_menu_plate_puppetlist",					// menu_dolllist,
	string.Empty,									// menu_help,
	string.Empty,									// menu_news,
	"new_menu_plate_option",						// menu_option,
	string.Empty,									// menu_others,
	"new_menu_plate_profile",						// menu_profile,
	string.Empty,									// menu_property,
	string.Empty,									// menu_ranking,

	string.Empty,									// present,
	
	string.Empty,									// quest_map,
	"new_menu_plate_quest_stage",					// quest_stage,
	
	string.Empty,									// result_clear,
	string.Empty,									// result_continue,
	"new_menu_plate_result_get",					// result_get,
	
	"new_menu_plate_shop",							// shop,
	"new_menu_plate_shop",							// shop_boxextention,
	"new_menu_plate_shop",							// shop_buy,
	"new_menu_plate_shop",							// shop_get,
	"new_menu_plate_shop",							// shop_sabboxextention,
	
	"new_menu_plate_gatya",							// summon,
	"new_menu_plate_event_gatya",					// summon_event,
	"new_menu_plate_normal_gatya",					// summon_normal,
	"new_menu_plate_rare_gatya",					// summon_rare,
	
	string.Empty,									// user,
	
	string.Empty,									// menu_help_01,
	string.Empty,									// menu_help_02,
	string.Empty,									// menu_help_03,
	string.Empty,									// menu_help_04,
	string.Empty,									// menu_help_05,
	string.Empty,									// menu_help_06,
	
	string.Empty,									// event_boss_01,
	string.Empty,									// event_day_01,
	string.Empty,									// event_enhance_01,
	string.Empty,									// event_vs_01,
	string.Empty,									// event_vs_02,
	string.Empty,									// event_vs_03,
	string.Empty,									// event_vs_04,
	string.Empty,									// event_vs_05,
	
	"new_menu_plate_quest_final_indorsement",		// quest_kakunin,
	
	"new_menu_plate_kishuhen",						// menu_plate_menu_kishuhen
	string.Empty,									// loginbonus_renzoku
	string.Empty,									// loginbonus_tuusan
	
	"new_top_menu_plate",							// home,
	"new_menu_plate_gatya_result",					// gatya_result,
	"new_menu_plate_movie_setting",					// movie_setting
	
	// めにゅー
	"new_menu_plate_multi_battle",					// multi_battle
	"new_menu_plate_sponsor_choice",				// sponsor_choice
	
	"new_menu_plate_participation_recruit",			// participation_recruit
	
	"new_menu_plate_puppet_party_confirmation",		// puppet_party_confirmation
	"new_menu_plate_puppet_multi_party",			// puppet_multi_party
	"new_menu_plate_ranking_cost",					// ranking_cost
	"new_menu_plate_ranking_damage",				// ranking_damage
	"new_menu_plate_ranking_reward",				// ranking_reward
	"new_menu_plate_serialcode",					// serialcode
	"new_menu_plate_puppet_change",					// puppet_change
	
	"new_menu_plate_classchange",					// クラスチェンジ
	string.Empty,
	};

    private static string menu_plate_res {
        get { return "pot/UI/07_ext/menu_plate/"; }
    }
	
	/// <summary>
	/// Groups states into the plate type passed to MenuPlate.show, and any state not listed falls
	/// through to 2. Example: friend_mail gives 1, friend_search gives 2, and summon_rare gives 6.
	/// </summary>
	private int plateType(eState state){
        switch (state) {
            case eState.none: return 4;

            case eState.result_clear:
            case eState.result_continue:
            case eState.result_get:
            case eState.loginbonus_renzoku:
            case eState.loginbonus_tuusan:
                return 5;

            case eState.quest_map:
            case eState.quest_stage:
                return 3;

            case eState.doll_box:
            case eState.doll_evolution:
            case eState.doll_sale:
            case eState.doll_strengthen:
            case eState.home:
            case eState.menu_dolllist:
                return 0;

            case eState.friend_mail:
                return 1;

            case eState.summon:
            case eState.summon_event:
            case eState.summon_normal:
                case eState.summon_rare:
                return 6;

            default: break;
        }
        return 2;
	}
	
	private IEnumerator menuPlateShow(eState state)
	{
		yield return null;
		string fileName = res_plate_text[(int)state];
		Sprite sprite = null;
        if (fileName != null) {
            sprite = Resources.Load<Sprite>(menu_plate_res + fileName);
        }
		if(sprite == null){
			menuPlate.show("@");
		}
		else{
			menuPlate.show(sprite,plateType(state));
		}
	}
	
	/// <summary>
	/// Loading is asynchronous through a coroutine, so the title appears only when the callback
	/// runs, after show has already returned. The callback treats r == 0 as success and reads data
	/// as a Sprite; any other code hides the plate.
	/// </summary>
	private void __showPlate(eState state)
	{
		// プレートを出す
		StartCoroutine(
			RuntimeData.loadPlate(res_plate_text[(int)state], 
				(int r, long l, object data) => {
				if (r == 0) {
					Sprite sprite = data as Sprite;
					menuPlate.show(sprite, plateType(state));
				}
				else {
					menuPlate.hide();
				}
			}
		));
	}

	public void show(eState state){
		// m_state is updated only here. showTitleOnly, show(string) and hide all leave it
		// unchanged.
		m_state = state;
		gameObject.SetActive(true);
		__showPlate(state);
        backButton.show();
	}
	
	public void showTitleOnly(eState state){
		gameObject.SetActive(true);
		__showPlate(state);
        backButton.hide();
	}
	
	/// <summary>
	/// Hides the title but keeps the header active and the back button shown.
	/// </summary>
	public void showBackButtonOnly()
	{
		gameObject.SetActive(true);
		menuPlate.hide();
		backButton.show();
	}

	/// <summary>
	/// Shows the text plate directly, with no resource loading.
	/// </summary>
	public void show(string text){
		gameObject.SetActive(true);
		menuPlate.show(text);
        backButton.show();
	}

	/// <summary>
	/// The GameObject stays active, so the state getter still reports the last m_state after
	/// hiding.
	/// </summary>
	public void hide(){
		menuPlate.hide();
        backButton.hide();
	}
	
	public void backButtonHide () {		
        // Deactivates the back button's object instead of calling its hide.
        backButton.gameObject.SetActive(false);
	}

	/// <summary>
	/// True only while the plate sits in its stay clip, so it is false during both the show and
	/// hide animations.
	/// </summary>
	public bool isShow {
		get { return (menuPlate.state == MenuPlate.eState.stay); }
	}

	/// <summary>
	/// True only once the plate has reached its none clip.
	/// </summary>
	public bool isHide{
		get { return (menuPlate.state == MenuPlate.eState.none); }
	}
	
	public void showState(){
		menuPlate.show();
	}
	
	
	/// <summary>
	/// This goes to the header's own backButton, not to the back buttons inside the MenuPlate
	/// variants that onBackButtonTaped targets.
	/// </summary>
	public Control.Event onBackEvent {
		set { this.backButton.onTapedEvent = value; }
        get { return this.backButton.onTapedEvent; }
	}

	public Control.Event onSortEvent {
		set { menuPlate.onSortButtonTaped = value; }
	}

	public Control.Event onRemoveEvent {
		set { menuPlate.onRemoveButtonTaped = value; }
	}
	
	public Control.Event onReciptAllEvent {
		set { menuPlate.onRecipAllButtonTaped = value; }
	}
	
	public Control.Event onGachaEvent {
		set { menuPlate.onGachaButtonTaped = value; }
	}
	
	/// <summary>
	/// Converts between the sort button's int mode and SortDialog.eResult by casting.
	/// </summary>
	public SortDialog.eResult SortMode {
		get {
			return (SortDialog.eResult)sortButton.mode;
		}
		set {
			sortButton.mode = (int)value;
		}
	}
}
