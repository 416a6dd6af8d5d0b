/*
 * Plays a frame animation from a ResUnitSprite on the object's SpriteRenderer. Once a resource is
 * set, each frame updateAnim asks Anim.stepAnim for the frame index at the current time. It then
 * shows that entry of resSprite.Sprites and advances the time by the frame delta. Setting
 * ResSprite switches to STAND_L_ANIM.
 */
using UnityEngine;

public class ui_chara_sprite : MonoBehaviour {

	private float animTime;
	private ResUnitSprite resSprite = null;
	private ResUnitSprite.EAnim animId = ResUnitSprite.EAnim.STAND_R_ANIM;
	
	public bool visible{
		get{
			return spriteRenderer.enabled;
		}
		set{
			spriteRenderer.enabled = value;
		}
	}
	
	// Use this for initialization
	void Start () {
		onStart();
	}
	
	protected virtual void onStart(){
	}
	
	// Update is called once per frame
	void Update () {
		if(resSprite != null){
			updateAnim(UnityEngine.Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Looked up with GetComponent on every access.
	/// </summary>
	public SpriteRenderer spriteRenderer{
		get{
			return gameObject.GetComponent<SpriteRenderer>();
		}
	}
	
	public Sprite sprite{
		get{
			return spriteRenderer.sprite;
		}
		
		set{
			spriteRenderer.sprite = value;
		}
	}
	
	public ResUnitSprite ResSprite{
		set{
			resSprite = value;
			AnimId = ResUnitSprite.EAnim.STAND_L_ANIM;
			updateAnim(0);
		}
		get{
			return resSprite;
		}
	}
	
	/// <summary>
	/// Restarts from time 0 only when the animation actually changes. setAnim, by contrast, always
	/// sets both the animation and its start time.
	/// </summary>
	public ResUnitSprite.EAnim AnimId{
		set{
			if( animId != value){
				animId = value;
				animTime = 0;
				updateAnim(0);
			}
		}
		get{
			return animId;
		}
	}
	
	public void setAnim(ResUnitSprite.EAnim value, float time){
		animId = value;
		animTime = time;
		updateAnim(0);
	}
	
	public Anim.SPRITE_ANIMATION animCurrent{
		get{
			return resSprite.AnimSet[(int)animId];
		}
	}
	
	public bool isEnd{
		get{
			return Anim.isEnd(animTime,animCurrent);
		}
	}
	
	public float Time{
		set{
			animTime = value;
		}
		
		get{
			return animTime;
		}
	}
	
	/// <summary>
	/// The frame is picked before the time is advanced, so the sprite shown reflects the time
	/// before this frame's delta.
	/// </summary>
	private void updateAnim(float elapsedTime){
		int step = 0;
		Vector3 pos = Vector3.zero;
		int idx = Anim.stepAnim(animTime,animCurrent,ref step, ref pos);
		sprite = resSprite.Sprites[idx];
		animTime += elapsedTime;
	}
}
