/*
 * Sends status text to the console, the file logger and any subscribers of the static Notification
 * event. Notify writes under a shared lock so concurrent lines stay whole. It then raises the
 * event with a millisecond timestamp prefix and a trailing newline, while the other methods write
 * to fewer outputs.
 */
#region Namespaces

using System;

#endregion

namespace RENBEMEX.Common
{
    public partial class NotificationEventArgs : EventArgs
    {
        private string m_Message;

        public string Message
        {
            get
            {
                return m_Message;
            }
        }

        public NotificationEventArgs(string message)
        {
            m_Message = message;
        }
    }

    public class Notifier
    {
        private static Object obj = new Object();

        public static event NotificationEventHandler Notification;

        public static void Starting(object o)
        {
            System.Console.WriteLine("Initialising....." + o.GetType().Name);
        }

        public static void Started(object o)
        {

        }

        public static void ErrorOccured(object o)
        {
            System.Console.WriteLine("ErrorOccured Loading....." + o.GetType().Name);
        }

        /// <summary>
        /// Subscribers get a null sender and the stamped text. The event is raised outside the
        /// lock, so handlers can run on several threads at once.
        /// </summary>
        public static void Notify(string _message)
        {
            lock (obj)
            {
                if (Constants.ConstantsObj.LOGGER_ENABLED)
                {
                    Logger.WriteLine(_message);
                }
                System.Console.WriteLine(_message);
            }
            // The event is read once, so a handler removed on another thread meanwhile can't leave
            // a null call.
            Notification?.Invoke(null, new NotificationEventArgs(System.DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff") + " " + _message + Environment.NewLine));
        }

        /// <summary>
        /// Writes only to the logger, and only when LOGGER_ENABLED is set. There is no console
        /// output and no event.
        /// </summary>
        public static void Notify_NoNewLine(string _message)
        {
            if (Constants.ConstantsObj.LOGGER_ENABLED)
            {
                Logger.Write(_message);
            }
        }

        /// <summary>
        /// Writes to the console and through Logger.XceedWriteLine on every call, regardless of
        /// LOGGER_ENABLED and without the lock.
        /// </summary>
        public static void Notify_XceedComp(string _message)
        {
                System.Console.Write(_message);
                Logger.XceedWriteLine(_message);
                
        }

        public static void BroadcastEngineStarted()
        {
           
        }

        public static void BroadcastEngineStopped()
        {
           
        }


    }
}
