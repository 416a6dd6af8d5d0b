using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The settings of a room that the player opens as host (ui_multi_top): whether only friends may
/// join, and the lowest rank that may join, which each rank button carries as its Id (0 until one
/// is picked: no limit). The decide button closes the dialog; the caller reads LimitFriends and
/// Rank once isEnd is set, and a back tap closes it through AnimeState.
/// </summary>
public class HostSettingDialog : MonoBehaviour
{
	/// <summary>
	/// The open and close animations last this long; the dialog moves on by itself after it.
	/// </summary>
	const float ANIME_TIME = 1.0f;

	public enum eStatus
	{
		_none		,
		open_in		,
		stay		,
		close_out	,
		end			,
	}

	public Animator animator;

	[SerializeField]
	Checkbox			friendCheckbox;

	[SerializeField]
	List<TextButton>	rankButtons = new List<TextButton>();

	[SerializeField]
	TextButton			decideButton;

	eStatus status;
	float anime_time;
	int rank;

	public eStatus AnimeState
	{
		set
		{
			if(status == value)
				return;

			status = value;
			anime_time = 0f;

			switch(status)
			{
				case eStatus._none:
					animator.SetInteger("state" , 0);
					break;
				case eStatus.open_in:
					animator.SetInteger("state" , 1);
					break;
				case eStatus.stay:
					animator.SetInteger("state" , 2);
					break;
				case eStatus.close_out:
					animator.SetInteger("state" , 3);
					break;
				case eStatus.end:
					animator.SetInteger("state" , 0);
					break;
			}
		}
	}

	public static HostSettingDialog show(GameObject prefab)
	{
		GameObject obj = Instantiate(prefab) as GameObject;
		return obj.GetComponent<HostSettingDialog>();
	}

	public void destroy()
	{
		Object.Destroy(this.gameObject);
	}

	public bool isEnd { get{ return status == eStatus.end;} }

	public bool LimitFriends { get{ return friendCheckbox.isChecked;} }

	public int Rank { get{ return rank;} }

	void Start()
	{
		foreach(TextButton button in rankButtons)
		{
			button.onTapedEvent += onRankTaped;
		}
		decideButton.onTapedEvent += onDecideTaped;
		CommonDialog.ChildUnifyChk(gameObject);
		AnimeState = eStatus.open_in;
	}

	void Update()
	{
		if(status != eStatus.open_in && status != eStatus.close_out)
			return;

		anime_time += Time.deltaTime;
		if(anime_time < ANIME_TIME)
			return;

		AnimeState = (status == eStatus.open_in) ? eStatus.stay : eStatus.end;
	}

	/// <summary>
	/// The picked rank button is shown selected, the others not.
	/// </summary>
	void onRankTaped(Control sender, int id, int status)
	{
		rank = id;
		foreach(TextButton button in rankButtons)
		{
			button.Selected = (button == sender);
		}
	}

	void onDecideTaped(Control sender, int id, int status)
	{
		AnimeState = eStatus.close_out;
	}
}
