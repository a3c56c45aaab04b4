/*
 * Static helpers that sit between the exchange's binary messages and the handler's structures and
 * text. Marshal-based methods copy structures to and from byte arrays, and the network-order
 * readers turn big-endian fields into host values. Instruments are keyed by an encoded token: the
 * market segment is mapped to a small ordinal, multiplied by TOKEN_MULTIPLIER, and the token is
 * added. AddPriceDecimalLocator and AddSymbol fill two shared static dictionaries under that key,
 * and GetDecimalLocator and GetSymbol read them back with defaults. Times are counted in seconds
 * from 1 January 1980, and the remaining methods format prices, pad five-digit length fields, test
 * segment licence bits and post JSON entries to the logging service.
 */
#region Namespaces

using System;
using System.Globalization;
using System.Resources;
using System.Collections;
using System.Net;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;

#endregion

namespace RENBEMEX.Common
{
    public class Methods
    {
        /// <summary>
        /// Base instant for every seconds-based time here, used by GetTime(int), GetTimeInSeconds,
        /// GetDateTime and GetUniqueID. Day and month are both 01, so the parse gives 1 January 1980
        /// whichever of the two the culture reads first.
        /// </summary>
        private static DateTime FromTime = DateTime.Parse("01-01-1980");

        /// <summary>
        /// Price decimal locator text per encoded token, written by AddPriceDecimalLocator and read
        /// by GetDecimalLocator. The dictionary is static, so one registration is seen by every
        /// caller.
        /// </summary>
        public static Dictionary<int, string> _htSegmentDecimalLocator = new Dictionary<int, string>();
        /// <summary>
        /// Symbol per encoded token, written by AddSymbol and read by GetSymbol.
        /// </summary>
        public static Dictionary<int, string> _nDictSymbolMethods = new Dictionary<int, string>();

        private static byte[] StartByte = new byte[2] { 0x02, 0x05 };
        
        /// <summary>
        /// Template of five ASCII '0' digits that PadLeft(int, byte[], int) copies over the field
        /// before it writes the number's digits from the right.
        /// </summary>
        private static byte[] ZeroByteNum = new byte[] { 0x30, 0x30, 0x30, 0x30, 0x30 };

        /// <summary>
        /// pad0 to pad4 are zero prefixes for the string PadLeft overloads, chosen by how many
        /// digits the number already has so the result is five characters long.
        /// </summary>
        private static string pad0 = "00000";
        private static string pad1 = "0000";
        private static string pad2 = "000";
        private static string pad3 = "00";
        private static string pad4 = "0";
        
        /// <summary>
        /// One-character string made of the 0x05 byte, placed before the padded length by
        /// PadLeftFix(int).
        /// </summary>
        private static string strStart = Encoding.ASCII.GetString(new byte[] { 0x05 });
        
        /// <summary>
        /// Six-byte template for PadLeftFix(int, byte[], int): a 0x02 lead byte followed by five
        /// ASCII '0' digits.
        /// </summary>
        private static byte[] ZeroByteNumFIX = new byte[] { 0x02, 0x30, 0x30, 0x30, 0x30, 0x30 };

        #region Segments

        /// <summary>
        /// Segment bit values. CheckAllowedLicence tests these bits against the licence number, and
        /// it first maps each _SPT id to its base bit.
        /// </summary>
        private const int OMS_SEGMENT_MCX = 0x00000010;
        private const int OMS_SEGMENT_MCX_SPT = 0x00000020;
        private const int OMS_SEGMENT_NCDEX = 0x00000040;
        private const int OMS_SEGMENT_NCDEX_SPT = 0x00000080;
        private const int OMS_SEGMENT_MCXSX = 0x00000400;
        private const int OMS_SEGMENT_MCXSX_SPT = 0x00000401;
        private const int OMS_SEGMENT_NSECDS = 0x00000800;
        private const int OMS_SEGMENT_NSECDS_SPT = 0x00000801;
        private const int OMS_SEGMENT_DGCX = 0x00010000;
        private const int OMS_SEGMENT_DGCX_SPT = 0x00010001;
        private const int OMS_SEGMENT_BFX = 0x00040000;
        private const int OMS_SEGMENT_BFX_SPT = 0x00040001;
        private const int OMS_SEGMENT_BSECUR = 0x10000000;
        private const int OMS_SEGMENT_BSECUR_SPT = 0x10000001;
        #endregion

