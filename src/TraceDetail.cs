using System;


namespace RENBEMEX.Common
{
	/// <summary>
	/// Level of tracing details to trace
	/// </summary>
	public enum TraceDetail : short
	{
		/// <summary>
		/// No Local Logging
		/// </summary>
		None = 0,

		/// <summary>
		/// Low Level Logging
		/// </summary>
		LOW,

		/// <summary>
		/// Normal Level Logging
		/// </summary>
		NORMAL,

		/// <summary>
		/// High Leve Logging
		/// </summary>
		HIGH,

        /// <summary>
        /// Very High Level Logging
        /// </summary>
        VERYHIGH
	};

    /// <summary>
    /// Defines Different types of TraceListeners
    /// </summary>
    public enum TraceListenerType
    {
        /// <summary>
        /// No Listener
        /// </summary>
        None = 0,
        /// <summary>
        /// TraceLisrener Type : Flat File
        /// </summary>
        File,
        /// <summary>
        /// TraceLisrener Type : Network
        /// </summary>
        Network,
        /// <summary>
        /// TraceLisrener Type : Console
        /// </summary>
        Console,
        /// <summary>
        /// TraceLisrener Type : Application
        /// </summary>
        APPLICATION
    };

    /// <summary>
    /// Market Profile Trend Enum
    /// </summary>
    public enum Trend
    {
        NoChange = 0,
        Upward = 1,
        Downward = 2
    }

	/// <summary>
	/// UDP Packet Types
	/// </summary>
	public enum UDPPacketType
	{
        /// <summary>
        /// MBO/MBP Packet
        /// </summary>
        MBOMBP = 1,

        /// <summary>
        /// Touchline Packet
        /// </summary>
        TOUCHLINE = 2
	}
}
