namespace RENBEMEX.Common
{
    /// <summary>
    /// Possible StartUp Mode for an Exchange
    /// </summary>
    public enum StartUpMode
    {
        /// <summary>
        /// StartUp Mode for MIS Trading
        /// </summary>
        MIS,
        /// <summary>
        /// StartUp mode for SAF Trading
        /// </summary>
        SBS,
        /// <summary>
        /// Simulator Mode Startup
        /// </summary>
        Simulator,
        /// <summary>
        /// StartUp Mode for SAF Trading from Remote Machine
        /// </summary>
        SBSVSAT,
        /// <summary>
        /// StartUp Mode for SAF Trading over Internet
        /// </summary>
        SBSNETNET,
        /// <summary>
        /// StartUp Mode reading the OMS sessions from Database
        /// </summary>
        DBMode
    };
}
