namespace RENBEMEX.Common
{
    /// <summary>
    /// Defines different types of Client Application
    /// used in developing ODIN
    /// </summary>
    public enum NEtNetUserType : short
    {
        /// <summary>
        /// No Valid  User
        /// </summary>
        NetNet_NONE = -1,
        /// <summary>
        /// The user whish to stream data from NetNet exe
        /// </summary>
        NetNet_Streaming = 0,
        /// <summary>
        /// iWin User, Streaming data
        /// </summary>
        iWin_Streaming,
        /// <summary>
        /// LBS , Refresh User
        /// </summary>
        LBS_Refresh,
        /// <summary>
        /// NetNet User 
        /// </summary>
        NetNet_Refresh,
        /// <summary>
        /// iWin J2ME AndroidPhone iPhone Windows8Phone
        /// </summary>
        iWinJ2ME_AndroidPhone_iPhone_Win8Phone,
        /// <summary>
        /// iWin Touch Android Tab like Samsung / Asus , iPad,Win8 8 inch
        /// </summary>
        iWintouch_AndroidTablet_iPad_Win8_Tablet,
        /// <summary>
        /// Lumiya User , Similar to iWinJ2ME
        /// </summary>
        iWintouch_Android_Tablet_iPad_Win8_Tablet,
        /// <summary>
        /// Streaming from Silverlight Website
        /// </summary>
        Silverlight_WebStream,
        /// <summary>
        /// Refresh from Silverlight Website
        /// </summary>
        Silverlight_WebRefresh,
        /// <summary>
        /// Streaming from Standalone Silverlight 
        /// </summary>
        Silverlight_ExeStream,
        /// <summary>
        /// Refresh from standalone Silverlight
        /// </summary>
        Silverlight_ExeRefresh,

        /// <summary>
        /// Tablet Desktop Website
        /// </summary>
        TabletWebsiteDesktop_Tablet = 0,
        /// <summary>
        /// Tablet Mobile Website
        /// </summary>
        TabletWebsite_MobileDevices = 2,
        /// <summary>
        /// NetNetAPI Website User
        /// </summary>
        NetNetAPI_WebsiteStream = 11,
        /// <summary>
        /// NetNet API Mobile User
        /// </summary>
        NetNetAPI_MobileStream = 12,
        /// <summary>
        /// NetNetAPI Website User
        /// </summary>
        NetNetAPI_WebsiteRefresh = 11,
        /// <summary>
        /// NetNet API Mobile User
        /// </summary>
        NetNetAPI_MobileRefresh = 12,


        /// <summary>
        /// WFH API User
        /// </summary>
        NETNETAPI_WFHAPI = 16

    };
}
