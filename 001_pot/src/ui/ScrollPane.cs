using UnityEngine;

/// <summary>
/// A pane that scrolls its client up and down under the finger. Its own box collider is the
/// window; top is the window's upper edge in the client's space, where the content begins.
/// updateBounds measures the content (the colliders and renderers under client) after it has
/// changed; a drag then moves the client between its place at the top and the place that shows
/// the bottom of the content, never farther.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class ScrollPane : Control
{
	[SerializeField]
	public Transform client;

	private Vector3 origin;
	private bool originSet;
	private float range;

	private BoxCollider2D window
	{
		get { return GetComponent<BoxCollider2D>(); }
	}

	public float top
	{
		get { return window.bounds.max.y - (client.position.y - scroll); }
	}

	/// <summary>
	/// How far the client is scrolled up from its place at the top.
	/// </summary>
	private float scroll
	{
		get { return client.localPosition.y - origin.y; }
	}

	public override void onAwake()
	{
		origin = client.localPosition;
		originSet = true;
		base.onAwake();
	}

	/// <summary>
	/// Puts the client back at the top, then measures the content.
	/// </summary>
	public void InitOriginUpdateBounds()
	{
		if (originSet)
		{
			client.localPosition = origin;
		}
		updateBounds();
	}

	/// <summary>
	/// The scroll range is how far the lowest content, with the client at the top, reaches below
	/// the window's lower edge.
	/// </summary>
	public void updateBounds()
	{
		float bottom = float.MaxValue;
		foreach (Collider2D c in client.GetComponentsInChildren<Collider2D>())
		{
			bottom = Mathf.Min(bottom, c.bounds.min.y);
		}
		foreach (Renderer r in client.GetComponentsInChildren<Renderer>())
		{
			bottom = Mathf.Min(bottom, r.bounds.min.y);
		}
		range = Mathf.Max(0, window.bounds.min.y - (bottom - scroll));
		scrollTo(scroll);
	}

	private void scrollTo(float scroll)
	{
		Vector3 pos = client.localPosition;
		pos.y = origin.y + Mathf.Clamp(scroll, 0, range);
		client.localPosition = pos;
	}

	public override void onMoved(Control sender, Vector2 pos, Vector2 dif)
	{
		scrollTo(scroll + dif.y);
		base.onMoved(sender, pos, dif);
	}
}
