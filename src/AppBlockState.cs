namespace RENBEMEX.Common
{
    /// <summary>
    /// An enum Defining Applications Running State
    /// </summary>
    public enum AppBlockState : int
    {
        ///<summary>
        ///Application is initialized
        ///</summary>
        Initialized = 0,
        ///<summary>
        ///Is Starting Application
        ///</summary>
        Starting = 1,
        ///<summary>
        ///Application is started
        ///</summary>
        Started = 2,
        ///<summary>
        ///Application is Stopping
        ///</summary>
        Stopping = 3,
        ///<summary>
        ///Application is stopped
        ///</summary>
        Stopped = 4,
        ///<summary>
        ///Application is in error
        ///</summary>
        Error = 5,
    };
}
