/*
 * Sets box_sprite to the res_sprite entry at the ContainerKind's integer value. Nothing changes
 * while either field is unassigned.
 */
using UnityEngine;
using pot;

public class GiveUpBox : MonoBehaviour {
	
	[SerializeField]
	private SpriteRenderer box_sprite;
	
	[SerializeField]
	private Sprite[] res_sprite;
	
	public ContainerKind Container{
		set{
			if(box_sprite == null || res_sprite == null){
				return;
			}
			box_sprite.sprite = res_sprite[(int)value];
		}
	}
	
}
