using System;
using System.Reflection;
using System.Diagnostics;

namespace RENBEMEX.Common
{
    /// <summary>
    ///  ExceptionMgr -  data member and method.
    /// </summary>
    public class ExceptionMgr
    {
        #region Fields.
        // This delegate supports applications interested in external notification of block related error exceptions.
        public delegate void ErrorOccuredHandler(Exception error);
        static ErrorOccuredHandler _registeredHandler;
        #endregion Fields.

        #region Constructor.
        static ExceptionMgr()
        {
        }

        #endregion  Constructor.

        #region Methods.

        #region Registration.
        public static void Publish(string _message)
        {
            Notifier.Notify(_message);
            Exception error = new Exception(_message);
            raiseDelegate(error);
        }
        /// <summary>
        /// Logs the error in log file  and notifies registered handler.
        /// </summary>
        /// <param name="source">source name from where error is published </param>
        /// <param name="error">An error exception  Object </param>
        public static void Publish(string source, Exception error)
        {
            Notifier.Notify(source + ":" + error.Message);
            Notifier.Notify("Stack Trace : " + error.StackTrace);
            raiseDelegate(error);
        }

        public static void Publish(Exception error)
        {
            StackFrame currentStackFrame = new StackFrame(1);

            string StrMsg = "Error Occured : " + System.Environment.NewLine +
                "-----------------------------------------" + System.Environment.NewLine
                + "Date/Time : " + System.DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss.fff")
                + System.Environment.NewLine + "Class : " + currentStackFrame.GetMethod().DeclaringType.Name + System.Environment.NewLine
                + "Method : " + currentStackFrame.GetMethod().Name + System.Environment.NewLine +
                "Message : " + error.Message + System.Environment.NewLine + "Module : " +
                currentStackFrame.GetFileName() + System.Environment.NewLine + "Stack Trace : " + error.StackTrace
                + System.Environment.NewLine + "=========================================" + System.Environment.NewLine;


            Logger.XceedWriteLine(StrMsg);
            raiseDelegate(error);
        }
        /// <summary>
        /// Logs the error in log file  and notifies registered handler.
        /// </summary>
        /// <param name="source">source from where error is published </param>
        /// <param name="error">An error exception  Object</param>
        public static void Publish(Type source, Exception error)
        {
            Notifier.Notify(source.Name + ":" + error.Message);
            Notifier.Notify("Stack Trace : " + error.StackTrace);
            raiseDelegate(error);
        }
        /// <summary>
        /// Logs the error in log file  and notifies registered handler.
        /// </summary>
        /// <param name="_memberinfo">source from where error is published </param>
        /// <param name="error">An error exception Object</param>
        public static void Publish(MemberInfo _memberinfo, Exception error)
        {
            string message = "Error Occured : "
                + "=========================================" +
                "Class : " + _memberinfo.DeclaringType.Name + "Method : " + _memberinfo.Name +
                "Message : " + error.Message + "Stack Trace : " + error.StackTrace + "=========================================";

            Notifier.Notify(message);
            Notifier.Notify("Stack Trace : " + error.StackTrace);
            raiseDelegate(error);
        }

        public static void UnHandledExceptionHandler(object obj, UnhandledExceptionEventArgs error)
        {
            Notifier.Notify(((Exception)error.ExceptionObject).Message);
            Notifier.Notify(((Exception)error.ExceptionObject).StackTrace);
            raiseDelegate((Exception)error.ExceptionObject);
        }

        private static void raiseDelegate(Exception _error)
        {
            if (_registeredHandler != null)
            {
                _registeredHandler(_error);
            }
        }
        /// <summary>
        /// Registers the given delegate ErrorOcuured handler with Exception mgr.
        /// </summary>
        public static void RegisterErrorHandler(ErrorOccuredHandler _handler)
        {

            _registeredHandler += _handler;
        }

        #endregion Registration.

        #endregion Methods.
    }
}
