using UnityEngine;

/// <summary>
/// One acquired thing of a result frame (BaseAcquire): its picture, which the frame fades in.
/// </summary>
public class BaseAcquirePrefab : MonoBehaviour {

	public SpriteRenderer nomal;

	/// <summary>
	/// Sets the alpha of every sprite of the prefab, 0 (invisible) to 1.
	/// </summary>
	public void Transparency(float alpha) {
		foreach (SpriteRenderer r in GetComponentsInChildren<SpriteRenderer>(true)) {
			Color c = r.color;
			c.a = alpha;
			r.color = c;
		}
	}
}
