// Stands in for the Unity engine: what a coroutine can wait on, and a scene load in progress.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float	seconds;

		public WaitForSeconds( float seconds )
		{
			this.seconds	= seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	// A running coroutine: a stack of iterators (a nested IEnumerator runs on top of its caller).
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour			owner;
		internal readonly IEnumerator			routine;
		internal string							methodName;
		internal readonly Stack<IEnumerator>	stack	= new Stack<IEnumerator>();
		internal object	waitFor;
		internal int	waitFrame;
		internal float	waitUntil;
		internal bool	done;

		internal Coroutine( MonoBehaviour owner, IEnumerator routine )
		{
			this.owner		= owner;
			this.routine	= routine;
			stack.Push( routine );
		}
	}

	// A scene load: it is ready (progress 0.9) after one frame, and is done once its activation is
	// allowed and the scene's objects are made.
	public class AsyncOperation : YieldInstruction
	{
		internal string	sceneName;
		internal int	readyFrame;
		bool			m_done;

		public bool allowSceneActivation { get; set; }

		public bool isDone
		{
			get { return m_done; }
			internal set { m_done = value; }
		}

		public float progress
		{
			get {
				if ( m_done ) {
					return 1.0f;
				}
				return Time.frameCount >= readyFrame ? 0.9f : 0.0f;
			}
		}
	}
}
