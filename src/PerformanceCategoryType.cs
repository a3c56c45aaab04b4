namespace RENBEMEX.Common
{
    /// <summary>
    /// Performance Counter Category Types
    /// </summary>
    public enum PerformanceCategoryType : short
    {
        /// <summary>
        /// Technical Performance counter
        /// </summary>
        TECHNICAL,
        /// <summary>
        /// Business Performance Counter
        /// </summary>
        BUSINESS
    }
}
