/*
 * Measures elapsed time with one Stopwatch and reports it as whole microseconds or nanoseconds.
 * The static Instance is shared by every caller, so a Start from one caller restarts the timing
 * for all the others.
 */
using System;
using System.Diagnostics;

namespace RENBEMEX.Common
{
    /// <summary>
    /// Summary description for StopWatchInterface.
    /// </summary>
    public class StopWatchInterface
    {
        Stopwatch watch;
        public StopWatchInterface()
        {
            watch = new Stopwatch();
        }
        /// <summary>
        /// Created when the type initializes, so Instance returns this object; the null check only
        /// builds a new one if the field is null.
        /// </summary>
        static StopWatchInterface m_Instance = new StopWatchInterface();

        public static StopWatchInterface Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new StopWatchInterface();
                }
                return m_Instance;
            }
        }
        public void Start()
        {
            watch.Reset();
            watch.Start();
        }
        public void Stop()
        {
            watch.Stop();
        }
        public void Reset()
        {
            watch.Reset();
        }
        
        long m_MicroSeconds;
        public long MicroSecond
        {
            get {
                // Integer division, so fractions of a microsecond are dropped. For example, at a
                // Frequency of 10,000,000 the divisor is 10, and 255 ticks gives 25 µs.
                m_MicroSeconds = watch.ElapsedTicks / (Stopwatch.Frequency / (1000L* 1000L));
                return m_MicroSeconds; }
        }
        
        long m_NanoSeconds;
        public long NanoSeconds
        {
            get {
                try
                {
                    // Computed in double, so each tick is 1e9/Frequency ns (100 ns at 10,000,000
                    // Hz). Any exception here returns 0.
                    m_NanoSeconds = (long)(watch.ElapsedTicks * (1000.0 * 1000.0 * 1000.0 / Stopwatch.Frequency));
                }
                catch (Exception)
                {
                    
					m_NanoSeconds=0;
                }               
                return m_NanoSeconds; }
        }
    }
}
