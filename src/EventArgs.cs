using System;                       // .Net Related Import

namespace RENBEMEX.Common
{
    #region Delegates Defination

    /// <summary>
    /// Notification from service to the service host
    /// </summary>
    /// <param name="sender">sender service</param>
    /// <param name="e">notification data</param>
    public delegate void NotificationEventHandler(object sender, NotificationEventArgs e);

    #endregion Delegates Defination

    #region Event ARGS
    /// <summary>
    /// NotificationEventArgs Class used to notify application about events of various activity
    /// </summary>
    public partial class NotificationEventArgs : EventArgs
    {
        /// <summary>
        /// Notification Type
        /// </summary>
        public short            NotifyType      { set; get; }

        /// <summary>
        /// Notification Data to be sent
        /// </summary>
        public object           NotifyData      { set; get; }
    }

    #endregion Event ARGS

}
