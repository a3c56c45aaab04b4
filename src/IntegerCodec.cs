using System;
using System.IO;

namespace RENBEMEX.Common
{
    /// <summary>
    /// Abstract class for encode and decode of integer values
    /// </summary>
    public abstract class IntegerCodec:TypeCodec
    {
        #region Constructors

        /// <summary>
        /// Constructor for IntegerCodec instances
        /// </summary>
        protected internal IntegerCodec()
        {
        }

        #endregion Constructors
        /// <summary>
        /// Creates a scalar value from long value depending on the magnitude 
        /// </summary>
        /// <param name="value"> the value to be encoded</param>
        /// <returns> a serializable scalar buffer with a prefix </returns>
        protected static ScalarValue CreateValue(long value)
        {
            if (IsBiggerThanInt(value))
                return new LongValue(value);
            else
                return new IntegerValue((int)value);
        }

        /// <summary>
        /// Reads the next byte of an encoded value; a stream that ends before the stop byte throws.
        /// </summary>
        protected static uint ReadByte(Stream inStream)
        {
            int read = inStream.ReadByte();
            if (read < 0)
                throw new EndOfStreamException("Stream ended before the stop bit of an integer");
            return (uint)read;
        }


        /// <summary>
        /// returns the byte array size for the UINT value
        /// </summary>
        /// <param name="value">the value that needs to be encoded </param>
        /// <param name="length"> the byte that has to be written in the MSB ( byte format standard )</param>
        ///<returns>byte array with size set</returns>
        public static byte[] GetUnsignedIntegerSize(long value, out byte length)
        {
            if (value < 128)
            {
                length = 1;
                return OneByte;
            }
            if (value < 16L * 1024)
            {
                length = 2;
                return TwoByte;
            }
            if (value < 2097152L)
            {
                length = 3;
                return ThreeByte;
            }
            if (value < 268435456L)
            {
                length = 4;
                return FourByte;
            }
            if (value < 34359738368L)
            {
                length = 5;
                return FiveByte;
            }
            if (value < 4398046511104L)
            {
                length = 6;
                return SixByte;
            }
            if (value < 562949953421312L)
            {
                length = 7;
                return SevenByte;
            }
            if (value < 72057594037927936L)
            {
                length = 8;
                return EightByte;
            }
            length = 9;
            return NineByte;
        }

        /// <summary>
        /// returns the byte array size for the INT value
        /// </summary>
        /// <param name="value">the value that needs to be encoded </param>
        /// <param name="length"> the byte that has to be written in the MSB ( byte format standard )</param>
        ///<returns>byte array with size set</returns>
        public static byte[] GetSignedIntegerSize(long value, out byte length)
        {
            if (value >= -(1L << 6) && value <= (1L << 6) - 1)
            {
                length = 1;
                return OneByte;
            }
            if (value >= -(1L << 13) && value <= (1L << 13) - 1)
            {
                length = 2;
                return TwoByte;
            }
            if (value >= -(1L << 20) && value <= (1L << 20) - 1)
            {
                length = 3;
                return ThreeByte;
            }
            if (value >= -(1L << 27) && value <= (1L << 27) - 1)
            {
                length = 4;
                return FourByte;
            }
            if (value >= -(1L << 34) && value <= (1L << 34) - 1)
            {
                length = 5;
                return FiveByte;
            }
            if (value >= -(1L << 41) && value <= (1L << 41) - 1)
            {
                length = 6;
                return SixByte;
            }
            if (value >= -(1L << 48) && value <= (1L << 48) - 1)
            {
                length = 7;
                return SevenByte;
            }
            if (value >= -(1L << 55) && value <= (1L << 55) - 1)
            {
                length = 8;
                return EightByte;
            }
            if (value >= -(1L << 62) && value <= (1L << 62) - 1)
            {
                length = 9;
                return NineByte;
            }

            length = 10;
            return TenByte;
        }

        #region Overrides of Object

        /// <summary>
        /// Equals if object is of the same type as this and both are equivalent
        /// </summary>
        /// <param name="obj">the object being compared</param>
        /// <returns>returns true if the object is of same type as this and both are equivalent</returns>
        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType();
        }

        /// <summary>
        /// The hashcode as derived from base
        /// </summary>
        /// <returns>returns the hashcode as derived from base </returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #region static byte instances of following size are cached  one to ten byte long. 

        private static byte[] OneByte = new byte[1];
        private static byte[] TwoByte = new byte[2];
        private static byte[] ThreeByte = new byte[3];
        private static byte[] FourByte = new byte[4];
        private static byte[] FiveByte = new byte[5];
        private static byte[] SixByte = new byte[6];
        private static byte[] SevenByte = new byte[7];
        private static byte[] EightByte = new byte[8];
        private static byte[] NineByte = new byte[9];
        private static byte[] TenByte = new byte[10];


