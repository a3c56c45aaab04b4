/*
 * Appends length-prefixed binary records to a file: each record is its byte count as a 16-bit
 * integer in machine byte order, followed by the bytes. The file is opened without truncation and
 * positioned at its end, so records accumulate across runs. Errors in the constructor or in writes
 * are printed to the console rather than thrown.
 */
using System;
using System.Text;
using System.IO;

namespace RENBEMEX.Common
{
    public class MessageWriter
    {
        FileStream m_FileStream;
        BinaryWriter m_Writer;
        long m_Position;
        byte[] internalByteArr;
        byte[] msgSizeArr = new byte[2];
        public MessageWriter(string FileName)
        {
            try
            {
                if (Path.GetDirectoryName(FileName).Length > 0 && !Directory.Exists(Path.GetDirectoryName(FileName)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(FileName));
                }
                m_FileStream = new FileStream(FileName, FileMode.OpenOrCreate, FileAccess.Write);
                m_Writer = new BinaryWriter(m_FileStream);
                // Without this seek, OpenOrCreate would leave the position at 0 and new records
                // would overwrite earlier ones.
                m_Writer.BaseStream.Seek(0, SeekOrigin.End);
                m_Position = m_Writer.BaseStream.Position;

            }
            catch (Exception ex)
            {

                Console.WriteLine("MessageWriter Constructor: " + ex.ToString());
            }
        }
        public void WriteByteData(byte[] ByteArr)
        {
            try
            {
                // The cast keeps only 16 bits, so lengths above 32767 do not fit the prefix.
                byte[] lengthBytes = BitConverter.GetBytes((short)ByteArr.Length);
                m_Writer.Write(lengthBytes);
                m_Writer.Write(ByteArr);
                // Flushes after every record so it reaches the file at once.
                m_Writer.Flush();
            }
            catch (Exception e)
            {
                Console.WriteLine("ERROR WHILE LOG WRITING: " + e.ToString());
            }

        }
        byte[] msgSizeArrBSE = new byte[4];

        public long FileSize
        {
            get
            {
                return m_FileStream.Length;
            }
        }
        public void Dispose()
        {
            if (m_Writer != null)
                m_Writer.Close();
            if (m_FileStream != null)
                m_FileStream.Dispose();
        }
    }
}
