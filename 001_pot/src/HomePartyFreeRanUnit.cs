/*
 * Drives one home-screen unit that wanders inside a rectangle. Each frame, Update may switch
 * between standing and a random walk. Then updateAnimation picks the sprite frame for the current
 * animation and time, doUpdateWalk moves the unit and keeps it inside the rectangle, and time
 * advances. Nothing runs until UnitSprite is set. AnimId restarts the clock, so a tap's attack
 * animation plays from its first frame.
 */
using UnityEngine;
using System;

public class HomePartyFreeRanUnit : MonoBehaviour {

	[SerializeField]
	private SpriteRenderer	sprite_renderer;

	[SerializeField]
	private SpriteRenderer	subSprite;

	[SerializeField]
	private SpriteRenderer shadowSprite;

	private ResUnitSprite 	resSprite = null;
	
	[SerializeField]
	private Control			tap_control;

	/// <summary>
	/// Walking area in the parent's local space. It is the unit rectangle until RanRange is
	/// assigned.
	/// </summary>
	private Rect			ran_range = new Rect( Vector2.zero, Vector2.one );

	private string 			res_name = "";

	private bool 			blurEnable;

	#region public
	public BoxCollider2D RanRange{
		set{
			// Example: a 4 by 2 collider at local position (1, 0) gives xMin -1, xMax 3, yMin -1
			// and yMax 1. Only the collider's size and transform position are used, not its
			// offset.
			Rect range = new Rect( 0.0f, 0.0f, value.size.x, value.size.y);
			range.center = value.transform.localPosition;
			ran_range = range;
		}
	}

