namespace RENBEMEX.Common
{
    /// <summary>
    /// A value that a TypeCodec encodes and decodes
    /// </summary>
    public abstract class ScalarValue
    {
        /// <summary>
        /// The value as a long
        /// </summary>
        public abstract long ToLong();
    }

    /// <summary>
    /// A value that fits in an int
    /// </summary>
    public class IntegerValue : ScalarValue
    {
        private int m_Value;

        public IntegerValue(int value)
        {
            m_Value = value;
        }

        public override long ToLong()
        {
            return m_Value;
        }
    }

    /// <summary>
    /// A value that needs a long
    /// </summary>
    public class LongValue : ScalarValue
    {
        private long m_Value;

        public LongValue(long value)
        {
            m_Value = value;
        }

        public override long ToLong()
        {
            return m_Value;
        }
    }
}
