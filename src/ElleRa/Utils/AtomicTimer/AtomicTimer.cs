/*
 * Measures elapsed milliseconds with the high-resolution performance counter in coredll.dll. The
 * static constructor turns the counter frequency into ticks per millisecond once, for all
 * instances; Start records the counter per instance, and Stop divides the tick difference by that
 * shared value.
 */
using System;
using System.Runtime.InteropServices;

namespace ElleRa.Utils.AtomicTimer
{
	/// <summary>
	/// Returns time in milliseconds using dll coredll.dll included in Windows Mobile
	/// See http://stackoverflow.com/questions/1972530/net-compact-framework-high-precision-timer
	/// </summary>
	public class AtomicTimer
	{
		private static long m_frequency;
		private long m_start;

		static AtomicTimer()
		{
			if(QueryPerformanceFrequency(ref m_frequency) == 0)
				throw new ApplicationException();
			// Integer division drops the remainder, so a frequency of 3,579,545 ticks per second
			// becomes 3579 ticks per millisecond.
			m_frequency /= 1000;
		}

		public void Start()
		{
			if(QueryPerformanceCounter(ref m_start) == 0)
				throw new ApplicationException();
		}

		public long Stop()
		{
			long stop = 0;
			if(QueryPerformanceCounter(ref stop) == 0)
				throw new ApplicationException();
			return (stop - m_start) / m_frequency;
		}

		[DllImport("coredll.dll")]
		private static extern int QueryPerformanceCounter(ref long perfCounter);
		[DllImport("coredll.dll")]
		private static extern int QueryPerformanceFrequency(ref long frequency);
	}
}
