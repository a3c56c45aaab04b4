/*
 * A view of one slice of a byte array shared with other items of a LargeMemoryPool. Start is the
 * slice's offset in Data, Capacity its size, and Length how many bytes from Start hold data, set
 * by CopyMemory or SetLength. Reads are bounds-checked against Length, not Capacity, and decode
 * with BitConverter in the machine's byte order. FreeMemory or Dispose hand the item back to its
 * pool, which calls Free to reset Length and UserObject and mark it free.
 */
namespace RENBEMEX.Common
{
   public sealed class LargeMemoryItem : ILargeMemoryItem, System.IDisposable
    {
        #region Internal Members
        /// <summary>
        /// Shared with the other items carved from the same array; writes must stay between Start
        /// and Start plus Capacity.
        /// </summary>
        private byte[] m_Data;
        private object m_UserObject = null;
        private int m_Start;
        private int m_Length;
        private int m_Capacity;
        #endregion

        #region Properties
        #region Private Members
        LargeMemoryPool Pool;
        /// <summary>
        /// Owned while handed out and Free once returned; the pool reads it to ignore a second
        /// release of the same item.
        /// </summary>
        internal LargeMemoryState State;
        #endregion

        public byte[] Data { get { return m_Data; } }
        public object UserObject
        {
            get { return m_UserObject; }
            set { m_UserObject = value; }
        }
        /// <summary>
        /// Returns a new array holding the Length valid bytes, so changes to it do not reach the
        /// pool buffer.
        /// </summary>
        public byte[] ItemData
        {
            get
            {
                byte[] buffer = new byte[m_Length];
                System.Buffer.BlockCopy(Data, Start, buffer, 0, m_Length);
                return buffer;
            }
        }
		public int Start { get { return this.m_Start; } }
        public int Length { get { return m_Length; } }
        /// <summary>
        /// Only the upper bound is checked: with Capacity 8192, SetLength(8192) is accepted and
        /// SetLength(8193) throws. No bytes are cleared or copied.
        /// </summary>
        public void SetLength(int len)
        {
            if (len > m_Capacity)
                throw new System.IndexOutOfRangeException("len exceeds capacity while SetLength");
            m_Length = len;
        }
        public int Capacity { get { return m_Capacity; } }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Length starts at 0, so every reader throws until data is copied in or SetLength is
        /// called.
        /// </summary>
        internal LargeMemoryItem(LargeMemoryPool pool, byte[] data, int start, int capacity)
        {
            Pool = pool;
            m_Data = data;
            m_Start = start;
            m_Capacity = capacity;
        }
        #endregion Constructors

        #region Methods
        internal void Block()
        {
            State = LargeMemoryState.Owned;
        }
        internal void Free()
        {
            State = LargeMemoryState.Free;
            m_Length = 0;
            m_UserObject = null;
        }
        /// <summary>
        /// Clears UserObject, then the pool marks the item free and re-queues it, or drops its
        /// array if it is larger than the pool's item size.
        /// </summary>
        public void FreeMemory()
        {
            UserObject = null;
            Pool.FreeMemory(this);
        }
        public void Dispose()
        {
            FreeMemory();
        }
        /// <summary>
        /// Always writes at Start and replaces Length with srcLen; the source range itself is
        /// checked only by BlockCopy.
        /// </summary>
        public void CopyMemory(byte[] src, int srcOffset, int srcLen)
        {
            if (srcLen > m_Capacity)
                throw new System.IndexOutOfRangeException("srcLen exceeds capacity while copymemory in largememoryitem");
            System.Buffer.BlockCopy(src, srcOffset, m_Data, m_Start, srcLen);
            m_Length = srcLen;
        }
        /// <summary>
        /// Copies the first srcLen valid bytes from Start; srcLen may be less than Length.
        /// </summary>
        public void CopyMemoryTo(byte[] dest, int destOffset, int srcLen)
        {
            if (srcLen > m_Length)
                throw new System.IndexOutOfRangeException("srcLen exceeds Length while copymemoryto in largememoryitem");
            System.Buffer.BlockCopy(m_Data, m_Start, dest, destOffset, srcLen);
        }

