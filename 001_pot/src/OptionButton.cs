using UnityEngine;

/// <summary>
/// A button of the option screen. Black darkens it: the option screen blacks out the partner of
/// the button that is tapped (BGM on/off, SE on/off...), and the tapped one lights up again.
/// </summary>
public class OptionButton : TextButton
{
	private bool black;

	public bool Black
	{
		get { return black; }
		set
		{
			black = value;
			SpriteRenderer sprite = GetComponent<SpriteRenderer>();
			if (sprite != null)
			{
				sprite.color = value ? new Color(0.3f, 0.3f, 0.3f, 1f) : Color.white;
			}
		}
	}

	public override void onTaped(Control sender, Vector2 pos, Vector2 dif)
	{
		Black = false;
		base.onTaped(sender, pos, dif);
	}
}
