namespace RENBEMEX.Common
{
    /// <summary>
    /// An enum Defining Applications Running State
    /// </summary>
    public enum AppBlockState 
    {
        ///<summary>
        ///Is Starting Application
        ///</summary>
        Starting,
        ///<summary>
        ///Application is started
        ///</summary>
        Started,
        ///<summary>
        ///Application is Stopping
        ///</summary>
        Stopping,
        ///<summary>
        ///Application is stopped
        ///</summary>
        Stopped,
    };
}
