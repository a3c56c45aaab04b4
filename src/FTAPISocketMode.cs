namespace RENBEMEX.Common
{
    /// <summary>
    /// Defines the type of compression and encryption in the server/client socket
    /// </summary>
    public enum FTAPISocketMode : short
    {
        /// <summary>
        /// Message is not compressed nor encrypted
        /// </summary>
        NOCompression = 0,
        /// <summary>
        /// Message is Only compressed
        /// </summary>
        OnlyCompression = 1,
        /// <summary>
        /// Message is only encrypted
        /// </summary>
        OnlyEncryption = 2,
        /// <summary>
        /// Message is both compressed and encrypted
        /// </summary>
        CompressEncrypt = 3
    };

}
