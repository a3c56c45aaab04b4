/*
 * Holds library-wide settings as mutable instance fields with defaults, shared through the static
 * ConstantsObj. Callers such as the tests change fields like Enable_MySQL and LoggerServiceURL at
 * run time and set them back afterwards.
 */
using System;

namespace RENBEMEX.Common
{
    public class Constants
    {
        #region Logger
        public bool LOGGER_ENABLED = true;
        public string LOGGER_FILE_NAME = "Logger.log";
        public string LOGGER_XceedCompressor_FILE_NAME = "XceedCompressor.log";
        public string LoggerServiceURL = "http://127.0.0.1:8080/";
        #endregion

        #region Trace
        public TraceDetail Trace_Detail = TraceDetail.NORMAL;
        public TraceListenerType Trace_ListenerType = TraceListenerType.File;
        #endregion

        #region Ping
        public int PING_Interval = 1000;
        #endregion

        #region Instrument Token
        public int TOKEN_MULTIPLIER = 10000000;
        #endregion

        #region Date Format
        public bool JULIAN_DATE = false;
        public string JULIAN_DATE_FORMAT = "dd-MMM-yyyy HH:mm:ss";
        #endregion

        #region Licence
        public int LicenceGeneratedNumber = 0;
        #endregion

        #region Cloud Web Service Tables
        /// <summary>
        /// These codes are passed to CloudEssentials methods such as UpdateKeepAlive and
        /// SerializeStringToJSON to choose the service and role. In the tests, a code not listed
        /// here (-1) makes SerializeStringToJSON answer an empty string.
        /// </summary>
        public int PSBS_GET_MIS_IP = 1;
        public int PSBS_SET_SERVICE_IP = 2;
        public int SBS_GET_PSBS_IP = 3;
        public int SBS_SET_SERVICE_IP = 4;
        #endregion

        #region Modes
        public bool WFH_MODE_WEB = false;
        /// <summary>
        /// A process-wide switch. The DB mode test turns it on and restores false in a finally
        /// block, because every test reads the same ConstantsObj.
        /// </summary>
        public bool Enable_MySQL = false;
        #endregion

        /// <summary>
        /// Created when the class is first used. Readers share this instance, so a change made
        /// through it is seen process-wide.
        /// </summary>
        public static Constants ConstantsObj = new Constants();
    }
}
