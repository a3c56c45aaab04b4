namespace RENBEMEX.Common
{
    /// <summary>
    /// Defines the type of Receiver or sender used for receiving/sending market data
    /// </summary>
    public enum FeedHandlerType : int
    {
        /// <summary>
        /// Uses TCP for sending/receiving data
        /// </summary>
        TCPOnly,

        /// <summary>
        /// Uses UDP for sending/receiving data
        /// </summary>
        UDPOnly,

        /// <summary>
        /// Uses both TCP and UDP to send/receive data
        /// </summary>
        Both
    }

}
