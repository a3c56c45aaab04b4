/*
 * Tests the Methods helpers for wire data: struct marshalling, byte-order swaps, padded ASCII
 * fields and digits, FIX lengths, the segment and token registry, second counts, and price
 * formatting and rounding. Several tests change the shared Constants object or the static
 * registry, so those values remain for the rest of the process.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    public class MethodsTests
    {
        /// <summary>
        /// Pack = 1 removes padding, so the layout is 2 + 4 + 4 = 10 bytes, which is the length
        /// StructToBytes must return.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Header
        {
            public short Code;
            public int Token;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public byte[] Name;
        }

        [Fact]
        public void StructuresGoToBytesAndBack()
        {
            var header = new Header { Code = 7, Token = 1234, Name = Encoding.ASCII.GetBytes("ABCD") };
            byte[] bytes;
            Methods.StructToBytes(header, out bytes);
            Assert.Equal(10, bytes.Length);

            var back = (Header)Methods.BytesToStruct(bytes, typeof(Header));
            Assert.Equal(1234, back.Token);
            byte[] shifted = new byte[12];
            Buffer.BlockCopy(bytes, 0, shifted, 2, 10);
            Assert.Equal(7, ((Header)Methods.BytesToStruct(shifted, typeof(Header), 2)).Code);
            Assert.Equal("ABCD", Methods.GetString(Methods.ReadUsingMarshalUnsafe<Header>(bytes).Name));
            Assert.Equal(bytes, Methods.StructToBytesUnsafe(header));
            Assert.Equal(1234, Methods.ReadUsingMarshalUnsafe<Header>(Methods.StructToBytesUnsafe(header), 0, 10).Token);

            byte[] head;
            Methods.StructToBytes(header, out head, 2);
            Assert.Equal(new byte[] { 7, 0 }, head);
            Assert.Null(Methods.BytesToStruct(null, typeof(Header)));
        }

        [Fact]
        public void NetworkOrderAndAsciiFields()
        {
            // Reads a big-endian 16-bit code from offset 1, so 0x00 followed by 0x0A gives 10.
            Assert.Equal(10, Methods.GetMessageCode(new byte[] { 0xFF, 0x00, 0x0A }, 1));
            Assert.Equal(0x01020304, Methods.GetTwiddleValue(0x04030201));
            Assert.Equal(0, Methods.GetTwiddleValue(538976288));
            Assert.Equal(1.5, Methods.GetTwiddleValue(Methods.GetTwiddleValue(1.5)));
            // Two threads converting at once each get their own value back.
            bool mixed = false;
            var threads = new System.Threading.Thread[2];
            for (int n = 0; n < 2; n++)
            {
                // Each thread compares against a value computed before any thread starts, so
                // shared scratch state between concurrent calls would flip mixed.
                double value = n + 1.5, twiddled = Methods.GetTwiddleValue(value);
                threads[n] = new System.Threading.Thread(() =>
                {
                    for (int i = 0; i < 200000; i++)
                        mixed |= Methods.GetTwiddleValue(value) != twiddled;
                });
                threads[n].Start();
            }
            foreach (var thread in threads)
                thread.Join();
            Assert.False(mixed);

            // Reading stops at the space padding, so the byte after it is ignored. GetByteArray
            // fills to 5 bytes with spaces and ends with a null byte.
            Assert.Equal("AB", Methods.GetString(new byte[] { 0x41, 0x42, 0x20, 0, 0x43 }));
            Assert.Equal(Encoding.ASCII.GetBytes("AB  \0"), Methods.GetByteArray("AB", 5));
            byte[] field = Encoding.ASCII.GetBytes("xxxxx");
            Methods.FillByteArray(ref field, "AB");
            Assert.Equal("ABxxx", Encoding.ASCII.GetString(field));
        }

        [Fact]
        public void DigitsAndPadding()
        {
            byte[] buffer = new byte[7];
            // Writes 42 as five zero-padded ASCII digits starting at offset 1. Longer numbers are
            // not cut, as 123456 shows.
            Methods.PadLeft(42, buffer, 1);
            Assert.Equal("00042", Encoding.ASCII.GetString(buffer, 1, 5));
            Assert.Equal(42, Methods.ToInt32(buffer, 1, 5));
            Assert.Equal("00007", Methods.PadLeft(7));
            Assert.Equal("123456", Methods.PadLeft(123456));
            // The Fix form puts the COMPRESSION mode byte, 5, ahead of the five digits, which
            // gives six bytes in all.
            Assert.Equal("\u000500042", Methods.PadLeftFix(42));

            byte[] fix = new byte[6];
            Methods.PadLeftFix(42, fix, 0);
            Assert.Equal((byte)WFHMode.COMPRESSION, fix[0]);
            Assert.Equal("00042", Encoding.ASCII.GetString(fix, 1, 5));

            byte[] shiftedFix = new byte[] { 0xEE, 0xEE, 0xEE, 0xEE, 0, 0, 0, 0, 0, 0, 0xEE, 0xEE };
            Methods.PadLeftFix(42, shiftedFix, 4, WFHMode.COMPRESSION);
            Assert.Equal(new byte[] { 0xEE, 0xEE, 0xEE, 0xEE, 5, 0x30, 0x30, 0x30, 0x34, 0x32, 0xEE, 0xEE }, shiftedFix);
        }

        [Fact]
        public void FixLengthCountsItsOwnDigits()
        {
            string data = "8=FIX|9=#|" + new string('x', 40);
            // The placeholder is replaced by the length of the finished string, including its own
            // digits. 50 characters, less the '#', plus two digits gives 51, which is itself two
            // digits.
            string result = Methods.GetFIXMsgLenght(data, "#");
            Assert.Equal("8=FIX|9=" + result.Length + "|" + new string('x', 40), result);
        }

        [Fact]
        public void InstrumentRegistry()
        {
            Methods.AddPriceDecimalLocator(1234, 0x40, 10000);
            Methods.AddSymbol(1234, 0x40, "GOLD");
            Methods.AddSymbol(1234, 0x40, "GOLDM");
            // The int overload maps segment 0x40 to 7 before multiplying by TOKEN_MULTIPLIER,
            // while the short overload multiplies by 0x40 itself.
            Assert.Equal(7 * Constants.ConstantsObj.TOKEN_MULTIPLIER + 1234, Methods.EncodedToken(0x40, 1234));
            Assert.Equal(0x40 * Constants.ConstantsObj.TOKEN_MULTIPLIER + 1234, Methods.EncodedToken((short)0x40, 1234));
            Assert.Equal("10000", Methods.GetDecimalLocator(0x40, 1234));
            // A second AddSymbol for the same segment and token replaces the first, and an
            // unregistered segment yields an empty string.
            Assert.Equal("GOLDM", Methods.GetSymbol(0x40, 1234));
            Assert.Equal("", Methods.GetSymbol(0x80, 1234));
        }

        [Fact]
        public void DecimalLocatorDefaultsToHundred()
        {
            Assert.Equal("100", Methods.GetDecimalLocator(0x02000000, 99));
            Methods.AddPriceDecimalLocator(99, 0x02000000, 0);
            Assert.Equal("100", Methods.GetDecimalLocator(0x02000000, 99));
        }

        [Fact]
        public void LargestEncodedTokenStaysPositive()
        {
            int largest = Methods.EncodedToken(0x08000001, Constants.ConstantsObj.TOKEN_MULTIPLIER - 1);
            Assert.True(largest > Methods.EncodedToken(0x08000000, Constants.ConstantsObj.TOKEN_MULTIPLIER - 1));
        }

        [Fact]
        public void SecondsSince1980()
        {
            var time = new DateTime(1980, 1, 2, 0, 0, 30, 500);
            // One day is 86400 seconds, and 30 more gives 86430. The 500 ms are dropped, and
            // GetDateTime turns the count back into whole seconds.
            Assert.Equal(86430, Methods.GetTimeInSeconds(time));
            Assert.Equal(new DateTime(1980, 1, 2, 0, 0, 30), Methods.GetDateTime(86430));
            Assert.Equal(new DateTime(1980, 1, 2).ToString(Constants.ConstantsObj.JULIAN_DATE_FORMAT), Methods.GetTime(86400));
            Assert.Equal("JAN 02 1980", Methods.FormatDate("MMM dd yyyy", 86400, true));
            Assert.StartsWith("M", Methods.GetUniqueID());
            Assert.InRange(int.Parse(Methods.GetUniqueID().Substring(1)), Methods.GetTimeInSeconds(DateTime.Now) - 1, Methods.GetTimeInSeconds(DateTime.Now));
        }

        [Fact]
        public void JulianDateGivesTheRawCount()
        {
            Constants.ConstantsObj.JULIAN_DATE = true;
            try
            {
                // With JULIAN_DATE set, the count comes back as its plain digits rather than a
                // formatted date, and finally resets the shared flag.
                Assert.Equal("86400", Methods.GetTime(86400));
            }
            finally
            {
                Constants.ConstantsObj.JULIAN_DATE = false;
            }
        }

        [Fact]
        public void PricesThousandsAndRounding()
        {
            Assert.Equal("7.00", Methods.FormatPrice((object)7, 2));
            // 12.345 rounds up to 12.35 at two places, and a long argument gives an empty string.
            Assert.Equal("12.35", Methods.FormatPrice((object)12.345m, 2));
            Assert.Equal("0.5", Methods.FormatPrice((object)0.5, 1));
            Assert.Equal("", Methods.FormatPrice((object)7L, 2));
            Assert.Equal(2.5, Methods.InThousands(2500));
            Assert.Equal(0.0, Methods.InThousands(DBNull.Value));
            Assert.Equal("Mar 1999", Methods.FormatDate("MMM yyyy", new DateTime(1999, 3, 1), false));

            long value = 1238;
            // Rounds to the nearest multiple of the tick: 1238 goes up to 1240 and 1237 down to
            // 1235. A tick of 0 leaves the value unchanged, and negatives round the same way by
            // magnitude.
            Methods.Round(ref value, 5);
            Assert.Equal(1240, value);
            value = 1237;
            Methods.Round(ref value, 5);
            Assert.Equal(1235, value);
            value = 1237;
            Methods.Round(ref value, 0);
            Assert.Equal(1237, value);
            value = -1238;
            Methods.Round(ref value, 5);
            Assert.Equal(-1240, value);
            value = -1237;
            Methods.Round(ref value, 5);
            Assert.Equal(-1235, value);
            value = -1236;
            Methods.Round(ref value, 10);
            Assert.Equal(-1240, value);
        }

        [Fact]
        public void ArrayListSurvivesXml()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            Methods.SerializeArrayList(new ArrayList { 12, "text", 2.5 }, path);
            Assert.Equal(new ArrayList { 12, "text", 2.5 }, Methods.DeSerializeArrayList(path));
        }

        [Fact]
        public void LicenceRefusesWithoutALicenceNumber()
        {
            Assert.False(Methods.CheckAllowedLicence(0x10));
            Assert.False(Methods.CheckAllowedLicence(32));
            Assert.False(Methods.CheckAllowedLicence(0x10000000));
        }
    }
}
