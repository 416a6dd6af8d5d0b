/*
 * Holds the text and star sprite of one spawned achievement bar; show instantiates the bar prefab
 * at the origin and returns its AchievementBar component.
 */
using UnityEngine;

public class AchievementBar : MonoBehaviour {
	[SerializeField]
	private	TextMesh text = null;
	[SerializeField]
	private	SpriteRenderer star = null;
	
	public TextMesh Text{ get{ return text; } }
	public SpriteRenderer Star{ get{ return star; } }
	
	public static	AchievementBar show( GameObject prefab ){
		GameObject obj = (GameObject)Instantiate( prefab, Vector3.zero, Quaternion.identity ); 
		AchievementBar cs_AchievementBar = obj.GetComponent<AchievementBar>();
		return cs_AchievementBar;
	}
}
