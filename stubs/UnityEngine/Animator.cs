// Stands in for the Unity engine: an animator without art. A state that is played runs for one
// second of simulated time (normalized time 0 to 1) at the animator's speed; its clip is named after
// the state. The animator controllers of the prefabs are art too: the controller list
// (001_pot/animators.txt, read by AnimatorControllers) stands in for them, giving the states that a
// parameter's value starts, and the events that a state sends when it has run and the state that
// follows it.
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
		// What runs now is not copied by Instantiate: a copy starts afresh.
		[System.NonSerialized] readonly Dictionary<string, object>	parameters	= new Dictionary<string, object>();
		[System.NonSerialized] AnimationClip	clip;
		[System.NonSerialized] float			progress;
		[System.NonSerialized] float			lastTime;
		[System.NonSerialized] bool				bound;
		[System.NonSerialized] bool				ended;
		[System.NonSerialized] bool				asleep;
		[System.NonSerialized] AnimatorControllers.Controller	controller;
		[System.NonSerialized] GameObject		owner;
		float			m_speed	= 1;

		public Animator()
		{
			Engine.animators.Add( this );
		}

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

		// The controller of the nearest script, on this object or above, that the list names; it
		// starts in its first state.
		void bind()
		{
			if ( bound ) {
				return;
			}
			bound	= true;
			for ( Transform at = transform; at != null && controller == null; at = at.parent ) {
				foreach ( Component c in at.gameObject.components ) {
					if ( c is MonoBehaviour && ( controller = AnimatorControllers.find( c.GetType() ) ) != null ) {
						owner	= at.gameObject;
						break;
					}
				}
			}
			if ( controller != null && controller.start != null && clip == null ) {
				Play( controller.start );
			}
		}

		public void Play( string stateName )
		{
			clip		= new AnimationClip();
			clip.name	= stateName;
			progress	= 0;
			lastTime	= Time.time;
			ended		= false;
		}

		void set( string name, object value )
		{
			bind();
			object	old;
			if ( parameters.TryGetValue( name, out old ) && Equals( old, value ) ) {
				return;
			}
			parameters[ name ]	= value;
			string	next;
			if ( controller != null && controller.transitions.TryGetValue( name + "=" + value.ToString().ToLowerInvariant(), out next ) ) {
				Play( next );
			}
		}

		// Once a frame: a state of the controller that has run sends its events, then its next
		// state plays.
		internal void tick()
		{
			bind();
			// As in Unity, an animator that is enabled again starts over: its parameters are reset
			// and it plays its first state.
			if ( !isActiveAndEnabled ) {
				asleep	= true;
				return;
			}
			if ( asleep && controller != null && controller.start != null ) {
				parameters.Clear();
				Play( controller.start );
			}
			asleep	= false;
			if ( controller == null || clip == null || ended ) {
				return;
			}
			advance();
			if ( progress < 1 ) {
				return;
			}
			ended	= true;
			AnimatorControllers.State	state;
			if ( !controller.states.TryGetValue( clip.name, out state ) ) {
				return;
			}
			foreach ( string method in state.events ) {
				foreach ( Component c in owner.components.ToArray() ) {
					if ( c is MonoBehaviour && !c.destroyed ) {
						Engine.send( ( MonoBehaviour )c, method );
					}
				}
			}
			if ( state.next != null && clip != null && clip.name == state.name && ended ) {
				Play( state.next );
			}
		}

		bool isActiveAndEnabled
		{
			get { return !destroyed && enabled && gameObject.activeInHierarchy; }
		}

		public void SetInteger( string name, int value )
		{
			set( name, value );
		}

		public int GetInteger( string name )
		{
			object	v;
			return parameters.TryGetValue( name, out v ) && v is int ? ( int )v : 0;
		}

		public void SetBool( string name, bool value )
		{
			set( name, value );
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
