using UnityEngine;

/// <summary>
/// The small triangle that tells that a message window goes on: it sits at the lower right corner
/// of the window.
/// </summary>
public class MessageSankaku : MonoBehaviour
{
	public void WindowPosSet(GameObject window)
	{
		Bounds bounds = window.GetComponent<Renderer>().bounds;
		transform.position = new Vector3(bounds.max.x, bounds.min.y, window.transform.position.z - 0.1f);
	}
}
