using UnityEngine;

/// <summary>
/// A button with a label: Text is the text of its text mesh, text_image the sprite that draws a
/// label made of art.
/// </summary>
public class TextButton : Control
{
	[SerializeField]
	private TextMesh text_mesh;

	[SerializeField]
	public SpriteRenderer text_image;

	public string Text
	{
		get { return text_mesh.text; }
		set { text_mesh.text = value; }
	}
}