	public Control TapControl{
		get{
			return tap_control;
		}
		set{
			tap_control = value;
		}
	}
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
			return sprite_renderer.sprite;
		}
		set{
			sprite_renderer.sprite = value;
		}
	}
	public ResUnitSprite UnitSprite{
		get{
			return resSprite;
		}
		set{
			resSprite = value;
			if( resSprite != null ){
				// Frame 1 of the sheet is the resting image until the first animation step
				// replaces it.
				sprite_renderer.sprite = resSprite.Sprites[1];
				shadowSprite.enabled = true;
			}else{
				sprite_renderer.sprite = null;
				subSprite.sprite = null;
				shadowSprite.enabled = false;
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

	#region unit animation_->

	/// <summary>
	/// Seconds a walk lasts before the unit stands again. It is rerolled each time a walk starts.
	/// </summary>
	private float	delay			= 2.0f;
	private float	move_speed		= 1.1f;

	/// <summary>
	/// Update draws from this with Next(Length - 1), which yields 0 to 3, so the choice falls among
	/// the first four entries: front, right, up and left.
	/// </summary>
	private static ResUnitSprite.EAnim[] rndAnim = {
		ResUnitSprite.EAnim.WALK_F_ANIM,
		ResUnitSprite.EAnim.WALK_R_ANIM,
		ResUnitSprite.EAnim.WALK_U_ANIM,
		ResUnitSprite.EAnim.WALK_L_ANIM,
		ResUnitSprite.EAnim.WALK_F_ANIM,
	};

	// Update is called once per frame
	void Update () {
		if( resSprite != null ){
			
			// An attack is left alone here. It ends in updateAnimation once its animation
			// finishes.
			if (animId != ResUnitSprite.EAnim.ATACK_F_ANIM)
			{
				// A walk ends after delay seconds, and time is zeroed so standing is timed from
				// here.
				if (animId != ResUnitSprite.EAnim.STAND_R_ANIM && time > delay)
				{
					animId = ResUnitSprite.EAnim.STAND_R_ANIM;
					time = 0;
				}
				else if (animId == ResUnitSprite.EAnim.STAND_R_ANIM && time > 2f)
				{
					// After two seconds of standing, a walk starts with even odds. On the other
					// outcome only time is reset, so the next roll comes two seconds later.
					System.Random rnd = new System.Random();
					time = 0;
					if (rnd.Next(2) == 0)
					{
						animId = rndAnim[rnd.Next(rndAnim.Length - 1)];
						// If the unit is already past the edge in that direction, it walks the
						// opposite way instead.
						if (LimitCheck(animId))
						{
							animId = ReverseWalk(animId);
						}
						// Example: Next(14) returning 0 gives 2 seconds, and 13 gives 2 + 3.25 =
						// 5.25 seconds.
						delay = 2f + 0.25f * rnd.Next(14);
					}
				}
			}

			updateAnimation();
			doUpdateWalk();

			// Advancing time last means a freshly set animation is sampled at time 0 on its first
			// frame.
			time += UnityEngine.Time.deltaTime;
		}
	}

	int		last_pat = 0;
	float	disolve = 0;

	/// <summary>
	/// Picks the frame for the current animation at the current time. A finished animation falls
	/// back to standing through AnimId, which also restarts the clock.
	/// </summary>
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
		// A pattern past the end of the sprite array, or a negative one, leaves the current sprite
		// unchanged.
		if ((pat >= resSprite.Sprites.Length)){}
		else if ((pat >= 0) && ((sprite != null) && (resSprite != null)))
		{
			sprite = resSprite.Sprites[pat];
		}

		// Trail effect: when the frame changes, the previous frame is drawn on subSprite at alpha
		// 0.8. It then fades by 0.2 per frame (0.6, 0.4, 0.2, 0), and at 0 the sprite is hidden.
		if( blurEnable ){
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

	/// <summary>
	/// Moves the unit in the current walk direction; standing and attacking do not move it. Depth
	/// is refreshed every frame either way.
	/// </summary>
	void doUpdateWalk()
	{
		switch (animId)
		{
			case ResUnitSprite.EAnim.WALK_F_ANIM:		//正面
				WalkF();
				break;
			case ResUnitSprite.EAnim.WALK_U_ANIM:		//背面
				WalkU();
				break;
			case ResUnitSprite.EAnim.WALK_L_ANIM:
				WalkL();
				break;
			case ResUnitSprite.EAnim.WALK_R_ANIM:
				WalkR();
				break;
			case ResUnitSprite.EAnim.ATACK_F_ANIM:
				break;
			default:
				break;
		}
		DrawOrader();
	}

	private void DrawOrader()
	{
		Vector3 position = transform.localPosition;
		// z is recomputed from the current position every frame, so depth order follows movement.
		position.z = GameObjectCommon.PartyUnitDrawOrder(transform.localPosition);
		transform.localPosition = position;
	}


	/// <summary>
	/// Each walk moves the unit move_speed units per second along one axis. Example: at 60 frames
	/// per second, each step is about 1.1 / 60 = 0.018 units. Once it passes the range edge, it is
	/// put back on that edge and set to stand.
	/// </summary>
	private void WalkF()
	{
		Vector3 position = new Vector3(0f, -1f, 0f);
		transform.localPosition += position * UnityEngine.Time.deltaTime * move_speed;
		if (LimitCheck(ResUnitSprite.EAnim.WALK_F_ANIM))
		{
			Vector3 pos = transform.localPosition;
			pos.y = ran_range.yMin;
			transform.localPosition = pos;
			// This sets the field, not AnimId, so time keeps counting from the walk's start. If
			// the walk ran longer than two seconds, the next walk roll happens on the following
			// frame.
			animId = ResUnitSprite.EAnim.STAND_R_ANIM;
		}
	}

	private void WalkU()
	{
		Vector3 position = new Vector3(0f, 1f, 0f);
		transform.localPosition += position * UnityEngine.Time.deltaTime * move_speed;
		if (LimitCheck(ResUnitSprite.EAnim.WALK_U_ANIM))
		{
			Vector3 pos = transform.localPosition;
			pos.y = ran_range.yMax;
			transform.localPosition = pos;
			animId = ResUnitSprite.EAnim.STAND_R_ANIM;
		}
	}

	private void WalkR()
	{
		Vector3 position = new Vector3(1f, 0f, 0f);
		transform.localPosition += position * UnityEngine.Time.deltaTime * move_speed;
		if (LimitCheck(ResUnitSprite.EAnim.WALK_R_ANIM))
		{
			Vector3 pos = transform.localPosition;
			pos.x = ran_range.xMax;
			transform.localPosition = pos;
			animId = ResUnitSprite.EAnim.STAND_R_ANIM;
		}
	}

	private void WalkL()
	{
		Vector3 position = new Vector3(-1f, 0f, 0f);
		transform.localPosition += position * UnityEngine.Time.deltaTime * move_speed; 
		if (LimitCheck(ResUnitSprite.EAnim.WALK_L_ANIM))
		{
			Vector3 pos = transform.localPosition;
			pos.x = ran_range.xMin;
			transform.localPosition = pos;
			animId = ResUnitSprite.EAnim.STAND_R_ANIM;
		}
	}

	/// <summary>
	/// Reports whether the unit is already past the range edge that the given walk heads toward.
	/// Any other animation never counts as out of range.
	/// </summary>
	private bool LimitCheck(ResUnitSprite.EAnim cond_anime)
	{
		switch (cond_anime)
		{
			case ResUnitSprite.EAnim.WALK_F_ANIM:
				if (transform.localPosition.y < ran_range.yMin)
				{
					return true;
				}
				break;
			case ResUnitSprite.EAnim.WALK_U_ANIM:
				if (transform.localPosition.y > ran_range.yMax)
				{
					return true;
				}
				break;
			case ResUnitSprite.EAnim.WALK_L_ANIM:
				if (transform.localPosition.x < ran_range.xMin)
				{
					return true;
				}
				break;
			case ResUnitSprite.EAnim.WALK_R_ANIM:
				if (transform.localPosition.x > ran_range.xMax)
				{
					return true;
				}
				break;
			case ResUnitSprite.EAnim.ATACK_F_ANIM:
			default:
				return false;
		}
		return false;
	}
	
	/// <summary>
	/// Maps each walk to its opposite direction. Any other animation maps to standing.
	/// </summary>
	private ResUnitSprite.EAnim ReverseWalk(ResUnitSprite.EAnim cond_anime)
	{
		switch (cond_anime)
		{
		case ResUnitSprite.EAnim.WALK_F_ANIM:
			return ResUnitSprite.EAnim.WALK_U_ANIM;

		case ResUnitSprite.EAnim.WALK_U_ANIM:
			return ResUnitSprite.EAnim.WALK_F_ANIM;

		case ResUnitSprite.EAnim.WALK_L_ANIM:
			return ResUnitSprite.EAnim.WALK_R_ANIM;

		case ResUnitSprite.EAnim.WALK_R_ANIM:
			return ResUnitSprite.EAnim.WALK_L_ANIM;

		case ResUnitSprite.EAnim.ATACK_F_ANIM:
		default:
			return ResUnitSprite.EAnim.STAND_R_ANIM;
	}
}

	#endregion

}