        #endregion

        #endregion Overrides of Object
    }

    /// <summary>
    /// class that encodes and decodes unsigned integer values to byte array and back. 
    /// </summary>
    public sealed class UnsignedInteger:IntegerCodec
    {

        #region Constructors

        /// <summary>
        /// basic constructor that does nothing currently.
        /// </summary>
        public UnsignedInteger()
        {
        }

        #endregion Constructors

        #region Overrides of TypeCodec

        /// <summary>
        /// encodes an integer value into byte array.
        /// </summary>
        /// <param name="scalarValue"> the integer value that is to be encoded. 
        /// </param>
        /// <returns> the encoded byte array that represents the integer.
        /// </returns>
        public override byte[] EncodeValue(ScalarValue scalarValue)
        {
            long intValue = scalarValue.ToLong();
            byte size;
            var data = GetUnsignedIntegerSize(intValue, out size);
            for (int i = 0; i < size; ++i)
            {
                data[size - i - 1] = (byte)((intValue >> (i*7)) & (0x7F));
            }
            return data;
        }

        /// <summary>
        /// decodes the encoded integer data back to a integer.
        /// </summary>
        /// <param name="inStream"> the corresponding encoded data of an integer.
        /// </param>
        /// <returns> the decoded back integer.
        /// </returns>
        public override ScalarValue Decode(Stream inStream)
        {
            long decodedValue = 0; //Allow unsigned int 32 bit size
            try
            {
                uint value;
                do
                {
                    value = ReadByte(inStream);
                    decodedValue = (decodedValue << 7) | (value & 0x7F);
                } while ((value & StopBit) == 0);
            }
            catch (IOException)
            {
                throw;
            }

            return CreateValue(decodedValue);
        }
        #region Overrides of Object

        /// <summary>
        /// return true if the basicTypes of two objects are equal. 
        /// if objects are of different types the function returns false.
        /// </summary>
        /// <param name="obj">the object to be compared with this</param>
        /// <returns> true if same else false. </returns>
        public override bool Equals(object obj)
        {
            return obj != null && GetType() == obj.GetType();
        }

        /// <summary>
        /// returns the hashCode corresponding to data.
        /// </summary>
        /// <returns>returns the calulated hash code</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion Overrides of Object

        #endregion
    }

    /// <summary>
    /// Class that encodes and decodes signed integer types
    /// </summary>
    public sealed class SignedInteger : IntegerCodec
    {
        #region Constructors

        /// <summary>
        /// basic construct for signed integer code
        /// it does nothing currently.
        /// </summary>
        public SignedInteger()
        {
        }

        #endregion Constructors

        #region Overrides of TypeCodec

        /// <summary>
        /// encodes the integer value of scalar value and converts the encoded value in
        /// the form of a serializable scalar value.
        /// </summary>
        /// <param name="value"> the integer value that needs to be encoded.
        /// </param>
        /// <returns> the encoded serializable value of the corresponding integer.
        /// </returns>
        public override byte[] EncodeValue(ScalarValue value)
        {
            long intValue = value.ToLong();
            byte size;
            var data = GetSignedIntegerSize(intValue, out size);
            for (int i = 0; i < size; i++)
            {
                int maxVal = i == size - 1 ? 0x3F : 0x7F;
                data[size - i - 1] = (byte)((intValue >> (i * 7)) & (maxVal));
            }
            data[0] |= (byte)(0x40 & (intValue >> 57));
            return data;
        }

        /// <summary>
        /// Decodes  encoded data of the a signed integer
        /// </summary>
        /// <param name="inStream"> the corresponding data of a signed integer scalar value.
        /// </param>
        /// <returns> the decoded back signed integer value.
        /// </returns>
        public override ScalarValue Decode(Stream inStream)
        {
            long decodedValue = 0;
            try
            {
                uint value = ReadByte(inStream);
                if ((value & 0x40) > 0)
                    decodedValue = -1;
                decodedValue = (decodedValue << 7) | (value & 0x7F);
                while ((value & StopBit) == 0)
                {
                    value = ReadByte(inStream);
                    decodedValue = (decodedValue << 7) | (value & 0x7F);
                }
            }
            catch (IOException)
            {
                throw;
            }
           
            return CreateValue(decodedValue);
        
        }


        /// <summary>
        /// Returns true if object is an SignedInteger.
        /// </summary>
        /// <param name="obj">object to be compared</param>
        /// <returns>Return True if both are of same type</returns>
        public override bool Equals(object obj)
        {
            return obj != null && obj.GetType() == GetType();

        }

        /// <summary>
        /// Default implementation of GetHashCode
        /// </summary>
        /// <returns>Returns the object's hashcode </returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }
}
