/*
 * Previews the next login reward. Init builds a single LoginBonusCard at double scale under
 * bonusItem. If the item kind names a swappable child, Init loads a larger sprite for it from
 * Resources and swaps it in. Update waits once for the stay state, then Delay raises isAnimeEnd as
 * soon as the animator passes 1% of its current state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NextLoginItemDialog : CommonDialog	// 次回予告アイテム画面
{
	[SerializeField]
	private GameObject			loginBonusCardPrefab;
	[SerializeField]
	private Transform			bonusItem;

	private bool				tap = false;
	private bool				anime_end = false;
	public bool					isAnimeEnd { get { return anime_end; } set { anime_end = value; } }
	private bool				isTap { get { return tap; } set { tap = value; } }

	public static NextLoginItemDialog show(GameObject prefab, pot.UsrLoginBonusItem item)
	{
		GameObject obj = MonoBehaviour.Instantiate(prefab) as GameObject;
		NextLoginItemDialog login_bonus_dialog = obj.GetComponent<NextLoginItemDialog>();

		login_bonus_dialog.end_re = true;
		login_bonus_dialog.Init(item);

		return login_bonus_dialog;
	}

	public void Init(pot.UsrLoginBonusItem item)
	{
		int count = 0;

		if (loginBonusCardPrefab == null || item == null)
		{
			return;
		}

		LoginBonusCard prefab = LoginBonusCard.show(loginBonusCardPrefab, item, item.Day);
		prefab.transform.parent = bonusItem;
		prefab.transform.localPosition = Vector3.zero;
		prefab.transform.localScale = new Vector3(2.0f, 2.0f, 1.0f);
		GameObjectCommon.ChildLayerUnifyAll (prefab.gameObject, gameObject.layer);

		string image_name = prefab.GetImageName(item.itemKind);
		if (image_name != string.Empty)
		{
			// The path ends with the small sprite's current name, so the large image must have the
			// same name. If nothing loads, the small sprite stays.
			Sprite image = Resources.Load<Sprite>("pot/UI/LoginBonus/tomorrow_item/" + image_name);
			if (image != null)
			{
				prefab.ChangeBigIcon(item.itemKind, image);
			}
		}
	}

	public void Update()
	{
		if (AnimeState == eStatus.stay && isTap == false)
		{
			isTap = true;
			StartCoroutine("Delay");
		}
	}
	
	private IEnumerator Delay(){
		var animInfo = animator.GetCurrentAnimatorStateInfo(0);
		while(animInfo.normalizedTime < 0.01f){
			animInfo = animator.GetCurrentAnimatorStateInfo(0);
			yield return 0;
		}
		anime_end = true;
	}
}
