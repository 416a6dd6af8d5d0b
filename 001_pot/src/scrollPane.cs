/*
 * On Start, gathers the direct children by name and sizes the BoxCollider2D of the child named
 * "basePane" to the inspector's width and height.
 */
using UnityEngine;
using System.Collections.Generic;

public class scrollPane : MonoBehaviour {

	private BoxCollider2D collision;
	
	
	private Dictionary<string,GameObject> items = new Dictionary<string,GameObject>();
	
	[SerializeField]
	private float width = 38f +0.4f;
	
	[SerializeField]
	private float height = 1920/30f;
	
	
	private void collectItems (Transform transform, string path) {
		for (int i = 0; i < transform.childCount; i++) {
			GameObject child = gameObject.transform.GetChild(i).gameObject;
			items.Add(path + child.name, child);
			
		}
	}
	// Use this for initialization
	void Start () {
		collectItems(this.transform, string.Empty);
		
		collision = items["basePane"].GetComponent<BoxCollider2D>();
		collision.size = new Vector2(width, height);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