        public short ToInt16(int offset)
        {
            // m_Start appears on both sides, so the test is offset + 2 > Length: with Length 10,
            // offset 8 reads bytes 8 and 9, while offset 9 throws. The other readers apply the
            // same rule with their own width.
            if (m_Start + offset + 2 > m_Start + Length)
                throw new System.IndexOutOfRangeException(string.Format("Index out of range while converting to INT16, m_Start {0} offset {1} Length {2}", m_Start, offset, this.Length));
            return System.BitConverter.ToInt16(m_Data, m_Start + offset);
        }
        public int ToInt32(int offset)
        {
            if (m_Start + offset + 4 > m_Start + Length)
                throw new System.IndexOutOfRangeException(string.Format("Index out of range while converting to INT32, m_Start {0} offset {1} Length {2}", m_Start, offset, this.Length));
            return System.BitConverter.ToInt32(m_Data, m_Start + offset);
        }
        public long ToInt64(int offset)
        {
            if (m_Start + offset + 8 > m_Start + Length)
                throw new System.IndexOutOfRangeException(string.Format("Index out of range while converting to INT64, m_Start {0} offset {1} Length {2}", m_Start, offset, this.Length));
            return System.BitConverter.ToInt64(m_Data, m_Start + offset);
        }
        public char ToChar(int offset)
        {
            if (m_Start + offset + 2 > m_Start + Length)
                throw new System.IndexOutOfRangeException(string.Format("Index out of range while converting to Char, m_Start {0} offset {1} Length {2}", m_Start, offset, this.Length));
            return System.BitConverter.ToChar(m_Data, m_Start + offset);
        }
        public double ToDouble(int offset)
        {
            if (m_Start + offset + 8 > m_Start + Length)
                throw new System.IndexOutOfRangeException(string.Format("Index out of range while converting to Double,  m_Start {0} offset {1} Length {2}", m_Start, offset, this.Length));
            return System.BitConverter.ToDouble(m_Data, m_Start + offset);
        }
        /// <summary>
        /// Returns hexadecimal pairs joined by hyphens, such as "0A-FF" for two bytes, not text
        /// decoded from the bytes.
        /// </summary>
        public string ToBString(int offset, int length)
        {
            if (m_Start + offset + length > m_Start + Length)
                throw new System.IndexOutOfRangeException(string.Format("Index out of range while converting to BSTring, m_Start {0} offset {1} Length {2}", m_Start, offset, this.Length));
            return System.BitConverter.ToString(m_Data, m_Start + offset, length);
        }
        public ushort ToUInt16(int offset)
        {
            if (m_Start + offset + 2 > m_Start + Length)
                throw new System.IndexOutOfRangeException(string.Format("Index out of range while converting to UINT16, m_Start {0} offset {1} Length {2}", m_Start, offset, this.Length));
            return System.BitConverter.ToUInt16(m_Data, m_Start + offset);
        }
        public uint ToUInt32(int offset)
        {
            if (m_Start + offset + 4 > m_Start + Length)
                throw new System.IndexOutOfRangeException(string.Format("Index out of range while converting to UINT32, m_Start {0} offset {1} Length {2}", m_Start, offset, this.Length));
            return System.BitConverter.ToUInt32(m_Data, m_Start + offset);
        }
        public ulong ToUInt64(int offset)
        {
            if (m_Start + offset + 8 > m_Start + Length)
                throw new System.IndexOutOfRangeException(string.Format("Index out of range while converting to UINT64, m_Start {0} offset {1} Length {2}", m_Start, offset, this.Length));
            return System.BitConverter.ToUInt64(m_Data, m_Start + offset);
        }

        /// <summary>
        /// Copies all Length valid bytes into data at destOffset and returns that count; the
        /// destination size is checked only by BlockCopy.
        /// </summary>
        public int CopyData(byte[] data, int destOffset)
        {
            System.Buffer.BlockCopy(m_Data, m_Start, data, destOffset, m_Length);
            return m_Length;
        }
        public int CopyData(System.IO.MemoryStream data, int destOffset, bool appendLen)
        {
            throw new System.NotImplementedException("Not Implemented");
        }
        #endregion Methods
    }
}
