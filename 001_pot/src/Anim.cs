using UnityEngine;

/// <summary>
/// Frame animation of a unit's sprite sheet: an animation is a run of sheet patterns, each shown
/// for frameTime seconds, with the offset that the sprite moves by on that frame.
/// </summary>
public static class Anim
{
	public class SPRITE_ANIMATION
	{
		public int[]		patterns;
		public Vector3[]	offsets;
		public float		frameTime;
		public bool			loop;

		public SPRITE_ANIMATION(float frameTime, bool loop, int[] patterns, Vector3[] offsets)
		{
			this.frameTime	= frameTime;
			this.loop		= loop;
			this.patterns	= patterns;
			this.offsets	= offsets;
		}

		public float length
		{
			get { return frameTime * patterns.Length; }
		}
	}

	/// <summary>
	/// A looping animation never ends; any other ends once its last frame has been shown.
	/// </summary>
	public static bool isEnd(float time, SPRITE_ANIMATION anim)
	{
		return !anim.loop && time >= anim.length;
	}

	/// <summary>
	/// The pattern to show at time; index gets the frame's place in the run and offset its offset.
	/// A finished animation stays on its last frame.
	/// </summary>
	public static int stepAnim(float time, SPRITE_ANIMATION anim, ref int index, ref Vector3 offset)
	{
		int n = anim.patterns.Length;
		int i = (int)(time / anim.frameTime);
		index = anim.loop ? i % n : Mathf.Min(i, n - 1);
		offset = (anim.offsets != null) ? anim.offsets[index] : Vector3.zero;
		return anim.patterns[index];
	}
}
