namespace RENBEMEX.Common
{
    /// <summary>
    /// Enum for state of large memory item 
    /// </summary>
    public enum LargeMemoryState : byte
    {
        /// <summary>
        /// Large memory item is free
        /// </summary>
        Free = 0,
        /// <summary>
        /// Large memory item is owned
        /// </summary>
        Owned = 1
    }
}
