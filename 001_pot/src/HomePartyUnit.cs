/*
 * Shows one party unit as a camera-facing sprite in the 3D home scene. Each frame, it turns toward
 * the lookat camera and, once UnitSprite is set, plays its animation. Update chooses between
 * standing and an occasional random move. Then updateAnimation sets the frame, offsets the unit
 * from its start position and draws a fading trail.
 */
using System;
using UnityEngine;
using System.Security.Cryptography;
using Calrivio;
using Calrivio.peripheral;

public class HomePartyUnit : MonoBehaviour {
	
	public Camera			lookat;

	public SpriteRenderer	subSprite;

	private ResUnitSprite 	resSprite = null;

	public bool 			blurEnable = true;

	private string 			res_name = "";

	#region public
	public string ResName
	{
		get{
			return res_name;
		}
		set{
			res_name = value;
		}
	}
	public Sprite sprite{
		get{
			return this.gameObject.GetComponent<SpriteRenderer>().sprite;
		}
		set{
			this.gameObject.GetComponent<SpriteRenderer>().sprite = value;
		}
	}
	public ResUnitSprite UnitSprite{
		get{
			return resSprite;
		}
		set{
			resSprite = value;
			if( resSprite != null ){
				// Frame 1 is the resting image until the first animation step replaces it.
				this.gameObject.GetComponent<SpriteRenderer>().sprite = resSprite.Sprites[1];
			}else{
				this.gameObject.GetComponent<SpriteRenderer>().sprite = null;
			}
		}
	}

	private float time = 0.0f;

	ResUnitSprite.EAnim animId = ResUnitSprite.EAnim.STAND_R_ANIM;

	public ResUnitSprite.EAnim AnimId{
		get{
			return animId;
		}
		set{
			animId = value;
			time = 0;
		}
	}

	public float Time{
		get{
			return time;
		}
		set{
			time = value;
		}
	}
	#endregion

	#region unit animation

	private Vector3			initPosision = Vector3.zero;

	private static ResUnitSprite.EAnim[] rndAnim = {
		ResUnitSprite.EAnim.WALK_F_ANIM,
		ResUnitSprite.EAnim.WALK_R_ANIM,
		ResUnitSprite.EAnim.ATACK_R_ANIM,
		ResUnitSprite.EAnim.ATACK_L_ANIM,
	};

	void Start () {
		// The trail sprite starts enabled but fully transparent.
		subSprite.enabled = true;
		subSprite.color = new Color(1, 1, 1, 0);

		// The start position is captured once. Every frame's animation offset is added to it, so
		// any other change to localPosition is overwritten.
		initPosision = transform.localPosition;
	}

	// Update is called once per frame
	void Update () {

		// 自分の向きをMainCameraの方向に合わせる
		transform.LookAt( lookat.transform );
		
		if( resSprite != null ){
			
			if( animId != ResUnitSprite.EAnim.ATACK_F_ANIM ){
				// Any animation other than standing returns to standing after two seconds.
				if( animId != ResUnitSprite.EAnim.STAND_R_ANIM && time > 2 ){
					animId = ResUnitSprite.EAnim.STAND_R_ANIM;
					time = 0;
				}else if( time > 30 ){
					// Reached only while standing, after 30 seconds. Next(1) returns 0, so a new
					// animation is always chosen. Because Next(Length - 1) yields 0 to 2, the
					// choice falls among the first three entries.
					System.Random rnd = new System.Random();
					if( rnd.Next(1) == 0 ){
						animId = rndAnim[rnd.Next(rndAnim.Length-1)];
						time = 0;
					}
				}
			}
						
			updateAnimation();

			time += UnityEngine.Time.deltaTime;
		}
	}
	
	int		last_pat = 0;
	float	disolve = 0;
	private void updateAnimation()
	{
		Anim.SPRITE_ANIMATION anim = resSprite.AnimSet[( int )animId];
		if( Anim.isEnd( time, anim ) ){
			AnimId = ResUnitSprite.EAnim.STAND_R_ANIM;
			anim = resSprite.AnimSet[( int )animId];
		}

		int deltaIndex	= 0;
		Vector3 axOffsetPosition = Vector3.zero;

		int pat = Anim.stepAnim( time, anim, ref deltaIndex, ref axOffsetPosition );
		sprite = resSprite.Sprites[pat];
		// Example: an offset of (0, 0.5, 0) at scale y 2 puts the unit 1 unit above its start
		// position.
		transform.localPosition = initPosision + axOffsetPosition * this.transform.localScale.y;

		if( blurEnable ){
			// The previous frame fades on subSprite from alpha 0.8 by 0.2 per frame, and the
			// sprite is hidden when alpha reaches 0.
			if( last_pat != pat ){		// パターンが変化した
				subSprite.enabled = true;
				disolve = 0.8f;
				subSprite.sprite = resSprite.Sprites[last_pat];
				subSprite.color = new Color( 1, 1, 1, disolve );
			}else if( subSprite.enabled ){
				disolve = Mathf.Clamp( disolve - 0.2f, 0, 1);
				subSprite.color = new Color( 1, 1, 1, disolve );
				if( disolve == 0 ){
					subSprite.enabled = false;
				}
			}
		}
		last_pat = pat;
	}
}
#endregion
