using System;

namespace RENBEMEX.Common
{
    /// <summary>
    /// Signature of the Interface for performance counters
    /// </summary>
    public interface IAppPerformanceCounter
    {
        /// <summary>
        /// Data Value to be sent by performance counter
        /// </summary>
        Int64 DataValue
        {
            get;
            set;
        }
    }
}
