/*
 * Fills a map caption plate: the map name sprite, stamina and wave counts, achievement stars,
 * stats panel visibility, and the select button's locked or open state. show instantiates the
 * prefab and runs Init. ButtonStateChange and selectReset later switch the button between open and
 * clear, and selectArrow is shown only while it is clear. The name sprite comes from the quest
 * asset bundle through findMapName.
 */
using UnityEngine;
using System.Collections.Generic;
using pot;

public class MapCaption : MonoBehaviour
{
	public enum eShowMode{
		_none_ = 0,
		stage = 1,
		map = 2,
	}
	
	[SerializeField]
	private SpriteRenderer
							map_name = null;
	
	[SerializeField]
	private headerNum
							stamina = null;
	[SerializeField]
	private headerNum
							wave = null;
	
	[SerializeField]
	private GameObject
							statsu_transform = null;
	
	[SerializeField]
	private List<GameObject>
							achievement_star = null;
	
	[SerializeField]
	private MapSelectButton
							map_select_button = null;
	
	[SerializeField]
	private GameObject
							selectArrow = null;
	
	MstStageManagementData	management_data;
	eShowMode				show_mode;
	
	//	生成
	static public MapCaption show(GameObject prefab, MstStageManagementData managementData, eShowMode mode, bool select, bool open ){
		GameObject obj = (GameObject)Instantiate( prefab, Vector3.zero, Quaternion.identity ); 
		MapCaption cs_mapCaption = obj.GetComponent<MapCaption>();
		cs_mapCaption.Init( managementData, mode, select, open );
		return cs_mapCaption;
	}
	
	//	初期化
	public void Init( MstStageManagementData managementData, eShowMode mode, bool select, bool open )
	{
		management_data = managementData;
		
		//	仮表示
		MstMapData	map_data = MstData.LibraryQuestStage.getMap( managementData.MapId );
		// An unknown MapId logs an error and returns before anything else is set, leaving the
		// prefab's default sprite, numbers and button state.
		if( null == map_data ){
			Logger.LogError("map_data == null");
			return;
		}
		
		map_name.sprite = findMapName(management_data);

		stamina.setValue( map_data.Stamina );
		wave.setValue( map_data.MapSelectEncountNum );
		
		if( null != UsrData.StageClear ){
			//	Achievementsの情報を整形して渡す処理
			EAchievement	achievement = UsrData.StageClear.getAchievements( managementData.ReferenceMapID );
		
			// With no achievement bits set, the stars keep the active state they have in the
			// prefab. Otherwise each star follows one bit; for example, ACHEVEMENT_2 alone shows
			// only star 1.
			if( EAchievement.ACHEVEMENT_NONE != achievement )
			{
				achievement_star[0].SetActive( EAchievement.ACHEVEMENT_NONE != ( achievement & EAchievement.ACHEVEMENT_1 ) );
				achievement_star[1].SetActive( EAchievement.ACHEVEMENT_NONE != ( achievement & EAchievement.ACHEVEMENT_2 ) );
				achievement_star[2].SetActive( EAchievement.ACHEVEMENT_NONE != ( achievement & EAchievement.ACHEVEMENT_3 ) );
			}
			
			// _none_ leaves the stats panel untouched, and this whole switch is skipped when
			// StageClear is null.
			switch(mode){
			case eShowMode.stage:
				statsu_transform.SetActive( true );
				break;
			case eShowMode.map:
				statsu_transform.SetActive( false );
				break;
			}
		}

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
		if(map_select_button.state == MapSelectButton.eState.clear){
			ButtonStateChange(MapSelectButton.eState.open);
		}
	}
	
	//	マッププレートをアセットバンドルから見つけてくる処理
	static	public Sprite	findMapName(MstStageManagementData managementData)
	{
		// ResMapName is used as a format string with no arguments, so it must contain no brace
		// placeholders. A missing bundle or asset yields null.
		string name = string.Format( managementData.ResMapName );
		AssetBundle bundle = RuntimeData.GetBundle("quest");
		if( null != bundle)
		{
			return bundle.Load(name, typeof(Sprite)) as Sprite;
		}
		return null;
	}
}
