/*
 * Appends timestamped trace messages to a log file through a TextWriterTraceListener. Each call is
 * filtered against the global trace level and listener type held in Constants.ConstantsObj. The
 * constructor creates the target directory and opens the file for appending. Write and WriteLine
 * share one lock and flush after every message, and Dispose releases both the stream and the
 * listener.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace RENBEMEX.Common
{
    public class AppTrace
    {
        TraceListener traceListener = null;
        FileStream fileStream = null;
        private object syncWrite = new object();


        public AppTrace(string FileName)
        {
            // A plain file name has no directory part and goes to the current directory.
            if (Path.GetDirectoryName(FileName).Length > 0 && !Directory.Exists(Path.GetDirectoryName(FileName)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            }

            // FileShare.ReadWrite lets other handles read or write the file while this one holds
            // it, and Append places new messages after the existing content.
            fileStream = new FileStream(FileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);

            traceListener = new System.Diagnostics.TextWriterTraceListener(fileStream);
        }

        public void Write(TraceDetail Detail, string message)
        {
            lock (syncWrite)
            {
                // A message is written only when the configured Trace_Detail is at least the
                // call's Detail and the listener type is not APPLICATION.
                if ((Constants.ConstantsObj.Trace_Detail >= Detail) &&
                    (Constants.ConstantsObj.Trace_ListenerType != TraceListenerType.APPLICATION))
                {
                    DateTime dTimeStamp = DateTime.Now;
                    // The prefix is day-month-year followed by 24-hour time with milliseconds,
                    // then " :" and the message.
                    string sTimeStamp = dTimeStamp.ToString("dd-MM-yyyy HH:mm:ss.fff");

                    traceListener.Write(sTimeStamp + " :" + message);
                    traceListener.Flush();
                }
            }
        }

        public void WriteLine(TraceDetail Detail, string message)
        {
            lock (syncWrite)
            {
                if ((Constants.ConstantsObj.Trace_Detail >= Detail) &&
                    (Constants.ConstantsObj.Trace_ListenerType != TraceListenerType.APPLICATION))
                {
                    DateTime dTimeStamp = DateTime.Now;
                    string sTimeStamp = dTimeStamp.ToString("dd-MM-yyyy HH:mm:ss.fff");

                    traceListener.WriteLine(sTimeStamp + " :" + message);
                    traceListener.Flush();
                }
            }
        }

        /// <summary>
        /// Current file size in bytes, which includes content that existed before the file was
        /// opened, since writes append.
        /// </summary>
        public long Length
        {
            get
            {
                return fileStream.Length;
            }
        }

        public void Dispose()
        {
            if (fileStream != null)
            {
                fileStream.Dispose();
            }

            if (traceListener != null)
            {
                traceListener.Dispose();
            }
        }


    }
}
