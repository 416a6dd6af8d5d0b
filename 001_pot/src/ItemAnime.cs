/*
 * Creates an item animation from the prefab and returns its component; nothing else is started.
 */
using UnityEngine;

public class ItemAnime : MonoBehaviour
{
	[SerializeField]
	Animator animator;
	
	public static ItemAnime show( GameObject prefab )
	{
		GameObject go = Instantiate( prefab ) as GameObject;
		ItemAnime e = go.GetComponent< ItemAnime >();
		
		return e;
	}
}
