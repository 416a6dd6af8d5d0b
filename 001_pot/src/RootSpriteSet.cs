/*
 * On start, walks the child hierarchy recursively and adds and initialises a SpriteAlpha on every
 * descendant that has a SpriteRenderer. The root itself and children with only a TextMesh are
 * skipped.
 */
using UnityEngine;

public class RootSpriteSet : MonoBehaviour {

	// Use this for initialization
	void Start () {
		ChildUnifyChk(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public static void ChildUnifyChk(GameObject obj)
	{
		for (int i = 0, max=obj.transform.childCount; i < max; i++)
		{
			Transform tran = obj.transform.GetChild(i);
			if (tran.GetComponent<SpriteRenderer>() != null)
			{
				tran.gameObject.AddComponent<SpriteAlpha>();
				tran.gameObject.GetComponent<SpriteAlpha>().Init();
			}
			int chilCount = tran.childCount;
			if(chilCount >= 1)
			{
				ChildUnifyChk(tran.gameObject);
			}
		}
	}
}
