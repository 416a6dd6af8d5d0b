using UnityEngine;

/// <summary>
/// The text of the news screen (ui_menu_news), which hands it the news once they have arrived.
/// </summary>
public class news_log : MonoBehaviour
{
	[SerializeField]
	private TextMesh textMesh;

	public string Text
	{
		set { textMesh.text = value; }
	}
}
