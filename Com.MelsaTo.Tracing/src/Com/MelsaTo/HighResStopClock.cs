/*
 * A stop clock on the high-resolution Stopwatch. It runs from its creation; Start restarts it and
 * Stop returns the seconds since the last start without stopping it.
 */
using System.Diagnostics;

namespace Com.MelsaTo
{
	public class HighResStopClock
	{
		private Stopwatch m_watch = Stopwatch.StartNew();

		public void Start()
		{
			m_watch.Restart();
		}

		/// <summary>
		/// Seconds elapsed since the last Start (or since creation).
		/// </summary>
		public double Stop()
		{
			return m_watch.Elapsed.TotalSeconds;
		}
	}
}
