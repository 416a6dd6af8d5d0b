using UnityEngine;

namespace Calrivio.peripheral
{
	/// <summary>
	/// The finger, read once a frame from Input (the first mouse button stands for touch 0).
	/// ui_root creates the one instance and calls updateFrame at the top of its Update, so every
	/// reader sees the same state for the whole frame. Positions are in screen coordinates.
	/// </summary>
	public class Touch
	{
		/// <summary>
		/// A press that has travelled farther than this (in screen units, half a map cell) is a
		/// drag, not a tap.
		/// </summary>
		const float	TAP_RANGE	= 0.5f;

		static Touch	ms_instance;

		bool	pressed;
		bool	released;
		bool	moved;
		bool	taped;
		bool	holding;
		Vector2	position;
		Vector2	pressPosition;
		bool	dragged;

		public static Touch Instance
		{
			get { return ms_instance; }
		}

		public static Touch CreateInstance()
		{
			ms_instance = new Touch();
			return ms_instance;
		}

		/// <summary>
		/// Takes this frame's state: pressed and released last one frame, moved is set on frames
		/// where the held finger changed position, and taped on the release of a press that never
		/// left TAP_RANGE.
		/// </summary>
		public void updateFrame(float deltaTime)
		{
			Vector2 now = Input.mousePosition;
			pressed		= Input.GetMouseButtonDown(0);
			released	= Input.GetMouseButtonUp(0);
			moved		= false;
			taped		= false;
			if (pressed) {
				holding			= true;
				dragged			= false;
				pressPosition	= now;
			} else if (holding) {
				moved = (now != position);
				if ((now - pressPosition).magnitude > TAP_RANGE) {
					dragged = true;
				}
			}
			if (released) {
				taped	= holding && !dragged;
				holding	= false;
			}
			position = now;
		}

		public bool isPressed(int index)
		{
			return index == 0 && pressed;
		}

		public bool isReleased(int index)
		{
			return index == 0 && released;
		}

		public bool isMoved(int index)
		{
			return index == 0 && moved;
		}

		public bool isTaped(int index)
		{
			return index == 0 && taped;
		}

		public Vector2 getPosition(int index)
		{
			return position;
		}
	}
}
