/*
 * Builds a panel of achievement bars and lights each bar's star from a map's clear record. show
 * instantiates the prefab and calls Init, which creates one bar per configured position.
 * SetAchievement then reads a map's achievement flags and toggles the stars of the first three
 * bars. Init must run first, because SetAchievement indexes achievement_bar_list directly.
 */
using UnityEngine;
using System.Collections.Generic;
using pot;

public class AchievementPlate : MonoBehaviour
{
	[SerializeField]
	private GameObject
							barPrefab = null;
	[SerializeField]
	private Transform
							bar_origin = null;
	[SerializeField]
	private List<Transform>
							achievementPos = new List<Transform>(); //	表示バーの配置オフセット座標
	
	List<AchievementBar>
							achievement_bar_list = new List<AchievementBar>(); //	表示バー配列（作成、達成でTrue等年制御）
	
	//	演出表示処理
	static public	AchievementPlate show(GameObject prefab)
	{
		GameObject				obj = (GameObject)Instantiate( prefab, Vector3.zero, Quaternion.identity ); 
		AchievementPlate
								cs_plate = obj.GetComponent<AchievementPlate>();
		cs_plate.Init();
		return	cs_plate;
	}
	
	
	//	サブシーン用初期化
	public	void	Init()
	{
		string[] achievementStr = { 
			pot.MstData.LibraryTextData["acm-1"],
			pot.MstData.LibraryTextData["acm-2"],
			pot.MstData.LibraryTextData["acm-3"],
		};
		
		// The bar count follows achievementPos, which may hold at most three entries because
		// achievementStr has three. SetAchievement needs at least three bars.
		int	num = achievementPos.Count;
		for(int i=0; i<num; i++){
			AchievementBar	addBar	= AchievementBar.show( barPrefab );
			addBar.Text.text = achievementStr[i];
			addBar.Star.enabled = false;
			// Each bar is parented under bar_origin before its localPosition is set, so each
			// offset is measured from bar_origin.
			addBar.transform.parent = bar_origin;
			addBar.transform.localPosition = achievementPos[i].localPosition;
			achievement_bar_list.Add( addBar );
		}
	}
	
	//	Achievementsの情報を渡す
	public void	SetAchievement( int r_map_id )
	{
		if( null == pot.UsrData.StageClear ) return;
		
		//	Achievementsの情報を整形して渡す処理
		EAchievement	achievement = pot.UsrData.StageClear.getAchievements( r_map_id );
		
		if( EAchievement.ACHEVEMENT_NONE != achievement )
		{
			// Each star tests one bit; for example, flags ACHEVEMENT_1|ACHEVEMENT_3 light bars 0
			// and 2 and leave bar 1 off.
			achievement_bar_list[0].Star.enabled = ( EAchievement.ACHEVEMENT_NONE != ( achievement & EAchievement.ACHEVEMENT_1 ) );
			achievement_bar_list[1].Star.enabled = ( EAchievement.ACHEVEMENT_NONE != ( achievement & EAchievement.ACHEVEMENT_2 ) );
			achievement_bar_list[2].Star.enabled = ( EAchievement.ACHEVEMENT_NONE != ( achievement & EAchievement.ACHEVEMENT_3 ) );
		}
		else{
			achievement_bar_list[0].Star.enabled = false;
			achievement_bar_list[1].Star.enabled = false;
			achievement_bar_list[2].Star.enabled = false;
		}
	}
	
	void Start()
	{
	}
	
	void Update()
	{
	}
}
