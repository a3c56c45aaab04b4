using System.IO;

namespace RENBEMEX.Common
{
    /// <summary>
    /// Defines the signature of functions performing TCP Operations
    /// </summary>
    public interface ITCPData
    {
        /// <summary>
        /// Gets the length of the data
        /// </summary>
        int Length { get; }

        /// <summary>
        /// Copies the data to the provided byte array taking into the destination offset
        /// </summary>
        /// <param name="data">data to be copied into</param>
        /// <param name="destOffset">Offset from where to start copy of data</param>
        /// <returns>This method always returns 1</returns>
        int CopyData(byte[] data, int destOffset);

        /// <summary>
        /// Provides access to copying the data into memory stream object 
        /// and also an option to add the length of the the serialized data
        /// </summary>
        /// <param name="data">memorystream in which to copy the current data</param>
        /// <param name="destOffset">The Offset from where to start copying</param>
        /// <param name="AppendLength">boolean stating wether to append the length of the serialized data</param>
        /// <returns>This method always returns 1</returns>
        int CopyData(MemoryStream data, int destOffset, bool AppendLength);
    }
}
