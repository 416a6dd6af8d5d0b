/*
 * A Control that sets map_camera.Focus true while pressed and false on release, then passes each
 * event to the base handler; with no camera assigned it only forwards.
 */
using UnityEngine;

public class GameCameraFocus : Control
{
	[SerializeField]
	private MapCamera	map_camera = null;

	public override void onPressed(Control sender, Vector2 pos, Vector2 dif)
	{
		if(map_camera != null)
		{
			map_camera.Focus = true;
		}
		base.onPressed(sender, pos, dif);
	}

	public override void onReleased(Control sender, Vector2 pos, Vector2 dif)
	{
		if(map_camera != null)
		{
			map_camera.Focus = false;
		}
		base.onReleased(sender, pos, dif);
	}
}
