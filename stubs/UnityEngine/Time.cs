// Stands in for the Unity engine: simulated time, a fixed 1/30 s a frame (scaled by timeScale).
namespace UnityEngine
{
	public static class Time
	{
		internal const float	step	= 1.0f / 30;

		static float	m_time;
		static float	m_realtime;
		static float	m_deltaTime;
		static float	m_timeScale	= 1;
		static int		m_frameCount;

		internal static void reset()
		{
			m_time			= 0;
			m_realtime		= 0;
			m_deltaTime		= 0;
			m_timeScale		= 1;
			m_frameCount	= 0;
		}

		internal static void advance()
		{
			m_frameCount++;
			m_deltaTime	= step * m_timeScale;
			m_time		+= m_deltaTime;
			m_realtime	+= step;
		}

		public static float time		{ get { return m_time; } }
		// Time that the time scale does not change: a frame is always a step.
		public static float realtimeSinceStartup	{ get { return m_realtime; } }
		public static float deltaTime	{ get { return m_deltaTime; } }
		public static int frameCount	{ get { return m_frameCount; } }

		public static float timeScale
		{
			get { return m_timeScale; }
			set { m_timeScale = value; }
		}
	}
}
