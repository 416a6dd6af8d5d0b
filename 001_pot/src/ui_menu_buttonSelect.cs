/*
 * Vertically scrolling button list. onStart moves the buttons under origin, numbers them from 0,
 * routes their touch callbacks here and sets the scroll limit from their combined sprite bounds.
 * While a press is held, onMoved drags origin by dif.y and records it as velocity. Once released,
 * onUpdate keeps moving origin with a velocity that shrinks each frame. Both paths clamp the local
 * y to the range from scrollMin to scrollMax. Taps are passed on with the tapped button's Id.
 */
using System.Collections.Generic;
using UnityEngine;
using pot;


/// <summary>
/// Menu_buttonSelect.
/// </summary>
public class ui_menu_buttonSelect : Control
{
	public List<Control> buttons =  new List<Control>();
	
	public Transform Origin{
		get{return origin;}
	}
	
	/// <summary>
	/// Never negative. With the defaults it is 22 - 14 = 8; after onStart with fewer than five
	/// buttons it is 0.
	/// </summary>
	public float ScrollRange{
		get{
			if (scrollMax < scrollMin) {
				return 0;
			}
			return scrollMax - scrollMin;
		}
	}

	/// <summary>
	/// The distance of origin above the lower limit, from 0 up to ScrollRange.
	/// </summary>
	public float ScrollPoint{
		get{
			return origin.localPosition.y - scrollMin;
		}
	}
	
	/// <summary>
	/// 背景.
	/// </summary>
	[SerializeField]
	private Control bg;
	
	/// <summary>
	/// 基点となるTransform.
	/// </summary>
	[SerializeField]
	private Transform origin;
	
	private float velocity = 0;
	/// <summary>
	/// The lower limit stays 14; onStart replaces the upper limit.
	/// </summary>
	private float scrollMin = 14;
	private float scrollMax = 22;

	private bool focused = false;

	/// <summary>
	/// OnStart  一番初めに行う処理を記述
	/// </summary>
	public override void onStart()
	{
		int id = 0;
		// A default Bounds is centred at the origin with zero size, so the combined box also
		// contains the point (0,0,0).
		Bounds bounds = new Bounds();
		foreach (Control current in buttons)
		{
			current.GetComponent<Transform>().parent = origin;
			current.Id = id++;
			current.controlOnTaped    = onTaped;
			current.controlOnPressed  = onPressed;
			current.controlOnReleased = onReleased;
			current.controlOnMoved    = onMoved;

			// それぞれの Bounds を対象に、すべての Bounds を含めた Bounds を取得する
			var boundTemp = current.gameObject.GetComponent<SpriteRenderer>().bounds;
			bounds.Encapsulate(boundTemp);
		}
		
		// Example: with five or more buttons and a combined height of 100, scrollMax = 14 + 100 -
		// 40 = 74. With fewer than five, scrollMax equals scrollMin and there is no scrolling.
		if (buttons.Count >= 5) {
			scrollMax = scrollMin + bounds.size.y - 40;
		} else {
			scrollMax = scrollMin;
		}

		if (bg != null) {
			bg.controlOnPressed = onPressed;
			bg.controlOnReleased = onReleased;
			bg.controlOnMoved = onMoved;
		}

		// The collider is 40.8 wide and 8 tall per button, with its centre at y = 4 - 4n. For
		// three buttons it is 24 tall, centred at -8.
		var scale = new Vector2();
		scale.x = 40.8f;
		scale.y = buttons.Count * 8;
		bg.GetComponent<BoxCollider2D>().size = scale;

		scale.x = 0f;
		scale.y = buttons.Count * -4 + 4;
		bg.GetComponent<BoxCollider2D>().center = scale;
		
		base.onStart();

	}

	/// <summary>
	/// Copies the collider size and centre from box2d and runs the base start only; it does not
	/// reparent or number buttons and does not recompute scrollMax.
	/// </summary>
	public void InitDebugMenu(BoxCollider2D box2d)
	{
		bg.GetComponent<BoxCollider2D>().size = box2d.size;
		bg.GetComponent<BoxCollider2D>().center = box2d.center;

		base.onStart();
	}
	/// <summary>
	/// UpDate  実行処理を記述
	/// </summary>
	public override void onUpdate()
	{
		if (focused == false) {
			// The velocity decays by a factor of 1.25 per frame: 10, then 8, then 6.4. The move is
			// applied to the world position, while the clamps below check localPosition.
			velocity /= 1.25f;
			origin.transform.position += new Vector3(0, velocity, 0);
			
			// Clamping also resets local x and z to 0 and stops any remaining velocity.
			if (origin.transform.localPosition.y >= scrollMax) {
				origin.transform.localPosition = new Vector3(0, scrollMax, 0);
				velocity = 0;
			}
			
			if (origin.transform.localPosition.y <= scrollMin) {
				origin.transform.localPosition = new Vector3(0, scrollMin, 0);
				velocity = 0;
			}
		}
		base.onUpdate();
	}

	/// <summary>
	/// onPressed control.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="pos">Position.</param>
	/// <param name="dif"> delta</param>
	public override void onPressed(Control sender, Vector2 pos, Vector2 dif)
	{
		focused = true;
	}

	/// <summary>
	/// onReleased control.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="pos">Position.</param>
	/// <param name="dif"> delta</param>
	public override void onReleased(Control sender, Vector2 pos, Vector2 dif)
	{
		focused = false;
	}

	/// <summary>
	/// onMoved control.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="pos">Position.</param>
	/// <param name="dif"> delta</param>
	public override void onMoved(Control sender, Vector2 pos, Vector2 dif)
	{
		// The last drag delta becomes the velocity, so a release coasts at that speed until
		// onUpdate decays it.
		origin.transform.position += new Vector3(0, dif.y, 0);
		velocity = dif.y;

		if (origin.transform.localPosition.y >= scrollMax) {
			origin.transform.localPosition = new Vector3(0, scrollMax, 0);
			velocity = 0;
		}
		
		if (origin.transform.localPosition.y <= scrollMin) {
			origin.transform.localPosition = new Vector3(0, scrollMin, 0);
			velocity = 0;
		}
	}
	
	/// <summary>
	/// Ons the taped.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="pos">Position.</param>
	/// <param name="dif"> .</param>
	public override void onTaped(Control sender, Vector2 pos, Vector2 dif)
	{
		// controlOnTaped receives this list as the sender, while onTapedEvent receives the tapped
		// button, the Id set in onStart and status 2.
		if (this.controlOnTaped != null)
		{
			controlOnTaped.Invoke(this, pos, dif);
		}
		
		if (this.onTapedEvent != null)
		{
			onTapedEvent.Invoke(sender, sender.Id, 2);
		}
	}

}
