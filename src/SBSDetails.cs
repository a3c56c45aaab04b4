/*
 * Data holders with public fields and no behavior, for server entries, server and database
 * connection settings, keep-alive records and tenant-bound server records.
 */
namespace RENBEMEX.Common
{
    /// <summary>
    /// No field is validated; strings start null, and numbers and flags start at zero or false,
    /// until a caller sets them.
    /// </summary>
    public class SBSDetails
    {
        public int ID;
        public int GroupIndex;
        public string IP = null;
        public int Port;
        public string LastAccessed = null;
        public int nLastServed;
        public int ConCount;
        public bool isAlive;       
        public string sPublicDNS = null;
        public string sInstanceId = null;
    }

    /// <summary>
    /// Holds the same fields as SBSDetails in a different order. The two types are unrelated, so
    /// values must be copied field by field.
    /// </summary>
    public class PSBSDetails
    {
        public int ID;
        public int GroupIndex;
        public int nLastServed;
        public string LastAccessed = null;
        public int Port;
        public string IP = null;
        public int ConCount;
        public bool isAlive;
        public string sPublicDNS = null;
        public string sInstanceId = null;
    }
    public class ServerDetails
    {
        public string sIP;
        public int sPort;
        public string sOMSIP;
        public int sOMSPort;
        public string sDatabaseIP;
        public string sDatabaseName;
        public string sDatabaseId;
        public string sDatabasePass;        
    }
    public class KeepAlive
    { 
        public string sMode;
        public int ID;
        public string IP = null;
        public string LastAccessed = null;
    }

    public class SSBSDetails
    {
        public string sMode;
        public string sIP = null;
        public int nPort;
        public string sPublicDNS = null;
        public string sInstanceId = null;
        public int nTenantID;
    }
}
