namespace RENBEMEX.Common
{
    /// <summary>
    /// Supported Message formatters
    /// </summary>
    public enum MsgFormatter
    {
        /// <summary>
        /// XML Formatter
        /// </summary>
        XML = 0,

        /// <summary>
        /// Binary Formatter
        /// </summary>
        Binary = 1
    }
}