        /// <summary>
        /// Check whether String is empty or not
        /// This function checks the string passed as parameter.
        /// If string is either null or string with zero length, then false is returned.
        /// It's always advisable to check the String, whether its valid or not before processing it further.
        /// In the error scenarios, it makes the debugging job easier as wrong strings are checked before reaching to the actual function which uses the string
        /// </summary>
        /// <param name="s">String</param>
        /// <returns>Boolean</returns>
        public static bool IsStringEmpty(object s)
        {
            if (s == null)
            {
                return true;
            }
            // Any non-null object is judged by its ToString text, so a value whose text is empty
            // also counts as empty and returns true.
            string str=s.ToString();
            if (str.Length == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rounds nValue in place to the nearest multiple of nMultiplier, and a remainder of
        /// exactly half rounds down. Example with nMultiplier 5: 1238 has remainder 3, which is
        /// above 2, so it becomes 1240; 1237 has remainder 2 and becomes 1235. A multiplier of zero
        /// or less leaves the value unchanged.
        /// </summary>
        public static void Round(ref long nValue, short nMultiplier)
        {
            if (nMultiplier > 0)
            {
                short nRem = (short)(((nValue % nMultiplier) + nMultiplier) % nMultiplier);
                // nMultiplier / 2 is integer division, so the threshold is 2 for a multiplier of 5
                // and 5 for a multiplier of 10, where a remainder of 5 then rounds down.
                if (nRem > nMultiplier / 2)
                {
                    nValue = nValue + (nMultiplier - nRem);
                }
                else
                {
                    nValue = nValue - nRem;
                }
            }
        }

        /// <summary>
        /// Reads an ASCII field that may be NUL-terminated. Only the bytes before the first 0 are
        /// decoded, and the text is then trimmed, so a space-padded fixed field comes back as its
        /// bare text. An array with no 0 byte is decoded in full.
        /// </summary>
        public static string GetString(byte[] bytData)
        {
            int iLength = bytData.Length;
            for (int i = 0; i < bytData.Length; i++)
            {
                if (bytData[i] == 0)
                {
                    iLength = i;
                    break;
                }
            }
            return Encoding.ASCII.GetString(bytData, 0, iLength).Trim();
        }

        /// <summary>
        /// Convert the passed string in the Array
        /// </summary>
        /// <param name="bytData">byte Array in which the string needs to be filled</param>
        /// <param name="data">String</param>
        public static void FillByteArray(ref byte[] bytData, string data)
        {
            byte[] dataArray = Encoding.ASCII.GetBytes(data);
            // ASCII yields one byte per character, so data.Length is also the byte count. bytData
            // must be at least that long or BlockCopy throws, and bytes after the copied text are
            // left as they were.
            Buffer.BlockCopy(dataArray, 0, bytData, 0, data.Length);
        }


        /// <summary>
        /// Adds Null character at the end of the string and then returns the array. if size of string is less than the dataLen specified, then array is resized by adding extra spaces
        /// at the end of the string before the null character
        /// </summary>
        /// <param name="data">string</param>
        /// <param name="dataLen">Array length</param>
        /// <returns>byte Array</returns>
        public static byte[] GetByteArray(string data, int dataLen)
        {
            // The result is dataLen bytes: the text, then spaces up to dataLen - 1, then a NUL.
            // Example: "AB" with dataLen 5 gives "AB", two spaces and \0. data must be shorter
            // than dataLen, otherwise the space count is negative and the string constructor
            // throws.
            string strAdd = new string(' ', dataLen - (data.Length + 1));
            data = data + strAdd + "\0";
            return Encoding.ASCII.GetBytes(data);
        }

        /// <summary>
        /// Returns the registered locator for the instrument, or "100" when none was added.
        /// AddPriceDecimalLocator also stores "100" for non-positive locators, so unregistered and
        /// non-positive cases look the same to callers.
        /// </summary>
        public static string GetDecimalLocator(int MarketSegment, int Token)
        {
            string DecimalLocator = "100";
            // MarketSegment is an int, so the mapped-segment overload of EncodedToken is chosen.
            // AddPriceDecimalLocator uses the same overload, which keeps the keys matching.
            int nEncoded = EncodedToken(MarketSegment, Token);
            if (_htSegmentDecimalLocator.ContainsKey(nEncoded))
            {
                return _htSegmentDecimalLocator[nEncoded];
            }
            return DecimalLocator;
        }

        public static string GetSymbol(int MarketSegment, int Token)
        {

            string Symbol = "";
                  int nEncoded = EncodedToken(MarketSegment, Token);
            // An instrument with no registered symbol yields an empty string.
            if (_nDictSymbolMethods.ContainsKey(nEncoded))
            {

              Symbol=  _nDictSymbolMethods[nEncoded];

            }
            return Symbol;
        }

        /// <summary>
        /// Reads two bytes at offset and converts them from network (big-endian) to host order.
        /// Example: bytes 0x00 0x0A give 10 on a little-endian machine.
        /// </summary>
        public static short GetMessageCode(byte[] bytMessage, int offset)
        {
            short s = BitConverter.ToInt16(bytMessage, offset);
            s = IPAddress.NetworkToHostOrder(s);
            return s;
        }

        /// <summary>
        /// This method accepts a structure type object as input and returns the bytes in a byte array
        /// </summary>
        /// <param name="structure">Structure object whose bytes are to be extracted</param>
        /// <param name="StructByte">Output: reference to the resulting byte array</param>
        /// <returns>byte Array</returns>
        public static byte[] StructToBytes(object structure, out byte[] StructByte)
        {
            // The byte length is the structure's marshalled size, which can differ from its
            // managed size. The returned array is the same one placed in StructByte.
            int Size = Marshal.SizeOf(structure);
            // Create a byte array with sufficient length
            StructByte = new byte[Size];

            // allocate an instance of an unmanaged memory block
            IntPtr intPointer = Marshal.AllocCoTaskMem(Size);

            // marshals data from a managed object to an unmanaged block of memory
            Marshal.StructureToPtr(structure, intPointer, true);

            // copy data from unmanaged memory to managed array
            Marshal.Copy(intPointer, StructByte, 0, Size);

            // free the memory block
            Marshal.FreeCoTaskMem(intPointer);
            intPointer = IntPtr.Zero;

            return StructByte;
        }

        /// <summary>
        /// Marshals the whole structure, then keeps only its first Length bytes in StructByte. A
        /// Length larger than the marshalled size makes the BlockCopy below throw.
        /// </summary>
        public static void StructToBytes(object structure, out byte[] StructByte, int Length)
        {
            byte[] tempByte = new byte[Length];

            int Size = Marshal.SizeOf(structure);
            // Create a byte array with sufficient length
            StructByte = new byte[Size];

            // allocate an instance of an unmanaged memory block
            IntPtr intPointer = Marshal.AllocCoTaskMem(Size);

            // marshals data from a managed object to an unmanaged block of memory
            Marshal.StructureToPtr(structure, intPointer, true);

            // copy data from unmanaged memory to managed array
            Marshal.Copy(intPointer, StructByte, 0, Size);

            Buffer.BlockCopy(StructByte, 0, tempByte, 0, Length);

            // free the memory block
            Marshal.FreeCoTaskMem(intPointer);
            intPointer = IntPtr.Zero;

            StructByte = tempByte;
        }

        /// <summary>
        /// This method accepts array of byte and a structure type and returns the object of that structure with data passed as bytes
        /// </summary>
        /// <param name="byteArray">byteArray</param>
        /// <param name="structType">Object type [ structure type ]</param>
        /// <returns>Object</returns>
        public static object BytesToStruct(byte[] byteArray, Type structType)
        {
            // At most the structure's marshalled size is copied, so extra bytes in a longer array
            // are ignored. Any failure, such as a null array, is swallowed and returns null, so
            // callers must check the result.
            try
            {
                int Bytes = Marshal.SizeOf(structType);

                IntPtr myIntPtr = Marshal.AllocCoTaskMem(Bytes);
                object obj;
                try
                {
                    Marshal.Copy(byteArray, 0, myIntPtr, Math.Min(byteArray.Length, Bytes));

                    obj = Activator.CreateInstance(structType, true);
                    obj = Marshal.PtrToStructure(myIntPtr, structType);
                }
                finally
                {
                    Marshal.FreeCoTaskMem(myIntPtr);
                }
                myIntPtr = IntPtr.Zero;

                return obj;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads a T that starts at StartIdx, copying no more than srcLen bytes and no more than
        /// T's marshalled size. StartIdx plus the copied count must stay inside data, or
        /// Marshal.Copy throws.
        /// </summary>
        public static T ReadUsingMarshalUnsafe<T>(byte[] data, int StartIdx, int srcLen)
        {
            var Bytes = Marshal.SizeOf(typeof(T));

            var rawDatas = Marshal.AllocCoTaskMem(Bytes);
            object obj = null;
            try
            {
                Marshal.Copy(data, StartIdx, rawDatas, Math.Min(srcLen, Bytes));
                obj = Marshal.PtrToStructure(rawDatas, typeof(T));
            }
            finally
            {
                Marshal.FreeCoTaskMem(rawDatas);
            }
            rawDatas = IntPtr.Zero;
            return (T)obj;
        }

        /// <summary>
        /// Unlike the overload above, this copies exactly T's marshalled size from index 0, so data
        /// must be at least that long. Errors reach the caller.
        /// </summary>
        public static T ReadUsingMarshalUnsafe<T>(byte[] data)
        {
            var Bytes = Marshal.SizeOf(typeof(T));

            var rawDatas = Marshal.AllocCoTaskMem(Bytes);
            object obj = null;
            try
            {
                Marshal.Copy(data, 0, rawDatas, Bytes);
                obj = Marshal.PtrToStructure(rawDatas, typeof(T));
            }
            finally
            {
                Marshal.FreeCoTaskMem(rawDatas);
            }
            rawDatas = IntPtr.Zero;
            return (T)obj;
        }

        public static byte[] StructToBytesUnsafe(object data)
        {
            var rawdatasize = Marshal.SizeOf(data);
            byte[] rawdatas = new byte[rawdatasize];
            GCHandle handle = GCHandle.Alloc(rawdatas, GCHandleType.Pinned);
            Marshal.StructureToPtr(data, handle.AddrOfPinnedObject(), false);
            handle.Free();
            return rawdatas;
        }

        /// <summary>
        /// This function accepts the array of bytes starting with the index position defined in offset parameter. The array of bytes gets parsed and converted into an object
        /// The parsing starts with the starting position defined by the user
        /// </summary>
        /// <param name="byteArray">Array of bytes</param>
        /// <param name="structType">Type of structure to which the data needs to be converted</param>
        /// <param name="offset">programmer defined. Start position 0 based</param>
        /// <returns>object</returns>
        public static object BytesToStruct(byte[] byteArray, Type structType, int offset)
        {
            // byteArray must hold offset plus the structure's marshalled size, and failures are
            // not caught here, unlike the two-argument overload. Example: a 40-byte structure at
            // offset 8 reads bytes 8 to 47.
            int Bytes = Marshal.SizeOf(structType);


            IntPtr pBytes = Marshal.AllocCoTaskMem(Bytes);
            object obj;
            try
            {
                Marshal.Copy(byteArray, offset, pBytes, Bytes);
                obj = Activator.CreateInstance(structType);

                obj = Marshal.PtrToStructure(pBytes, structType);
            }
            finally
            {
                Marshal.FreeCoTaskMem(pBytes);
            }
            pBytes = IntPtr.Zero;

            return obj;
        }
        /// <summary>
        /// Returns system time in DD-MMM-YYYY HHMMSS format
        /// </summary>
        /// <returns></returns>
        /// 
        public static string GetTime()
        {
            return DateTime.Now.ToString("dd-MMM-yyyy HHmmss");
        }

        public static string GetTime(int NoOfSeconds)
        {
            // When JULIAN_DATE is off, NoOfSeconds is read as seconds after 1 January 1980 and
            // formatted with JULIAN_DATE_FORMAT, so 86400 becomes 2 January 1980 00:00:00 in that
            // format. When it is on, the raw count is returned as text.
            if (!Constants.ConstantsObj.JULIAN_DATE)
            {
                return FromTime.AddSeconds(NoOfSeconds).ToString(Constants.ConstantsObj.JULIAN_DATE_FORMAT);
            }
            return NoOfSeconds.ToString();
        }

        public static int GetTimeInSeconds(System.DateTime dateTime)
        {
            // Counts whole seconds since 1 January 1980 and truncates any fraction. Example: 2
            // January 1980 00:00:30 gives 86430.
            int t = (int)(dateTime - FromTime).TotalSeconds;
            return t;
        }

        /// <summary>
        /// Converts the Seconds passed to the date
        /// </summary>
        /// <param name="Seconds"></param>
        /// <returns></returns>
        public static DateTime GetDateTime(int Seconds)
        {
            // Counts from FromTime, so GetDateTime(GetTimeInSeconds(t)) returns t with its
            // fraction of a second dropped.
            return FromTime.AddSeconds(Seconds);
        }

        /// <summary>
        /// Adjust the length of the Data passed in the string. Since the Length field is a string, We need to adjust the length of the string before adding it to the outgoing string
        /// or before creating the byte message to be sent
        /// </summary>
        /// <param name="Data">String</param>
        /// <param name="LengthData">String</param>
        /// <returns>String</returns>
        /// 
        public static string GetFIXMsgLenght(string Data, string LengthData)
        {
            // The computed value is the length of the returned string when LengthData appears once
            // and the new number has as many digits as Data.Length: the length, minus the
            // placeholder, plus the digits. Example: a 50-character Data holding a one-character
            // placeholder gives 50 + 2 - 1 = 51, and replacing it with "51" yields 51 characters.
            // String.Replace swaps every occurrence of LengthData.
            int iDataLen = Data.Length + Data.Length.ToString().Length - LengthData.Length;
            return Data.Replace(LengthData, iDataLen.ToString());
        }

        /// <summary>
        /// Get Byte Array of the string Data. It uses the ASCIIEncoding to get the bytes of the string
        /// </summary>
        /// <param name="strData">string</param>
        /// <returns>Byte Array</returns>
        public static byte[] GetBytesFromString(string strData)
        {
            return Encoding.ASCII.GetBytes(strData);
        }
        /// <summary>
        /// Formats the date according to the formatStyle specified. Boolean value "upper" specifies whether string is to be formatted in uppercase or not
        /// </summary>
        /// <param name="formatStyle"></param>
        /// <param name="dateToFormat"></param>
        /// <param name="upper"></param>
        /// <returns></returns>
        public static string FormatDate(string formatStyle, DateTime dateToFormat, bool upper)
        {
            // The format and month names follow the current culture. upper only changes letter
            // case, so a month name such as "Mar" becomes "MAR".
            string strtemp = dateToFormat.ToString(formatStyle);
            if (upper)
            {
                return strtemp.ToUpper();
            }
            return strtemp;
        }

        public static string FormatDate(string formatStyle, int ticks, bool upper)
        {
            // ticks is passed to GetDateTime, so it counts seconds after 1 January 1980, not
            // DateTime ticks.
            DateTime dateToFormat = Methods.GetDateTime(ticks);
            string strtemp = dateToFormat.ToString(formatStyle);
            if (upper)
            {
                return strtemp.ToUpper();
            }
            return strtemp;
        }
        /// <summary>
        /// Formats the Price according to the places i.e. Digits After Decimal
        /// It has overloaded methods which accepts integer, decimal or double values
        /// </summary>
        /// <param name="o"></param>
        /// <param name="places"></param>
        /// <returns></returns>
        public static string FormatPrice(object o, int places)
        {
            // Dispatches on the boxed type. Only decimal, int and double are formatted; any other
            // type, including long or float, returns an empty string.
            if (o is decimal) { return FormatPrice((decimal)o, places); }
            else if (o is int) { return FormatPrice((int)o, places); }
            else if (o is double) { return FormatPrice((double)o, places); }
            return "";
        }
        public static string FormatPrice(int i, int places)
        {
            // Uses the current culture's decimal separator. Example: with 2 places, 7 gives "7.00"
            // and 12.5 gives "12.50".
            return i.ToString(Methods.GetDigitsAfterDecimalFormatString(places));
        }
        public static string FormatPrice(decimal i, int places)
        {
            return i.ToString(Methods.GetDigitsAfterDecimalFormatString(places));
        }
        public static string FormatPrice(double i, int places)
        {
            return i.ToString(Methods.GetDigitsAfterDecimalFormatString(places));
        }
        /// <summary>
        /// formats the string according to the digits after decimal specified (i.e. places )
        /// </summary>
        /// <param name="places"></param>
        /// <returns></returns>
        public static string GetDigitsAfterDecimalFormatString(int places)
        {
            // A places value of 2 gives "0.00": at least one digit before the point and exactly
            // places digits after it, with extra digits rounded. A negative places value makes the
            // string constructor throw.
            string s = new string('0', places);
            string d = "0." + s;
            return d;
        }
        /// <summary>
        /// Returns the double value of an object. Basically used for database operations
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static double InThousands(object val)
        {
            // DBNull from a database read gives 0. Any other value must be a boxed int, because
            // the unboxing cast below throws for other types. Example: 2500 gives 2.5.
            if (val == DBNull.Value)//for database operation
            {
                return 0.0;
            }
            double q = (int)val;
            return q / 1000;
        }
        /// <summary>
        /// Returns the date time string of the object
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public static string FormatDateTime(object i)
        {
            return i.ToString();
        }
        /// <summary>
        /// Serializes the arraylist as xml
        /// </summary>
        /// <param name="list"></param>
        /// <param name="filepath"></param>
        public static void SerializeArrayList(ArrayList list, string filepath)
        {
            // Overwrites filepath with the list as XML written in ASCII. DeSerializeArrayList
            // reads the same format back with the same encoding.
            StreamWriter fs = new StreamWriter(filepath, false, System.Text.Encoding.ASCII);
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ArrayList));
                serializer.Serialize(fs, list);
            }
            finally
            {
                fs.Close();
            }
        }
        /// <summary>
        /// Returns Arraylist from serialized xml
        /// </summary>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public static ArrayList DeSerializeArrayList(string filepath)
        {
            StreamReader fs = new StreamReader(filepath, Encoding.ASCII);
            Type lt = typeof(ArrayList);
            XmlSerializer serializer = new XmlSerializer(lt);
            ArrayList ret;
            try
            {
                ret = (ArrayList)serializer.Deserialize(fs);
            }
            finally
            {
                fs.Close();
            }
            return ret;
        }
        public static string GetUniqueID()
        {
            // The id is "M" followed by the seconds since 1 January 1980, so two calls within the
            // same second return the same id.
            return "M" + GetTimeInSeconds(System.DateTime.Now);
        }

        /// <summary>
        /// Writes data as five ASCII digits at buffer[offset] to buffer[offset + 4], right-aligned
        /// with leading zeros. The template is copied first, then digits are written from the last
        /// position leftward. Example: 42 becomes "00042"; 0 leaves "00000" because the loop never
        /// runs.
        /// </summary>
        public static void PadLeft(int data, byte[] buffer, int offset)
        {
            int rem = 0;
            int numlength = offset + ZeroByteNum.Length;

            Buffer.BlockCopy(ZeroByteNum, 0, buffer, offset, ZeroByteNum.Length);

            while (data != 0)
            {
                data = Math.DivRem(data, 10, out rem);
                buffer[--numlength] = (byte)(rem + 0x30);
            }
        }

        /// <summary>
        /// String form of the same padding. Example: 7 gives "00007", and 12345 or any longer
        /// number is returned unchanged.
        /// </summary>
        public static string PadLeft(int i)
        {
            string str = i.ToString().Trim();
            switch (str.Length)
            {
                case 0: return pad0;
                case 1: return (pad1) + str;
                case 2: return (pad2) + str;
                case 3: return (pad3) + str;
                case 4: return (pad4) + str;
                default: return str;
            }
        }

        /// <summary>
        /// Same padding as PadLeft(int) with the single 0x05 character in front. Example: 42 gives
        /// that character followed by "00042".
        /// </summary>
        public static string PadLeftFix(int i)
        {
            string str = i.ToString().Trim();
            switch (str.Length)
            {
                case 0: return strStart + pad0;
                case 1: return strStart + pad1 + str;
                case 2: return strStart + pad2 + str;
                case 3: return strStart + pad3 + str;
                case 4: return strStart + pad4 + str;
                default: return strStart + str;
            }
        }

        public static void PadLeftFix(int data, byte[] buffer, int offset, WFHMode wfhMode = WFHMode.COMPRESSION)
        {
            int rem = 0;
            // Fills six bytes at offset from the template, a 0x02 lead byte and five zero digits,
            // then writes data's digits from the right. Example: 42 leaves 0x02 followed by
            // "00042".
            int numlength = offset + ZeroByteNumFIX.Length;

            Buffer.BlockCopy(ZeroByteNumFIX, 0, buffer, offset, ZeroByteNumFIX.Length);

            while (data != 0)
            {
                data = Math.DivRem(data, 10, out rem);
                buffer[--numlength] = (byte)(rem + 0x30);
            }

            // The mode byte replaces the 0x02 lead byte at offset.
            buffer[offset] = (byte)wfhMode;
        }

        /// <summary>
        /// Uses the raw segment id, whereas the int overload first maps it to a small ordinal. The
        /// same segment number therefore gives different keys depending on the argument's static
        /// type. The dictionaries here are filled and read through the int overload.
        /// </summary>
        public static int EncodedToken(short MarketSegmentID, int Token)
        {
            return Constants.ConstantsObj.TOKEN_MULTIPLIER * MarketSegmentID + Token;
        }

        /// <summary>
        /// The key is ordinal(segment) * TOKEN_MULTIPLIER + Token, and distinct keys need Token
        /// below TOKEN_MULTIPLIER. Example: segment 0x40 maps to 7, so token 1234 encodes to 7 *
        /// TOKEN_MULTIPLIER + 1234. An unknown segment maps to 0, and the key is then just the
        /// token.
        /// </summary>
        public static int EncodedToken(int MarketSegmentID, int Token)
        {
            return Constants.ConstantsObj.TOKEN_MULTIPLIER * GetEncodedMarketSegment(MarketSegmentID) + Token;
        }

        /// <summary>
        /// Some OMS Exchange International Segment will be greated than eachother.
        /// So using predefined number
        /// </summary>
        /// <param name="nMarketSegment"></param>
        /// <returns></returns>
        private static int GetEncodedMarketSegment(int nMarketSegment)
        {
            // Segment ids are bit flags, some with a low bit added, and can be as large as
            // 0x20000000. Mapping them to small ordinals keeps the product with TOKEN_MULTIPLIER
            // small. Unlisted ids map to 0.
            switch (nMarketSegment)
            {
                case 0x00000001: return 1;
                case 0x00000002: return 2;
                case 0x00000004: return 3;
                case 0x00000008: return 4;
                case 0x00000010: return 5;
                case 0x00000020: return 6;
                case 0x00000040: return 7;
                case 0x00000080: return 8;
                case 0x00000100: return 9;
                case 0x00000101: return 10;
                case 0x00000200: return 11;
                case 0x00000201: return 12;
                case 0x00000400: return 13;
                case 0x00000401: return 19;
                case 0x00000800: return 14;
                case 0x00000801: return 20;
                case 0x00001000: return 15;
                case 0x00001001: return 16;
                case 0x00004000: return 17;
                case 0x00002000: return 18;
                case 0x00008000: return 21;
                case 0x00008001: return 22;
                case 0x00010000: return 23;
                case 0x00010001: return 24;
                case 0x00020000: return 25;
                case 0x00020001: return 26;
                case 0x00040000: return 27;
                case 0x00040001: return 28;
                case 0x00200000: return 29;
                case 0x00400001: return 31;
                case 0x00400002: return 32;
                case 0x02000000: return 30;
                case 0x08000000: return 40;
                case 0x08000001: return 41;
                case 0x00800001: return 36;
                case 0x00800000: return 35;
                case 0x00100000: return 34;
                case 0x00080000: return 33;
                case 0x10000001: return 39;
                case 0x10000000: return 38;
                case 0x20000000: return 37;
                default: return 0;
            }
        }

        /// <summary>
        /// Parses length ASCII digits starting at offset, most significant first, by subtracting
        /// 0x30 from each byte. Example: "00042" gives 42, which reverses PadLeft's byte output.
        /// </summary>
        public static int ToInt32(byte[] databytes, int offset, int length)
        {
            int i = 0;
            int j = offset;
            for (int k = 0; k < length; k++)
            {
                i *= 10;
                i += databytes[j] - 0x30;
                j++;
            }
            return i;
        }

        /// <summary>
        /// Registers the price decimal locator under the encoded token and replaces any earlier
        /// value. Zero or negative locators are stored as "100", the same default that
        /// GetDecimalLocator returns.
        /// </summary>
        public static void AddPriceDecimalLocator(int Token, int MarketSegmentId, int PriceDecimalLocator)
        {
            int nEncoded = EncodedToken(MarketSegmentId, Token);
            string val = "";
            if ((Token == 5001) && (MarketSegmentId == OMS_SEGMENT_NCDEX_SPT))
            {
                val = "";
            }
            if (PriceDecimalLocator <= 0)
            {
                val = "100";
            }
            else
            {
                val = PriceDecimalLocator.ToString();
            }
            if (!_htSegmentDecimalLocator.ContainsKey(nEncoded))
            {
                _htSegmentDecimalLocator.Add(nEncoded, val);
            }

            _htSegmentDecimalLocator[nEncoded] = val;

        }

        /// <summary>
        /// Registers or replaces the symbol for the instrument, so a later call for the same
        /// segment and token overwrites the earlier symbol.
        /// </summary>
        public static void AddSymbol(int Token, int MarketSegmentId, string Symbol)
        {
            int nEncoded = EncodedToken(MarketSegmentId, Token);
            if (!_nDictSymbolMethods.ContainsKey(nEncoded))
            {
                _nDictSymbolMethods.Add(nEncoded, Symbol);
            }

            _nDictSymbolMethods[nEncoded] = Symbol;

        }

        /// <summary>
        /// Reverses the eight bytes of the double to convert between big-endian and host order. The
        /// result passes through a buffer of the call's own, so threads can convert at once.
        /// </summary>
        public static double GetTwiddleValue(double val)
        {
            byte[] bytesIn = BitConverter.GetBytes(val);
            byte[] byteDoubleOut = new byte[8];

            for (int i = 0; i < bytesIn.Length; i++)
            {
                byteDoubleOut[i] = bytesIn[bytesIn.Length - i - 1];
            }
            return BitConverter.ToDouble(byteDoubleOut, 0);
        }

        public static int GetTwiddleValue(int val)
        {
            // Handling for null token in tag 55 in cddemo logon response
            if (val == 538976288) return 0;

            return IPAddress.NetworkToHostOrder(val);
        }

        public static short GetTwiddleValue(short val)
        {
            return IPAddress.NetworkToHostOrder(val);
        }

        public static long GetTwiddleValue(long val)
        {
            return IPAddress.NetworkToHostOrder(val);
        }       

        /// <summary>
        /// Spot segment ids, which are a base bit plus 1 or doubled, are first replaced by their
        /// base segment bit. Every bit of the id must then be set in LicenceGeneratedNumber.
        /// Example: 32 becomes 0x10, so it is allowed exactly when the licence number has bit 0x10
        /// set; 1025 becomes 0x400.
        /// </summary>
        public static bool CheckAllowedLicence(int SegmentId)
        {
            switch (SegmentId)
            {
                case 32: SegmentId = OMS_SEGMENT_MCX; break;
                case 128: SegmentId = OMS_SEGMENT_NCDEX; break;
                case 1025: SegmentId = OMS_SEGMENT_MCXSX; break;
                case 2049: SegmentId = OMS_SEGMENT_NSECDS; break;
                case 65537: SegmentId = OMS_SEGMENT_DGCX; break;
                case 262145: SegmentId = OMS_SEGMENT_BFX; break;
                case 268435457: SegmentId = OMS_SEGMENT_BSECUR; break;
                default: break;
            }

            if ((Constants.ConstantsObj.LicenceGeneratedNumber & SegmentId) == SegmentId)
            {
                return true;
            }
            return false;
        }

        // code for logger
        public static void sendToLoggerService(string tenantID, string type, object payload, string elasticKey)
        {
            // Posts one JSON log entry synchronously and waits for the response. Any failure while
            // building, sending or reading is passed to ExceptionMgr.Publish instead of reaching
            // the caller.
            try
            {
                // The timestamp is UTC in the sortable "s" pattern without a zone suffix. The
                // source block carries the distribution TCP address and port, while pid is always
                // 0 and loggerID is always empty.
                var body = new
                {
                    timestamp = DateTime.UtcNow.ToString("s", CultureInfo.InvariantCulture),
                    source = new
                    {
                        component = "WebFeedHandler",
                        ipAddress = AppConfig.Instance.DistributionConfig.TCPLocalIp,
                        port = AppConfig.Instance.DistributionConfig.TCPLocalPort,
                        pid = 0
                    },
                    tenant = tenantID,
                    type = type,
                    loggerID = "",
                    payload = payload,
                    elasticKey = elasticKey
                };

                // Json.NET uses the anonymous type's property names as the JSON field names, so
                // renaming them changes the entry the service receives.
                string serializeBody = JsonConvert.SerializeObject(body);

                byte[] contentBytes = System.Text.Encoding.UTF8.GetBytes(serializeBody);

                // Adds a trailing slash to LoggerServiceURL when it lacks one, so "log" is
                // appended as a path segment and a base ending in "/api" becomes "/api/log".
                var loggerUrl = (Constants.ConstantsObj.LoggerServiceURL.LastIndexOf('/') == Constants.ConstantsObj.LoggerServiceURL.Length - 1) ? Constants.ConstantsObj.LoggerServiceURL : Constants.ConstantsObj.LoggerServiceURL + "/";

                string url = loggerUrl + "log";

                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json";
                // ContentLength is the UTF-8 byte count, which can exceed the character count when
                // the payload has non-ASCII text.
                request.ContentLength = contentBytes.Length;

                var stream = request.GetRequestStream();
                try
                {
                    stream.Write(contentBytes, 0, contentBytes.Length);
                }
                finally
                {
                    stream.Close();
                }
                // The response body is not read. Closing the response releases the connection.
                var res = request.GetResponse();
                res.Close();
            }
            catch (Exception e)
            {
                // An error status comes as a WebException whose response holds the connection.
                (e as WebException)?.Response?.Close();
                ExceptionMgr.Publish(e);
            }
        
    }
}
    /// <summary>
    /// Static tenant tables shared across the process. _htTenantInfo starts null until it is
    /// assigned, while _htConnectedTenantInfo starts empty.
    /// </summary>
    public class TenantStorage
    {
        public static Dictionary<string, object> _htTenantInfo;

        public static Dictionary<string, object> _htConnectedTenantInfo = new Dictionary<string, object>();
    }
}
