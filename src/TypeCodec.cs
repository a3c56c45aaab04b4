/*
 * Base for codecs that turn ScalarValue objects into bytes and read them back from a stream.
 * Subclasses produce the bytes, and Encode then sets the high bit of the last byte to mark where
 * the value ends. Static codec instances, value holders and one MemoryStream are shared by all
 * users.
 */
#region Using

using System.IO;

using RENBEMEX.Common;
#endregion

namespace RENBEMEX.Common
{
    public abstract class TypeCodec
    {
        public static readonly MemoryStream msDataBuffer = new MemoryStream();
        protected const byte StopBit = 0x80;        
        
        public static readonly IntegerValue IntVal = new IntegerValue(0);
        public static readonly LongValue LongVal = new LongValue(0);

        public static readonly TypeCodec Uint = new UnsignedInteger();
        public static readonly TypeCodec SInt = new SignedInteger();

        public abstract byte[] EncodeValue(ScalarValue value);
        public abstract ScalarValue Decode(Stream inStream);

        public virtual byte[] Encode(ScalarValue value)
        {
            byte[] buffer;

            // EncodeValue must return at least one byte, otherwise the last-byte index is -1 and
            // the stop-bit write throws. Example: [0x01, 0x7F] becomes [0x01, 0xFF].
            buffer = EncodeValue(value);
            //Add the stop bit
            buffer[buffer.Length - 1] |= StopBit;

            return buffer;
        }

        /// <summary>
        /// True when value cannot fit in an int, for example 2147483648 or -2147483649.
        /// </summary>
        public static bool IsBiggerThanInt(long value)
        {
            return value > int.MaxValue || value < int.MinValue;
        }
    }
}
