using UnityEngine;

/// <summary>
/// One variant of the title plate (MenuPlate): the title art and the buttons that this variant
/// carries; a variant without a button leaves it unset.
/// </summary>
public class __menuPlate : MonoBehaviour
{
	[SerializeField]
	private SpriteRenderer title;

	[SerializeField]
	public Control back;

	[SerializeField]
	public Control sort;

	[SerializeField]
	public Control remove;

	[SerializeField]
	public Control reciptAll;

	[SerializeField]
	public Control gacha;

	public Sprite text
	{
		get { return title.sprite; }
		set { title.sprite = value; }
	}

	public void show()
	{
		gameObject.SetActive(true);
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}
}
