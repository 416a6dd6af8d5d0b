// Stands in for the Unity engine: an animator without art. A state that is played runs for one
// second of simulated time (normalized time 0 to 1) at the animator's speed; its clip is named after
// the state. Parameters keep what they are set to.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
	}

	public struct AnimationInfo
	{
		public AnimationClip clip { get; internal set; }
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; internal set; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object>	parameters	= new Dictionary<string, object>();
		AnimationClip	clip;
		float			progress;
		float			lastTime;
		float			m_speed	= 1;

		public float speed
		{
			get { return m_speed; }
			set {
				advance();
				m_speed	= value;
			}
		}

		void advance()
		{
			progress	= Mathf.Clamp( progress + ( Time.time - lastTime ) * m_speed, 0, 1 );
			lastTime	= Time.time;
		}

		public void Play( string stateName )
		{
			clip		= new AnimationClip();
			clip.name	= stateName;
			progress	= 0;
			lastTime	= Time.time;
		}

		public void SetInteger( string name, int value )
		{
			parameters[ name ]	= value;
		}

		// An integer parameter, 0 until it is set.
		public int GetInteger( string name )
		{
			object	value;
			return parameters.TryGetValue( name, out value ) && value is int ? ( int )value : 0;
		}

		public void SetBool( string name, bool value )
		{
			parameters[ name ]	= value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo( int layerIndex )
		{
			advance();
			return new AnimatorStateInfo { normalizedTime = clip == null ? 0 : progress };
		}

		public AnimationInfo[] GetCurrentAnimationClipState( int layerIndex )
		{
			advance();
			return clip == null ? new AnimationInfo[ 0 ] : new AnimationInfo[] { new AnimationInfo { clip = clip } };
		}
	}
}
