/*
 * Fills a map selection crystal: the map name sprite, stamina and wave counts, achievement stars,
 * stats panel, a ranking banner, and the select button's locked or open state. show instantiates
 * the prefab and runs Init. ButtonStateChange and selectReset later move the button between open
 * and clear, with selectArrow visible only while it is clear.
 */
using UnityEngine;
using System.Collections.Generic;
using pot;

public class MapSelectCrystal : MonoBehaviour
{
	public enum eShowMode{
		_none_ = 0,
		stage = 1,
		map = 2,
	}
	
	/// <summary>
	/// マップ名
	/// </summary>
	[SerializeField]
	private SpriteRenderer
							map_name = null;
	/// <summary>
	/// スタミナ
	/// </summary>
	[SerializeField]
	private headerNum
							stamina = null;
	/// <summary>
	/// ウェーブ
	/// </summary>
	[SerializeField]
	private headerNum
							wave = null;
	/// <summary>
	/// ステータス
	/// </summary>
	[SerializeField]
	private GameObject
							statsu_transform = null;
	/// <summary>
	/// Achievementsの星
	/// </summary>
	[SerializeField]
	private List<GameObject>
							achievement_star = null;
	
	/// <summary>
	/// マップ選択ボタン
	/// </summary>
	[SerializeField]
	private MapSelectButton
							map_select_button = null;
	
	[SerializeField]
	private GameObject
							selectArrow = null;
	
	[SerializeField]
	private GameObject
							rankingRoot = null;
	[SerializeField]
	private TextMesh
							rankingDamage = null;
	[SerializeField]
	private TextMesh
							rankingCost = null;
	
	MstStageManagementData	map_management_data;
	
	//	ステージ用の表示か、マップ用かを切り替えるEnumモード
	eShowMode					show_mode;
	
	static public MapSelectCrystal show(GameObject prefab, MstStageManagementData mmd, eShowMode mode, bool select, bool open ){
		GameObject obj = (GameObject)Instantiate( prefab, Vector3.zero, Quaternion.identity ); 
		MapSelectCrystal cs_mapSelectCrystal = obj.GetComponent<MapSelectCrystal>();
		cs_mapSelectCrystal.Init(mmd, mode, select, open );
		return cs_mapSelectCrystal;
	}
	
	//	初期化
	public void Init(MstStageManagementData mmd, eShowMode mode, bool select, bool open )
	{
		map_management_data = mmd;
		
		//	仮表示
		MstMapData	map_data = MstData.LibraryQuestStage.getMap( mmd.MapId );
		
		map_name.sprite = findMapName(map_management_data);

		stamina.setValue( map_data.Stamina );
		wave.setValue( map_data.MapSelectEncountNum );
		
		if( null != UsrData.StageClear ){
			//	Achievementsの情報を整形して渡す処理
			EAchievement	achievement = UsrData.StageClear.getAchievements( map_management_data.ReferenceMapID );
		
			if( EAchievement.ACHEVEMENT_NONE != achievement )
			{
				achievement_star[0].SetActive( EAchievement.ACHEVEMENT_NONE != ( achievement & EAchievement.ACHEVEMENT_1 ) );
				achievement_star[1].SetActive( EAchievement.ACHEVEMENT_NONE != ( achievement & EAchievement.ACHEVEMENT_2 ) );
				achievement_star[2].SetActive( EAchievement.ACHEVEMENT_NONE != ( achievement & EAchievement.ACHEVEMENT_3 ) );
			}
			
			// _none_ leaves the stats panel as it is, and this switch only runs when StageClear
			// exists.
			switch(mode){
			case eShowMode.stage:
				statsu_transform.SetActive( true );
				break;
			case eShowMode.map:
				statsu_transform.SetActive( false );
				break;
			}
		}
		// A nonzero Ranking shows rankingRoot with a fixed notice. Both ranking lookups need
		// UsrData.RankingDamage and UsrData.RankingCost to be loaded.
		if(map_management_data.Ranking != 0){
			int rank1 = UsrData.RankingDamage.RankingSelf.Ranking;
			int rank2 = UsrData.RankingCost.RankingSelf.Ranking;
			rankingRoot.SetActive(true);
			rankingDamage.text = "ランキング\n対象マップ！";
		}
		
		// select only hides or shows the button; open picks its sprite, so a hidden button still
		// has a state.
		map_select_button.gameObject.SetActive( select );
		if( open ){
			map_select_button.state = MapSelectButton.eState.open;
		}
		else{
			map_select_button.state = MapSelectButton.eState.locked;
		}
	}
	
	public MapSelectButton Button{
	    get { return map_select_button; }
	}
	
	// ステートに応じたボタン画像を変える
	public void ButtonStateChange(MapSelectButton.eState state){
		map_select_button.state = state;
		if(MapSelectButton.eState.clear == state){
			selectArrow.SetActive(true);
		}
		else{
			selectArrow.SetActive(false);
		}
	}
	
	// クリアボタンの再表示を書ける
	public void selectReset(){
		// Returns a clear button to open, which also hides the arrow; locked and open buttons are
		// left alone.
		if(map_select_button.state == MapSelectButton.eState.clear){
			ButtonStateChange(MapSelectButton.eState.open);
		}
	}
	
	//	マッププレートをアセットバンドルから見つけてくる処理
	static	public Sprite	findMapName(MstStageManagementData mmd)
	{
		// ResMapName acts as a format string with no arguments, so it must hold no brace
		// placeholders. A missing quest bundle or sprite gives null.
		string name = string.Format( mmd.ResMapName );
		AssetBundle bundle = RuntimeData.GetBundle("quest");
		if( null != bundle)
		{
			return bundle.Load(name, typeof(Sprite)) as Sprite;
		}
		return null;
	}
}
