/*
 * Lays out one acquisition icon for each unit in a grid of five columns, spaced 9 apart and
 * starting at x -17. Each icon's BaseAcquirePrefab is added to acqData.
 */
using UnityEngine;
using System.Collections.Generic;
using pot;

public class UnitAcquire : BaseAcquire {
	
	public void Init(List<UsrUnitData> unit) {
		Vector3 offsetPos = new Vector3( -17.0f, 0.0f, 0.0f );
		float workSize = 9;
		int divNum = 5;
		
		for( int i = 0; i < unit.Count; i++ ){
			
			Vector3 addPos = offsetPos;
			// Example: i = 7 gives column 2 and row 1, so x = -17 + 18 = 1 and y = -9.
			addPos.x += (i % divNum) * workSize;
			addPos.y -= ( i / divNum ) * workSize;

			//表示するものをセットされた数分生成
			GameObject work = GameObject.Instantiate(basePrefab, addPos, Quaternion.identity) as GameObject;
			if (RuntimeData.GetCardSprite(unit[i].MstID) != null) {
				work.GetComponent<BaseAcquirePrefab> ().nomal.sprite = RuntimeData.GetCardSprite(unit[i].MstID).Sprite;
			}
			// Icons start fully transparent. The layer is copied only to the icon and its direct
			// children.
			work.GetComponent<BaseAcquirePrefab> ().Transparency (0.0f);
			GameObjectCommon.ObjectParent(gameObject, work);
			work.layer = base.gameObject.layer;
			for (int j = 0, max = work.transform.childCount; j < max; j++) {
				Transform task_trans = work.transform.GetChild (j);
				task_trans.gameObject.layer = base.gameObject.layer;
			}
			acqData.Add(work.GetComponent<BaseAcquirePrefab>());
		}
	}
}
