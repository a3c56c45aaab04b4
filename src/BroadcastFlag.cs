namespace RENBEMEX.Common
{
    /// <summary>
    /// Possible Broadcast Mechanisms
    /// </summary>
    public enum BroadcastFlag
    {
        /// <summary>
        /// Data to be Broadcasted by TCP
        /// </summary>
        TCP = 1,
        /// <summary>
        /// Data to be  Broadcasted by UDP
        /// </summary>
        UDP = 2
    }
}
