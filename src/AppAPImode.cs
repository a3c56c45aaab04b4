namespace RENBEMEX.Common
{
    /// <summary>
    /// Defines API based streaming
    /// </summary>
    public enum AppAPImode : short
    {
        /// <summary>
        /// Normal Streaming
        /// </summary>
        NORMAL = 0,
        /// <summary>
        /// API Web User
        /// </summary>
        APIWEBUSER = 1,
        /// <summary>
        /// API Mobile User
        /// </summary>
        APIMOBILE = 2,
        /// <summary>
        /// Both API Web User and API Mobile User
        /// </summary>
        APIUSER_MOBILE = 3
    };
}
