using System;

namespace RENBEMEX.Common
{
    /// <summary>
    /// Interface containing method signatures for  
    /// working with Large memory beyond .NET GC Limit
    /// </summary>
    public interface ILargeMemoryItem : IDisposable
    {
        /// <summary>
        /// Array of bytes containing the underlying data
        /// </summary>
        byte[] Data { get; }

        /// <summary>
        /// Array of bytes containing the underlying itemData
        /// </summary>
        byte[] ItemData { get; }

        /// <summary>
        /// Any user object can be assigned. 
        /// </summary>
        object UserObject { get; set; }

        /// <summary>
        /// Start Position of Memory allocated
        /// </summary>
        int Start { get; }

        /// <summary>
        /// Length of Memory Allocated
        /// </summary>
        int Length { get; }

        /// <summary>
        /// Sets length of the allocated memory. Should not be possible to call in Composite objects. 
        /// </summary>
        /// <param name="len">Length to set</param>
        void SetLength(int len);

        /// <summary>
        /// Capacity of Allocated Memory
        /// </summary>
        int Capacity { get; }

        /// <summary>
        /// Free allocated memory
        /// </summary>
        void FreeMemory();

        /// <summary>
        /// Copy from another array of bytes to data
        /// </summary>
        /// <param name="src">Source array of bytes</param>
        /// <param name="srcOffset">Source Offset</param>
        /// <param name="srcLen">Source length to copy</param>
        void CopyMemory(byte[] src, int srcOffset, int srcLen);

        /// <summary>
        /// Copy from source to another array of bytes
        /// </summary>
        /// <param name="dest">Destination</param>
        /// <param name="destOffset">Destination Offset</param>
        /// <param name="srcLen">Source length to copy</param>
        void CopyMemoryTo(byte[] dest, int destOffset, int srcLen);

        /// <summary>
        /// Convert and return 16 bit integer from data at given offset.
        /// </summary>
        /// <param name="offset">Offset</param>
        /// <returns>16 bit integer</returns>
        Int16 ToInt16(int offset);

        /// <summary>
        /// Convert and return 32 bit integer from data at given offset.
        /// </summary>
        /// <param name="offset">Offset</param>
        /// <returns>32 bit integer</returns>
        Int32 ToInt32(int offset);

        /// <summary>
        /// Convert and return 64 bit integer from data at given offset.
        /// </summary>
        /// <param name="offset">Offset</param>
        /// <returns>64 bit integer</returns>
        Int64 ToInt64(int offset);

        /// <summary>
        /// Convert and return character from data at given offset.
        /// </summary>
        /// <param name="offset">Offset</param>
        /// <returns>Character</returns>
        char ToChar(int offset);

        /// <summary>
        /// Convert and return Double from data at given offset.
        /// </summary>
        /// <param name="offset">Offset</param>
        /// <returns>Double</returns>
        double ToDouble(int offset);

        /// <summary>
        /// Convert and return string from data at given offset.
        /// </summary>
        /// <param name="offset">Offset</param>
        /// <param name="length">Length</param>
        /// <returns>String</returns>
        string ToBString(int offset, int length);

        /// <summary>
        /// Convert and return 16 bit unsinged integer from data at given offset.
        /// </summary>
        /// <param name="offset">Offset</param>
        /// <returns>16 bit unsinged integer</returns>
        UInt16 ToUInt16(int offset);

        /// <summary>
        /// Convert and return 32 bit unsinged integer from data at given offset.
        /// </summary>
        /// <param name="offset">Offset</param>
        /// <returns>32 bit unsinged integer</returns>
        UInt32 ToUInt32(int offset);

        /// <summary>
        /// Convert and return 64 bit unsinged integer from data at given offset.
        /// </summary>
        /// <param name="offset">Offset</param>
        /// <returns>64 bit unsinged integer</returns>
        UInt64 ToUInt64(int offset);

        /// <summary>
        /// Copy whole data inside a given array of bytes at given offset.
        /// </summary>
        /// <param name="data">Destination array of bytes</param>
        /// <param name="destOffset">Destination Offset</param>
        /// <returns>1</returns>
        int CopyData(byte[] data, int destOffset);

        /// <summary>
        /// Releases the allocated memory
        /// </summary>
        new void Dispose();
    }
}
