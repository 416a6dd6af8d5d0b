using UnityEngine;

/// <summary>
/// The bar beside a scrolling list: Init gives the height of the content and of the view (and
/// the scroll position of the top), and BarValue, the list's scroll position, moves the knob down
/// its track. With nothing to scroll the bar is hidden.
/// </summary>
public class Scrollbar : MonoBehaviour
{
	[SerializeField]
	private Transform knob;

	[SerializeField]
	private float trackLength = 20f;

	private float range;
	private float offset;

	public void Init(float contentHeight, float viewHeight)
	{
		Init(contentHeight, viewHeight, 0f);
	}

	public void Init(float contentHeight, float viewHeight, float top)
	{
		range = contentHeight - viewHeight;
		offset = top;
		gameObject.SetActive(range > 0);
	}

	public float BarValue
	{
		set
		{
			float rate = (range > 0) ? Mathf.Clamp((value - offset) / range, 0f, 1f) : 0f;
			Vector3 pos = knob.localPosition;
			pos.y = -rate * trackLength;
			knob.localPosition = pos;
		}
	}
}
