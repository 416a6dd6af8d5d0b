using UnityEngine;

/// <summary>
/// The sort button: mode is the sort order chosen last (a SortDialog.eResult as int), and its
/// label shows that order's sprite.
/// </summary>
public class SortButton : CtrlButton
{
	[SerializeField]
	private SpriteRenderer label;

	[SerializeField]
	private Sprite[] labels;

	private int m_mode;

	public int mode
	{
		get { return m_mode; }
		set
		{
			m_mode = value;
			if (value >= 0 && value < labels.Length)
			{
				label.sprite = labels[value];
			}
		}
	}
}
