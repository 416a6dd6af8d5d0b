using UnityEngine;

/// <summary>
/// The dialog that picks the sort order of the doll lists. Its buttons stand for the orders of
/// eResult by position (the first one, _none_, closes it without a change); a tap ends the dialog
/// with that order as result, which starts as the order shown when it opened. The caller polls
/// isEnd, reads result and destroys it.
/// </summary>
public class SortDialog : MonoBehaviour
{
	/// <summary>
	/// Stored as an int by SortButton.mode and the local settings, so the order must stay.
	/// </summary>
	public enum eResult
	{
		_none_,
		favorite,
		acquisitionDate,
		rarity,
		level,
		cost,
		attribute,
		hp,
		attack,
		defense,
		type,
		range,
		speed,
	}

	[SerializeField]
	private TextButton[] buttons;

	private eResult m_result;
	private bool m_end;

	public static SortDialog show(GameObject prefab, eResult current)
	{
		GameObject go = (GameObject)GameObject.Instantiate(prefab);
		SortDialog d = go.GetComponent<SortDialog>();
		d.m_result = current;
		return d;
	}

	public eResult result
	{
		get { return m_result; }
	}

	public bool isEnd
	{
		get { return m_end; }
	}

	public void destroy()
	{
		GameObject.Destroy(gameObject);
	}

	void Start()
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].Id = i;
			buttons[i].onTapedEvent += onTapedEvent;
		}
	}

	private void onTapedEvent(Control sender, int id, int status)
	{
		if (m_end)
		{
			return;
		}
		if (id != (int)eResult._none_)
		{
			m_result = (eResult)id;
		}
		m_end = true;
	}
}
