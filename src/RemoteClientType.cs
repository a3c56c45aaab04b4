namespace RENBEMEX.Common
{
    /// <summary>
    /// An remote client type
    /// </summary>
    public enum RemoteClientType
    {
        /// <summary>
        /// remote UnKnown
        /// </summary>
        UnKnown,

        /// <summary>
        /// remote SBS
        /// </summary>
        SBS,

        /// <summary>
        /// remote TWS
        /// </summary>
        TWS,

        /// <summary>
        /// reserved for SBS
        /// </summary>
        RESERVED,

        /// <summary>
        /// reserved TWS
        /// </summary>
        RESERVEDTWS
    };
}
