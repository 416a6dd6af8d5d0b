/*
 * Plays a one-shot flash. show sets the animator's flash flag, and FlashEnd, called from a frame
 * animation event, clears it and raises isEnd so an owner can remove it.
 */
using UnityEngine;

public class DisplayFlash : MonoBehaviour {
	
    [SerializeField]
    Animator animator;
	private bool flash_end;
	
	public static DisplayFlash show( GameObject prefab )
	{
		GameObject go = Instantiate( prefab ) as GameObject;
		DisplayFlash e = go.GetComponent< DisplayFlash >();
		e.FlashStart();
		return e;
	}
	
	public void FlashStart()
	{		
		//パラメータ方式
        animator.SetBool("flash",true);
	}
	
	public bool isEnd
	{
		get{
		    return flash_end;
		}
	}
	
	//フレームアニメーションから動かすイベント方式
	void FlashEnd()
	{
		flash_end = true;
		animator.SetBool("flash",false);
	}
}
