/*
 * Two process-wide append-mode log files, opened once by the static constructor from paths in
 * Constants.ConstantsObj and written with AutoFlush so each line reaches the file immediately.
 * WriteLine and XceedWriteLine prefix a millisecond timestamp and use separate locks, so writes to
 * the two files never block each other. File is a separate, unlocked writer that creates or
 * truncates its own file.
 */
using System;
using System.IO;

namespace RENBEMEX.Common
{
    /// <summary>
    /// Summary description for Logger.
    /// </summary>
    public class Logger
    {
        private static StreamWriter logfile;
        private static StreamWriter XceedComp_logfile;
        private static object obj;
        private static object XC_obj;
        /// <summary>
        /// If opening either file throws, the type fails to initialise and every later use of
        /// Logger throws TypeInitializationException.
        /// </summary>
        static Logger()
        {
            obj = new object();
            XC_obj = new object();
            FileStream fs = new FileStream(Constants.ConstantsObj.LOGGER_FILE_NAME, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
            logfile = new StreamWriter(fs);
            logfile.AutoFlush = true;

            FileStream fs1 = new FileStream(Constants.ConstantsObj.LOGGER_XceedCompressor_FILE_NAME, FileMode.Append,
                FileAccess.Write, FileShare.ReadWrite);
            XceedComp_logfile = new StreamWriter(fs1);
            XceedComp_logfile.AutoFlush = true;
            logfile.WriteLine("");
            logfile.WriteLine("====== Log Session : " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff") + "======");
            XceedComp_logfile.WriteLine("");
            XceedComp_logfile.WriteLine("====== Log Session : " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff") + "======");
        }

        public static void WriteLine(string s)
        {
            lock (obj)
            {
                String now = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff");
                logfile.WriteLine(now + " " + s);
            }
        }

        public static void XceedWriteLine(string s)
        {
            lock (XC_obj)
            {
                String now = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff");
                XceedComp_logfile.WriteLine(now + " " + s);
            }
        }

        /// <summary>
        /// Uses the culture's default date format and writes no line break, so successive calls run
        /// together on one line.
        /// </summary>
        public static void Write(string s)
        {
            lock (obj)
            {
                logfile.Write(DateTime.Now.ToString() + "  ");
                logfile.Write(s);
            }
        }
    }

    public class File
    {
        private StreamWriter logfile;

        public File(string strpath)
        {

            string dirpath = Path.GetDirectoryName(strpath);
            if (dirpath.Length > 0 && !Directory.Exists(dirpath))
            {
                Directory.CreateDirectory(dirpath);
            }
            // FileMode.Create empties any existing file at this path.
            FileStream fs = new FileStream(strpath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
            logfile = new StreamWriter(fs);
            logfile.AutoFlush = true;
        }

        public void Write(string s)
        {
            logfile.Write(s);
        }

        public void Close()
        {
            logfile.Close();
        }
    }
}
