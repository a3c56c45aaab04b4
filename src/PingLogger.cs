/*
 * Pings a changing set of hosts from one background thread and appends each reply to a log file.
 * HostInfo pairs a fixed id with an address that can be replaced under a lock. PingLogger.Start
 * opens the file and starts the thread. Add and Remove edit the shared host list, and Add wakes
 * the thread when the list grows from empty to one host. Each round pings a snapshot of the list,
 * writes one entry per host, then sleeps for PING_Interval.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Text;
using System.IO;
namespace RENBEMEX.Common
{
    public class HostInfo
    {
        private Object m_LockObject;
        private int m_id;
        private IPAddress m_ipAddress;

        public HostInfo(int id, string ip)
        {
            m_id = id;
            // IPAddress.Parse throws FormatException for text that is not an address, so a bad ip
            // makes construction fail.
            m_ipAddress = IPAddress.Parse(ip);
            m_LockObject = new object();
        }

        public int Id
        {
            get { return m_id; }
        }

        public IPAddress IPAddress
        {
            get
            {
                lock (m_LockObject)
                {
                    return m_ipAddress;
                }
            }
            set
            {
                lock (m_LockObject)
                {
                    m_ipAddress = value;
                }
            }
        }

        public override string ToString()
        {
            return m_ipAddress.ToString() + "(" + Id.ToString() + ")";
        }

    }

    public class PingLogger
    {

        /// <summary>
        /// A synchronized wrapper that Add, Remove and StartPing also lock, so scans and snapshots
        /// are not interleaved with changes.
        /// </summary>
        private ArrayList hostList;
        private string logFileName = String.Empty;
        private StreamWriter sw;
        private Thread PingThread;
        private AutoResetEvent PingThreadSignal;
        /// <summary>
        /// Ping wait in milliseconds per host, replaced by the constructor's timeOut.
        /// </summary>
        private int TimeOut = 2000;

        public PingLogger(string filename, int timeOut)
        {
            logFileName = filename;
            TimeOut = timeOut;
            hostList = ArrayList.Synchronized(new ArrayList());
        }

        /// <summary>
        /// Must run before Add, because Add sets PingThreadSignal, which is created here. The log
        /// is opened in append mode with AutoFlush, so each entry reaches the file as it is
        /// written. A dashed banner with the start time marks the session.
        /// </summary>
        public void Start()
        {
            try
            {
                PingThreadSignal = new AutoResetEvent(false);
                PingThread = new Thread(new ThreadStart(StartPing));

                FileStream f = new FileStream(logFileName, FileMode.Append, FileAccess.Write);
                sw = new StreamWriter(f);
                sw.AutoFlush = true;

                sw.WriteLine(new string('-', 50) + Environment.NewLine);
                sw.WriteLine("Date : " + DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff:") + " Ping Log " + Environment.NewLine);
                sw.WriteLine(new string('-', 50) + Environment.NewLine);

                PingThread.Start();
            }
            catch (Exception ex)
            {
                ExceptionMgr.Publish(ex);
            }
        }

        /// <summary>
        /// Aborts the thread whether it pings, sleeps or waits for a host. Abort raises
        /// ThreadAbortException inside StartPing; its catch publishes the exception and its finally
        /// closes the log writer.
        /// </summary>
        public void Stop()
        {
            if ((PingThread != null) && PingThread.IsAlive)
            {
                PingThread.Abort();
            }
        }

        private void StartPing()
        {
            Ping pingSender = new Ping();
            PingReply reply = null;
            

            // The endless loop sits inside the try, so any exception ends pinging for good and the
            // finally closes the log file.
            try
            {
                Notifier.Notify("Thread Ping Started ThreadId : " + PingThread.ManagedThreadId.ToString());


                while (true)
                {
                    // With no hosts the thread blocks until Add signals the first host.
                    if (hostList.Count == 0)
                    {
                        PingThreadSignal.WaitOne();
                    }

                    HostInfo[] listhost;
                    // Pings run on a copy taken under the lock, so Add and Remove during a round
                    // do not wait on slow pings and do not disturb the loop.
                    lock (hostList)
                    {
                        listhost = (HostInfo[])hostList.ToArray(typeof(HostInfo));
                    }

                    foreach (HostInfo hostInfo in listhost)
                    {
                        string data = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff:") + hostInfo.ToString();
                        byte[] buffer = Encoding.ASCII.GetBytes(data);

                        // Send blocks up to TimeOut milliseconds per host, so one round can take
                        // the host count times TimeOut before the sleep.
                        reply = pingSender.Send(hostInfo.IPAddress, TimeOut, buffer);
                        this.writeLog(hostInfo, data, reply);
                        
                    }
                    Thread.Sleep(Constants.ConstantsObj.PING_Interval);
                }

            }
            catch(Exception ex)
            {
                ExceptionMgr.Publish(ex);
            }
            finally
            {
                sw.Close();
            }
        


        }

        /// <summary>
        /// An existing id gets its address replaced instead of a second entry, so ids stay unique.
        /// </summary>
        public void Add(int id, string ip)
        {
            lock (hostList)
            {
                for (int i = 0; i < hostList.Count; i++)
                {
                    if (((HostInfo)hostList[i]).Id == id)
                    {
                        ((HostInfo)hostList[i]).IPAddress = IPAddress.Parse(ip);
                        return;
                    }
                }
                hostList.Add(new HostInfo(id, ip));

                // Signals only on the move from empty to one host, which is the case where StartPing
                // may be waiting. The count is read under the lock, so of two Adds at once to an
                // empty list, the first signals.
                if (hostList.Count == 1)
                {
                    PingThreadSignal.Set();
                }
            }
        }

        /// <summary>
        /// Removes the first entry with that id, and an unknown id changes nothing. Emptying the
        /// list makes the thread wait again at the start of its next round.
        /// </summary>
        public void Remove(int id)
        {

            lock (hostList)
            {
                for (int i = 0; i < hostList.Count; i++)
                {
                    if (((HostInfo)hostList[i]).Id == id)
                    {
                        hostList.RemoveAt(i);
                        return;
                    }
                }
            }


        }

        void writeLog(HostInfo hostInfo, string sData, PingReply reply)
        {
            // sData.Length is also the byte count sent, since the payload is sData's ASCII
            // encoding.
            string sLog = Environment.NewLine + sData + " Pinging with " + sData.Length + " bytes of data: ---> ";

            // Only success and timeout add a result, so any other status logs just the "Pinging
            // with" text. On success the TTL is read from reply.Options, which an IPv6 reply lacks.
            if (reply.Status == IPStatus.Success)
            {
                sLog = sLog + "Reply From " + hostInfo.ToString() + ", bytes=" + reply.Buffer.Length + (reply.Options == null ? "" : " TTL=" + reply.Options.Ttl.ToString()) + Environment.NewLine;

            }
            else if (reply.Status == IPStatus.TimedOut)
            {
                sLog = sLog + "Request timed out." + Environment.NewLine;

            }
            
            sw.Write(sLog);
        }
    }
}
