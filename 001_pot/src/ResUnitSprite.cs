using UnityEngine;
using pot;

/// <summary>
/// A unit's sprite sheet, loaded from its "_mc" asset bundle, and the animations played on it.
/// The sheet's patterns are the sprites "{ResName}_{index}" of the bundle, SHEET_SIZE of them; each
/// animation of EAnim is a run of those patterns (AnimSet, indexed by EAnim).
/// </summary>
public class ResUnitSprite
{
	public enum EAnim
	{
		STAND_R_ANIM,
		STAND_L_ANIM,
		STAND_DMG_L_ANIM,
		WALK_F_ANIM,
		WALK_L_ANIM,
		WALK_R_ANIM,
		WALK_U_ANIM,
		ATACK_F_ANIM,
		ATACK_L_ANIM,
		ATACK_R_ANIM,
		GATE_OPEN_STAND,
	}

	/// <summary>
	/// The sheet: 0-1 walking forward (0 is the face used for icons), 2-3 walking right (3 is the
	/// standing pose), 4-5 walking left (5 stands), 6-7 walking away, 8-9 attacking forward, 10-11
	/// attacking right, 12-13 attacking left, 14 hit while facing left, 15 the open gate.
	/// </summary>
	const int SHEET_SIZE = 16;

	static readonly Vector3 STEP_F = new Vector3(0f, -0.2f, 0f);
	static readonly Vector3 STEP_R = new Vector3(0.2f, 0f, 0f);
	static readonly Vector3 STEP_L = new Vector3(-0.2f, 0f, 0f);

	static readonly Anim.SPRITE_ANIMATION[] animations = new Anim.SPRITE_ANIMATION[] {
		new Anim.SPRITE_ANIMATION(1.0f, true, new int[] { 3 }, null),							// STAND_R_ANIM
		new Anim.SPRITE_ANIMATION(1.0f, true, new int[] { 5 }, null),							// STAND_L_ANIM
		new Anim.SPRITE_ANIMATION(1.0f, true, new int[] { 14 }, null),							// STAND_DMG_L_ANIM
		new Anim.SPRITE_ANIMATION(0.25f, true, new int[] { 0, 1 }, null),						// WALK_F_ANIM
		new Anim.SPRITE_ANIMATION(0.25f, true, new int[] { 4, 5 }, null),						// WALK_L_ANIM
		new Anim.SPRITE_ANIMATION(0.25f, true, new int[] { 2, 3 }, null),						// WALK_R_ANIM
		new Anim.SPRITE_ANIMATION(0.25f, true, new int[] { 6, 7 }, null),						// WALK_U_ANIM
		new Anim.SPRITE_ANIMATION(0.2f, false, new int[] { 8, 9 }, new Vector3[] { Vector3.zero, STEP_F }),	// ATACK_F_ANIM
		new Anim.SPRITE_ANIMATION(0.2f, false, new int[] { 12, 13 }, new Vector3[] { Vector3.zero, STEP_L }),	// ATACK_L_ANIM
		new Anim.SPRITE_ANIMATION(0.2f, false, new int[] { 10, 11 }, new Vector3[] { Vector3.zero, STEP_R }),	// ATACK_R_ANIM
		new Anim.SPRITE_ANIMATION(1.0f, true, new int[] { 15 }, null),							// GATE_OPEN_STAND
	};

	private readonly Sprite[] sprites;

	public ResUnitSprite(MstUnitData unit, AssetBundle asset)
	{
		sprites = new Sprite[SHEET_SIZE];
		for (int i = 0; i < SHEET_SIZE; i++)
		{
			sprites[i] = asset.Load(string.Format("{0}_{1}", unit.ResName, i), typeof(Sprite)) as Sprite;
		}
	}

	public Sprite[] Sprites
	{
		get { return sprites; }
	}

	public Anim.SPRITE_ANIMATION[] AnimSet
	{
		get { return animations; }
	}
}
