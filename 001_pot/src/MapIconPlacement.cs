/*
 * Lays out map icons in a zigzag and draws dotted links between neighbours. InitPut steps each
 * icon right by the x gap between stage_1 and stage_2 and alternates their y values. When a dot
 * prefab is given, it places two dots between each consecutive pair, under a new "dot" object
 * attached to parent.
 */
using UnityEngine;
using System.Collections.Generic;

public static class MapIconPlacement{
	//	アイコンのオブジェクトと、その初期化に必要な情報を
	//	一か所にまとめた。
	public static 	void	InitPut( Vector3 stage_1, Vector3 stage_2, List<GameObject> obj_list, Transform parent, GameObject dotPrefab ){
		
		//	取得通常配置の作成
		List<Vector3>	constantly_list = new List<Vector3>();
		Vector3	constantly = stage_1;
		float	del = stage_2.x - stage_1.x;
		
		// 奇数番目を１段目にして配置する
		int i = 1;
		foreach( GameObject map_icon in obj_list ){
			// i starts at 1, so icons 1, 3 and 5 take stage_1.y, and icons 2, 4 and 6 take
			// stage_2.y.
			if( (i & 1) != 0 ){
				constantly.y = stage_1.y;
			}else{
				constantly.y = stage_2.y;
			}
			map_icon.transform.localPosition = constantly;
			constantly_list.Add(map_icon.transform.localPosition);
			constantly.x += del;
			
			i++;
		}
		
		
		// 以下ドット処理
		if( dotPrefab == null ) return;
		
		Vector3 dotPos = Vector3.zero;
		Vector3 dotDel = Vector3.zero;
		
		int dotNum = 2;
		
		GameObject	dot_parent	= new GameObject();
		dot_parent.transform.name = "dot";
		dot_parent.transform.parent = parent;
		
		//	両端アイコンの間はドットを配置しない
		bool noDotBeside = true;
		if(noDotBeside){
			dotNum += 2;
		}

		// 受け取ったVec3モノ全部使ってまーす。
		for(int j = 0; j<constantly_list.Count-1; ++j)
		{
			dotPos = constantly_list[ j ];
			Vector3 dotPos2 = new Vector3( constantly_list[ j+1 ].x, constantly_list[ j+1 ].y, constantly_list[ j+1 ].z );
			//dotの座標変更
    		DotPosChange(ref dotPos, ref dotPos2);
			
			dotDel = dotPos - dotPos2;
			// Example: for icons at (0,0) and (10,5), DotPosChange gives (1,1) and (9,4) and the
			// step is (-8,-3)/3. k=1 and k=2 place dots at about (3.67,2) and (6.33,3); k=0 and
			// k=3 are skipped.
			dotDel /= dotNum-1;
			

			for(int k=0; k<dotNum; dotPos -= dotDel, k++)
			{
				Vector3 initDotPos = dotPos;
				if( (k == 0 || k == dotNum-1) && noDotBeside ) continue;
				GameObject dotObj = GameObject.Instantiate( dotPrefab , initDotPos, Quaternion.identity ) as GameObject;
				dotObj.GetComponent<Transform>().parent = dot_parent.transform;
				dotObj.GetComponent<Transform>().localPosition = initDotPos;
			}
		}
	}
	
	// ドット位置の調整処理/2つのポジションを渡して、互いに1ずつ近づけるように座標移動する
	public static	void	DotPosChange( ref Vector3 basePos, ref Vector3 targetPos )
	{
	    float mod = 1;
	    
	    // Equal coordinates take the else branch, so base gains 1 and target loses 1.
	    if (basePos.y > targetPos.y) 
	    {
	        targetPos.y += mod;
	        basePos.y -= mod;
	    }
	    else 
	    {
	        targetPos.y -= mod;
	        basePos.y += mod;
	    }
	    
	    if (basePos.x > targetPos.x) 
	    {
	        targetPos.x += mod;
	        basePos.x -= mod;
	    }
	    else 
	    {
	        targetPos.x -= mod;
	        basePos.x += mod;
	    }
	}
}
