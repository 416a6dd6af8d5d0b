/*
 * Runs the login bonus board on top of CommonDialog. Init puts one LoginBonusCard for each
 * non-null item into the matching bonusItem slot and remembers the current day. When the dialog's
 * state first reaches stay, Update checks the first unstamped card and starts Delay, which waits
 * for the animator's current state to pass 1% or 100% before raising isAnimeEnd. The single-text
 * show overload skips Init and reports the end at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginBonusDialog : CommonDialog	// ログインボーナス画面
{
	[SerializeField]
	private GameObject			loginBonusCardPrefab;
	[SerializeField]
	private List<Transform>		bonusItem;
	[SerializeField]
	private SpriteRenderer		bounsInfo;
	[SerializeField]
	private SpriteRenderer		bounsFrame;
	[SerializeField]
	private Sprite[]			bounsInfoImage;

	private bool				tap = false;
	private bool				anime_end = false;
	public bool					isAnimeEnd { get { return anime_end; } set { anime_end = value; } }
	private bool				isTap { get { return tap; } set { tap = value; } }

	private List<LoginBonusCard> login_bonus_card = new List<LoginBonusCard>();
	private bool				ok_dailog = false;
	private int					check_day;
	private float				anime_check_val = 0.01f;

	public static LoginBonusDialog show(GameObject prefab, List<pot.UsrLoginBonusItem> items, int day, string change_text = "")
	{
		GameObject obj = MonoBehaviour.Instantiate(prefab) as GameObject;
		LoginBonusDialog login_bonus_dialog = obj.GetComponent<LoginBonusDialog>();

		login_bonus_dialog.ValueText.text = change_text;
		login_bonus_dialog.end_re = true;

		login_bonus_dialog.Init(items, day);

		return login_bonus_dialog;
	}

	public static LoginBonusDialog show(GameObject prefab, string change_text)	// 初回演出用
	{
		GameObject obj = MonoBehaviour.Instantiate(prefab) as GameObject;
		LoginBonusDialog login_bonus_dialog = obj.GetComponent<LoginBonusDialog>();

		login_bonus_dialog.ValueText.text = change_text;
		login_bonus_dialog.end_re = true;
		login_bonus_dialog.ok_dailog = true;

		return login_bonus_dialog;
	}

	public void Init(List<pot.UsrLoginBonusItem> items, int day)
	{
		int count = 0;

		if (loginBonusCardPrefab == null)
		{
			return;
		}

		foreach (var item in items)
		{
			if (item == null)
			{
				continue;
			}

			LoginBonusCard prefab = LoginBonusCard.show(loginBonusCardPrefab, item, (int)item.Day);
			// The slot index counts only non-null items, so a null item leaves no gap. Cards
			// beyond the slot count stay unparented but still join the list.
			if (bonusItem != null && bonusItem.Count > count)
			{
				prefab.transform.parent = bonusItem[count];
			}
			prefab.transform.localPosition = Vector3.zero;
			GameObjectCommon.ChildLayerUnifyAll (prefab.gameObject, gameObject.layer);

			login_bonus_card.Add(prefab);
			count++;
		}

		check_day = day;
	}

	public void Update()
	{
		// isTap latches, so this block runs only once for each dialog.
		if (AnimeState == eStatus.stay && isTap == false)
		{
			isTap = true;

			if (!ok_dailog)
			{
				anime_check_val = 0.01f;
				if (login_bonus_card != null)
				{
					// Only the first unstamped card matters. Example: days 1 and 2 are stamped,
					// the next card is day 3, and check_day is 3. Since 3 <= 3, the wait lasts a
					// full animation loop (1.0). With check_day 2 the wait stops at 0.01.
					for (int i = 0; i < login_bonus_card.Count; i++)
					{
						if (login_bonus_card[i].isStamp) continue;

						if (login_bonus_card[i].Day <= check_day)
						{
							anime_check_val = 1.0f;
						}
						break;
					}
				}
				StartCoroutine("Delay");
			}
			else
			{
				anime_end = true;
			}
		}
	}
	
	private IEnumerator Delay(){
		var animInfo = animator.GetCurrentAnimatorStateInfo(0);
		while(animInfo.normalizedTime < anime_check_val){
			animInfo = animator.GetCurrentAnimatorStateInfo(0);
			yield return 0;
		}
		anime_end = true;
	}

	public void SetStamp(int i)
	{
		if (login_bonus_card == null || i < 0 || login_bonus_card.Count <= i)
		{
			return;
		}

		login_bonus_card[i].SetStamp();
	}

	public void StampAnime(int i)
	{
		if (login_bonus_card == null || i < 0 || login_bonus_card.Count <= i)
		{
			return;
		}

		login_bonus_card[i].StampAnime();
	}

	/// <summary>
	/// Starts the stamp animation on the first unstamped card only if its day has come. Later due
	/// cards are left alone.
	/// </summary>
	public void NextStampAnime(int day)
	{
		if (login_bonus_card == null)
		{
			return;
		}

		for (int i = 0; i < login_bonus_card.Count; i++)
		{
			if (login_bonus_card[i].isStamp) continue;

			if (login_bonus_card[i].Day <= day)
			{
				login_bonus_card[i].StampAnime();
			}
			break;
		}
	}

	/// <summary>
	/// The decrement makes SetStampDay(4) stamp days 1 to 3. The loop stops at the first later
	/// card, so cards must be in day order.
	/// </summary>
	public void SetStampDay(int day)
	{
		day--;
		if (login_bonus_card == null)
		{
			return;
		}

		int card_id = 0;
		foreach (var card in login_bonus_card)
		{
			if (card == null)
			{
				continue;
			}

			card_id = card.Day;
			if (card_id <= day)
			{
				card.SetStamp();
			}
			else
			{
				break;
			}
		}
	}

	/// <summary>
	/// A null image falls back to the serialized sprite at index kind, which must be in range.
	/// </summary>
	public void ChangeBonusInfo(int kind, Sprite image)
	{
		if (image != null)
		{
			bounsInfo.sprite = image;
		}
		else
		{
			bounsInfo.sprite = bounsInfoImage[kind];
		}
	}

	public void ChangeBonusFlame(Sprite image)
	{
		if (image != null)
		{
			bounsFrame.sprite = image;
		}
	}
}
