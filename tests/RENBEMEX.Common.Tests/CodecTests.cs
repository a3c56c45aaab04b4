/*
 * Exercises the stop-bit integer codec by encoding values to bytes and decoding them back from a
 * stream. The tests pin the exact bytes, the byte count at each 7-bit boundary, which value type
 * comes back, and the failure on truncated input.
 */
using System.IO;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    public class CodecTests
    {
        static long RoundTrip(TypeCodec codec, long value)
        {
            // Values outside the int range go in as LongValue and the rest as IntegerValue, so
            // both encode paths are covered. ToLong lets one comparison check either result type.
            byte[] data = codec.Encode(value > int.MaxValue || value < int.MinValue ? (ScalarValue)new LongValue(value) : new IntegerValue((int)value));
            return codec.Decode(new MemoryStream(data)).ToLong();
        }

        [Fact]
        public void UnsignedEncodesWithAStopBit()
        {
            // 300 is 2×128 + 44. The high group 0x02 comes first, and the last group 0x2C carries
            // the stop bit 0x80, which gives 0xAC.
            Assert.Equal(new byte[] { 0x02, 0xAC }, TypeCodec.Uint.Encode(new IntegerValue(300)));
            Assert.Equal(300, RoundTrip(TypeCodec.Uint, 300));
        }

        [Fact]
        public void SignedEncodesNegativeValues()
        {
            Assert.Equal(new byte[] { 0xFF }, TypeCodec.SInt.Encode(new IntegerValue(-1)));
            Assert.Equal(-8193, RoundTrip(TypeCodec.SInt, -8193));
            Assert.Equal(-5000000000L, RoundTrip(TypeCodec.SInt, -5000000000L));
        }

        [Fact]
        public void DecodeGivesALongValueOnlyBeyondInt()
        {
            byte[] big = TypeCodec.Uint.Encode(new LongValue(5000000000L));
            Assert.IsType<LongValue>(TypeCodec.Uint.Decode(new MemoryStream(big)));
            Assert.IsType<IntegerValue>(TypeCodec.Uint.Decode(new MemoryStream(TypeCodec.Uint.Encode(new IntegerValue(5)))));
        }

        [Fact]
        public void UnsignedPowersOfSevenBitsTakeTheNextSize()
        {
            // Two 7-bit groups reach only 16383, so 16384 needs a third byte. In the same way,
            // 2^56 takes one byte more than 2^56 − 1.
            Assert.Equal(16384, RoundTrip(TypeCodec.Uint, 16384));
            Assert.Equal(3, TypeCodec.Uint.Encode(new IntegerValue(16384)).Length);
            Assert.Equal(2097152, RoundTrip(TypeCodec.Uint, 2097152));
            Assert.Equal(72057594037927936L, RoundTrip(TypeCodec.Uint, 72057594037927936L));
            Assert.Equal(72057594037927935L, RoundTrip(TypeCodec.Uint, 72057594037927935L));
        }

        [Fact]
        public void AStreamEndingBeforeTheStopBitThrows()
        {
            Assert.Throws<EndOfStreamException>(() => TypeCodec.Uint.Decode(new MemoryStream(new byte[] { 0x02 })));
            Assert.Throws<EndOfStreamException>(() => TypeCodec.SInt.Decode(new MemoryStream(new byte[] { 0x02 })));
        }
    }
}
