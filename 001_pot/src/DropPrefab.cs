using UnityEngine;

/// <summary>
/// One-shot drop effect that reports its container kind when its animation ends, then removes
/// itself.
/// </summary>
public class DropPrefab : MonoBehaviour {
	#region Event
	public delegate void EndEvent(pot.ContainerKind container);
	public EndEvent onEndEvent = null;
	#endregion
	
	/// <summary>ドロップ区分</summary>
	private pot.ContainerKind container;

	#region getter / setter
	public pot.ContainerKind Container {
		set {
			this.container = value;
		}
	}
	#endregion
	
	/// <summary>アニメーション終了通知</summary>
	public void AnimeEnd() {
		if(this.onEndEvent != null) {
			this.onEndEvent(this.container);
		}
		Destroy(this.gameObject);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
