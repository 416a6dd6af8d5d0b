using UnityEngine;
using pot;

/// <summary>
/// The treasure chests that a battle gave, one for each dropped item, drawn by the kind of its
/// chest (wood, bronze, silver, gold) five to a row; ShowMain fades them in.
/// </summary>
public class ChestAcquire : BaseAcquire {

	// ContainerKind順 (wood, bronze, silver, gold) の宝箱の画像
	[SerializeField]
	private Sprite[] chest_sprites;

	public void baseInit(UsrGameResult result) {
		Vector3 offsetPos = new Vector3(-17.0f, 0.0f, 0.0f);
		float workSize = 9;
		int divNum = 5;

		for (int i = 0; i < result.DropItems.Data.Count; i++) {
			Vector3 addPos = offsetPos;
			addPos.x += (i % divNum) * workSize;
			addPos.y -= (i / divNum) * workSize;

			GameObject work = GameObject.Instantiate(basePrefab, addPos, Quaternion.identity) as GameObject;
			BaseAcquirePrefab chest = work.GetComponent<BaseAcquirePrefab>();
			int kind = (int)result.DropItems.Data[i].containerKind - 1;
			if (kind >= 0 && kind < chest_sprites.Length) {
				chest.nomal.sprite = chest_sprites[kind];
			}
			chest.Transparency(0.0f);
			GameObjectCommon.ObjectParent(gameObject, work);
			GameObjectCommon.ChildLayerUnifyAll(work, gameObject.layer);
			acqData.Add(chest);
		}
	}
}
