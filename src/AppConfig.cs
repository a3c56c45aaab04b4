/*
 * Defines the XML-serializable configuration tree of the feed application, rooted at AppConfig,
 * with nested settings for receiving, storing, distributing, recovery and tenant data. When a
 * loaded AppConfig is applied through SetNewValues, its values are copied onto the live object,
 * which then publishes itself as the static Instance and derives compression flags from the store
 * packing setting. It also fills InfoReceiverConfig's OMS session list, either from a database
 * procedure or from distribution settings. In cloud mode it first polls the CloudEssentials web
 * service until that returns a '|'-separated string, whose fields set the receiver's TCP endpoint,
 * database login and OMS endpoint. WriteIntialConfigToXML writes a default Config.xml only when
 * none exists yet.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace RENBEMEX.Common
{
    /// <summary>
    /// Root settings object; most members are plain get/set pairs, and the behaviour lives in
    /// SetNewValues and WriteIntialConfigToXML.
    /// </summary>
    public class AppConfig : Config
    {
        /// <summary>
        /// Static copy of the startup mode, updated together with m_Mode in SetNewValues so code
        /// without an AppConfig reference can read it.
        /// </summary>
        private static StartUpMode m_ApplicationStartupMode;
        private InfoReceiverConfig m_ReceiverConfig;

        private InternalStoreConfig m_StoreConfig;
        private DistributorConfig m_DistributionConfig;
        private StartUpMode m_Mode;
        private int m_SegmentFuturesOption;
        private int m_SegmentSpot;
        private int m_SegmentOthers;
        public string m_ID;
        private byte m_AppType;
        [XmlIgnore]
        public static AppConfig Instance = null;
        /// <summary>
        /// Static mirror of OMSVersion, refreshed in SetNewValues.
        /// </summary>
        public static string OMSManagerVersion = "";
        private string m_OMSVersionstring = "";
        bool m_IsCloud;
        bool m_PSBS;
        string m_CloudURL;
        string m_MISURL;
        string m_PSBSURL;
        string m_SBSURL;
        string m_PSBSAdd;
        string m_SBSAdd;
        string m_PSBSUpdateURL;
        string m_SBSUpdateURL;
        string m_SBSmaxid;
        string m_SBSkeepalive;
        string m_PSBSkeepalive;
        string m_PSBSCliConnDrop;
        string m_SBSCliConnDrop;
        string m_SSBSMode;
        int m_TenantID;
        int m_APICallInterval;
        /// <summary>
        /// Used as the Thread.Sleep delay, in milliseconds, between cloud connection polls in
        /// SetNewValues.
        /// </summary>
        int m_AppInitInterval;
        string m_SBSScaleIN;
        string m_PSBSScaleIN;
        #region Distribution Configurations
        MSMQConfig m_RecoveryConfig;
        WebserviceConfig m_WebServiceConfig;
        #endregion
        TenantConfig m_TenantConfig;

        [XmlIgnore]
        public static StartUpMode ApplicationStartupMode
        {
            get
            {
                return AppConfig.m_ApplicationStartupMode;
            }
            set
            {
                AppConfig.m_ApplicationStartupMode = value;
            }
        }

        public InfoReceiverConfig ReceiverConfig
        {
            get { return m_ReceiverConfig; }
            set { m_ReceiverConfig = value; }
        }
        public string OMSVersion
        {
            get { return m_OMSVersionstring; }
            set { m_OMSVersionstring = value; }
        }
        public InternalStoreConfig StoreConfig
        {
            get { return m_StoreConfig; }
            set { m_StoreConfig = value; }
        }
        public DistributorConfig DistributionConfig
        {
            get { return m_DistributionConfig; }
            set { m_DistributionConfig = value; }
        }

        public StartUpMode Mode
        {
            get { return m_Mode; }
            set { m_Mode = value; }
        }

        public int SegmentFuturesOption
        {
            get { return m_SegmentFuturesOption; }
            set { m_SegmentFuturesOption = value; }
        }

        public int SegmentSpot
        {
            get { return m_SegmentSpot; }
            set { m_SegmentSpot = value; }
        }

        public int SegmentOthers
        {
            get { return m_SegmentOthers; }
            set { m_SegmentOthers = value; }
        }

        public string ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public byte AppType
        {
            get { return m_AppType; }
            set { m_AppType = value; }
        }
        public bool CloudMode
        {
            get { return m_IsCloud; }
            set { m_IsCloud = value; }
        }
        public bool PSBS
        {
            get { return m_PSBS; }
            set { m_PSBS = value; }
        }
        public string CloudURL
        {
            get { return m_CloudURL; }
            set { m_CloudURL = value; }
        }
        public string MISURL
        {
            get { return m_MISURL; }
            set { m_MISURL = value; }
        }
        public string PSBSURL
        {
            get { return m_PSBSURL; }
            set { m_PSBSURL = value; }
        }
        public string SBSURL
        {
            get { return m_SBSURL; }
            set { m_SBSURL = value; }
        }
        public string PSBSAdd
        {
            get { return m_PSBSAdd; }
            set { m_PSBSAdd = value; }
        }
        public string SBSAdd
        {
            get { return m_SBSAdd; }
            set { m_SBSAdd = value; }
        }
        public string PSBSUpdateURL
        {
            get { return m_PSBSUpdateURL; }
            set { m_PSBSUpdateURL = value; }
        }
        public string SBSUpdateURL
        {
            get { return m_SBSUpdateURL; }
            set { m_SBSUpdateURL = value; }
        }
        public string SBSmaxid
        {
            get { return m_SBSmaxid; }
            set { m_SBSmaxid = value; }
        }
        public string SBSkeepalive
        {
            get { return m_SBSkeepalive; }
            set { m_SBSkeepalive = value; }
        }
        public string PSBSkeepalive
        {
            get { return m_PSBSkeepalive; }
            set { m_PSBSkeepalive = value; }
        }
        public string PSBSCliConnDrop
        {
            get { return m_PSBSCliConnDrop; }
            set { m_PSBSCliConnDrop = value; }
        }

        public string SBSCliConnDrop
        {
            get { return m_SBSCliConnDrop; }
            set { m_SBSCliConnDrop = value; }
        }
        public string SSBSMode
        {
            get { return m_SSBSMode; }
            set { m_SSBSMode = value; }
        }

        public int TenantID
        {
            get { return m_TenantID; }
            set { m_TenantID = value; }
        }
        public int APICallInterval
        {
            get { return m_APICallInterval; }
            set { m_APICallInterval = value; }
        }
        public int AppInitInterval
        {
            get { return m_AppInitInterval; }
            set { m_AppInitInterval = value; }
        }

        public string SBSScaleIN
        {
            get { return m_SBSScaleIN; }
            set { m_SBSScaleIN = value; }
        }
        public string PSBSScaleIN
        {
            get { return m_PSBSScaleIN; }
            set { m_PSBSScaleIN = value; }
        }

        public MSMQConfig RecoveryConfig
        {
            get { return m_RecoveryConfig; }
            set { m_RecoveryConfig = value; }
        }
        public WebserviceConfig WebSeviceConfig
        {
            get { return m_WebServiceConfig; }
            set { m_WebServiceConfig = value; }
        }
        public TenantConfig TenantConfig
        {
            get { return m_TenantConfig; }
            set { m_TenantConfig = value; }
        }

        /// <summary>
        /// Applies a freshly loaded configuration to this object; the cast throws
        /// InvalidCastException if tempconfig is not an AppConfig. Nested config objects are taken
        /// over by reference, so later edits to ReceiverConfig, DistributionConfig and StoreConfig
        /// also change the objects held by tempconfig.
        /// </summary>
        protected override void SetNewValues(Config tempconfig)
        {
            AppConfig tempanyconfig = (AppConfig)tempconfig;
            m_Mode = tempanyconfig.Mode;
            // Keeps the static startup mode in step with the instance mode.
            AppConfig.ApplicationStartupMode = tempanyconfig.Mode;
            StoreConfig = tempanyconfig.StoreConfig;
            ReceiverConfig = tempanyconfig.ReceiverConfig;
            DistributionConfig = tempanyconfig.DistributionConfig;
            RecoveryConfig = tempanyconfig.RecoveryConfig;
            WebSeviceConfig = tempanyconfig.WebSeviceConfig;
            SegmentFuturesOption = tempanyconfig.SegmentFuturesOption;
            SegmentSpot = tempanyconfig.SegmentSpot;
            SegmentOthers = tempanyconfig.SegmentOthers;
            ID = tempanyconfig.ID;
            AppType = tempanyconfig.AppType;
            OMSVersion = tempanyconfig.OMSVersion;

            // Instance is published here, after DistributionConfig was assigned above, because
            // ReadSBSOMSConnectionInfo below reads AppConfig.Instance.DistributionConfig.
            OMSManagerVersion = OMSVersion;
            Instance = this;

            CloudMode = tempanyconfig.CloudMode;
            // Outside cloud mode the OMS sessions are built at once from the loaded settings:
            // DBMode queries the database, any other mode uses the distribution OMS endpoint. In
            // cloud mode this is deferred until the web service has supplied the endpoints.
            if (CloudMode != true)
            {
                if (this.Mode == StartUpMode.DBMode)
                {
                    ReceiverConfig.ReadDBOMSConnectionInfo();
                }
                else
                {
                    ReceiverConfig.ReadSBSOMSConnectionInfo();
                }
            }
            // Packing and compression are inverse: TypeOfPacking true turns TCP and UDP
            // compression off, false turns both on, overriding whatever compression values were
            // loaded.
            if (StoreConfig.TypeOfPacking == true)
            {
                DistributionConfig.TCPCompressData = false;
                DistributionConfig.UDPCompressData = false;
            }
            else
            {
                DistributionConfig.TCPCompressData = true;
                DistributionConfig.UDPCompressData = true;
            }
            PSBS = tempanyconfig.PSBS;
            CloudURL = tempanyconfig.CloudURL;
            MISURL = tempanyconfig.MISURL;
            PSBSURL = tempanyconfig.PSBSURL;
            SBSURL = tempanyconfig.SBSURL;
            SBSAdd = tempanyconfig.SBSAdd;
            PSBSAdd = tempanyconfig.PSBSAdd;
            PSBSUpdateURL = tempanyconfig.PSBSUpdateURL;
            SBSUpdateURL = tempanyconfig.SBSUpdateURL;
            SBSmaxid = tempanyconfig.SBSmaxid;
            SBSkeepalive = tempanyconfig.SBSkeepalive;
            PSBSkeepalive = tempanyconfig.PSBSkeepalive;
            SBSCliConnDrop = tempanyconfig.SBSCliConnDrop;
            PSBSCliConnDrop = tempanyconfig.PSBSCliConnDrop;
            SSBSMode = tempanyconfig.SSBSMode;
            TenantID = tempanyconfig.TenantID;
            APICallInterval = tempanyconfig.APICallInterval;
            AppInitInterval = tempanyconfig.AppInitInterval;
            PSBSScaleIN = tempanyconfig.PSBSScaleIN;
            SBSScaleIN = tempanyconfig.SBSScaleIN;

            // Cloud start-up: discovers this machine's IP and the upstream connection details from
            // the web service before the receiver can be configured.
            if (CloudMode == true)
            {
                string localip = CloudEssentials.CloudEssentialsObj.GetInstanceLocalIP();
                // An empty local IP leaves the loaded TCPLocalIp unchanged.
                if (!localip.Equals(""))
                {
                    DistributionConfig.TCPLocalIp = localip;
                }
                // Blocks start-up until the web service returns a non-empty string; each empty
                // reply costs one AppInitInterval sleep, and there is no retry limit.
                while (true)
                {
                    string psbsconnectionvalues = "";
                    // PSBS true asks for the MIS endpoint and marks CloudEssentials as PSBS;
                    // otherwise the SBS asks for a PSBS endpoint. Either way, the first field of
                    // the reply is passed back through the matching SET constant.
                    if (PSBS == true)
                    {
                        psbsconnectionvalues = CloudEssentials.CloudEssentialsObj.GetIPPortFromWebServive(Constants.ConstantsObj.PSBS_GET_MIS_IP);
                        if (!psbsconnectionvalues.Equals(""))
                        {
                            CloudEssentials.CloudEssentialsObj.SetIPPortToWebServive(Constants.ConstantsObj.PSBS_SET_SERVICE_IP, psbsconnectionvalues.Split('|')[0]);
                        }
                        CloudEssentials.isPSBS = true;
                    }
                    else
                    {
                        psbsconnectionvalues = CloudEssentials.CloudEssentialsObj.GetIPPortFromWebServive(Constants.ConstantsObj.SBS_GET_PSBS_IP);
                        if (!psbsconnectionvalues.Equals(""))
                        {
                            CloudEssentials.CloudEssentialsObj.SetIPPortToWebServive(Constants.ConstantsObj.SBS_SET_SERVICE_IP, psbsconnectionvalues.Split('|')[0]);
                        }

                    }
                    // Expects at least eight '|'-separated fields: 0 TCP IP, 1 TCP port, 4 DB
                    // server, 5 database, 6 user id, 7 password, while fields 2 and 3 are read by
                    // ReadSBSOMSConnectionInfo(string). A shorter reply or a non-numeric port
                    // throws here, and that exception is not caught within this method.
                    if (!psbsconnectionvalues.Equals(""))
                    {
                        ReceiverConfig.TCPConfiguration.IPAddress = psbsconnectionvalues.Split('|')[0];
                        ReceiverConfig.TCPConfiguration.Port = Int32.Parse(psbsconnectionvalues.Split('|')[1]);
                        ReceiverConfig.DatabaseConfiguration.DBServer = psbsconnectionvalues.Split('|')[4];
                        ReceiverConfig.DatabaseConfiguration.Database = psbsconnectionvalues.Split('|')[5];
                        ReceiverConfig.DatabaseConfiguration.UserId = psbsconnectionvalues.Split('|')[6];
                        ReceiverConfig.DatabaseConfiguration.Password = psbsconnectionvalues.Split('|')[7];
                        // The database fields are written first so that ReadDBOMSConnectionInfo
                        // connects with the values from the web service, not the ones in the
                        // loaded file.
                        if (this.Mode == StartUpMode.DBMode)
                        {
                            ReceiverConfig.ReadDBOMSConnectionInfo();
                        }
                        else
                        {
                            ReceiverConfig.ReadSBSOMSConnectionInfo(psbsconnectionvalues);
                        }

                        // Records the chosen upstream IP in CloudEssentials, then leaves the poll
                        // loop.
                        CloudEssentials.CloudEssentialsObj.psbsIP=ReceiverConfig.TCPConfiguration.IPAddress;
                        break;
                    }

                    System.Threading.Thread.Sleep(AppInitInterval);
                }
            }
            if (Constants.ConstantsObj.WFH_MODE_WEB == true)
            {
                StoreConfig.TypeOfPacking = tempanyconfig.StoreConfig.TypeOfPacking;
            }
            // The path is built from the process working directory, so the file is only found when
            // the process is started from the folder holding MISDlls.
            string configfilenameformis = System.Environment.CurrentDirectory + "\\MISDlls\\TenantConfig.xml";
            if (System.IO.File.Exists(configfilenameformis) == true)
            {
                StreamReader reader = new StreamReader(configfilenameformis, System.Text.Encoding.UTF8);
                Type objType = typeof(TenantConfig);
                XmlSerializer ser = new XmlSerializer(objType);

                // The finally block closes the reader even when Deserialize throws; the exception
                // itself still propagates out of SetNewValues.
                try
                {
                    TenantConfig obj = (TenantConfig)ser.Deserialize(reader);
                    TenantConfig = obj;
                }
                finally
                {
                    reader.Close();
                }
            }
            else
            {
                // TenantConfig is not copied from tempconfig, so when the file is missing it keeps
                // this object's previous value, which is null if it was never set.
                Notifier.Notify("Tenant Config not found.");
            }

        }

        /// <summary>
        /// Seeds a default configuration only when Config.xml is absent; if it exists the method
        /// returns without touching this object. The defaults are assigned to this object's
        /// properties before writing, so they stay in effect even if the write fails.
        /// </summary>
        public void WriteIntialConfigToXML()
        {

            FileInfo info = new FileInfo(System.Environment.CurrentDirectory + "\\MISDlls\\Config.xml");
            if (info.Exists == true)
            {
                return;
            }

            InfoReceiverConfig receiverconfig = new InfoReceiverConfig();
            receiverconfig.MSMQConfiguration = new MSMQConfig("FormatName:DIRECT=TCP:203.0.113.238\\private$\\broadcast", MsgFormatter.Binary);
            SimulatorConfig simulationconfig = new SimulatorConfig();
            simulationconfig.AssemblyName = "Packets";
            simulationconfig.FieldNames = new string[] { "OpenPrice", "ClosePrice" };
            simulationconfig.TypeName = "RENBEMEX.MCX.FeedManager.Packets.TagBcastMBOOrMBPNew";
            receiverconfig.SimulationConfig = simulationconfig;
            receiverconfig.OMSConfiguration = new OMSSessionConfig("203.0.113.62", 7777);
            // Arguments in order: IP, TCP port, UDP port, distributor type, profile type,
            // multicast IP, local IP and SBS keep-alive.
            TCPConfig temptcpconfig = new TCPConfig("203.0.113.62", 1713, 8013, FeedHandlerType.UDPOnly, RemoteClientType.RESERVED, "239.255.255.255", "0.0.0.0", 30000);
            temptcpconfig.ReConnectOnDisconnect = true;
            temptcpconfig.Attempts = 10;
            receiverconfig.TCPConfiguration = temptcpconfig;
            receiverconfig.DatabaseConfiguration = new DBConfig("dbserver.example", "FeedDatabase", "<USER_ID>", "<PASSWORD>");


            ReceiverConfig = receiverconfig;


            InternalStoreConfig tempinternalstore = new InternalStoreConfig();

            StoreConfig = tempinternalstore;

            DistributorConfig distributor = new DistributorConfig();



            // The UDP profile's IDs list is untyped, so it can hold any boxed values.
            System.Collections.ArrayList guidblist = new System.Collections.ArrayList();
            guidblist.Add(12);
            distributor.AddUDPConnectionProfile(new UDPConnectionProfile("UDP1", "203.0.113.255", 9000, "", "239.255.255.255", guidblist));
            distributor.TCPLocalPort = 8687;
            DistributionConfig = distributor;

            MSMQConfig recoveryConfig = new MSMQConfig("FormatName:DIRECT=TCP:203.0.113.238\\private$\\broadcast", MsgFormatter.Binary);
            RecoveryConfig = recoveryConfig;
            WebserviceConfig webservice = new WebserviceConfig("http://172.25.101.130/webservice12/SBSNetNetWebService.asmx");
            WebSeviceConfig = webservice;


            string path = System.Environment.CurrentDirectory +"\\MISDlls\\Config.xml";
            // Write failures are published through ExceptionMgr rather than thrown, so callers
            // cannot tell whether the file was created.
            try
            {
                WriteXML(path);
            }
            catch (Exception Ex)
            {
                ExceptionMgr.Publish(Ex);
            }

        }
    }
    /// <summary>
    /// XmlSerializer needs the public parameterless constructors here and in the other config
    /// classes; without them deserialization of these types fails.
    /// </summary>
    public class SharedMemoryConfig : Config
    {
        public string Path;
        /// <summary>
        /// Default read size; neither constructor changes it.
        /// </summary>
        public int ReadSize = 1000;
        public SharedMemoryConfig(string path)
        {
            Path = path;
        }
        public SharedMemoryConfig() { }
    }
    public class NEWSConfiguration : Config
    {
        public string NEWSMISIP;
        /// <summary>
        /// Default that the two-argument constructor replaces with the given port.
        /// </summary>
        public int NEWSMISPort = 1000;
        public NEWSConfiguration(string ip, int port)
        {
            NEWSMISIP = ip;
            NEWSMISPort = port;
        }
        public NEWSConfiguration() { }
    }
    /// <summary>
    /// Receiver-side settings, plus the runtime list of OMS sessions that the Read methods fill.
    /// </summary>
    public class InfoReceiverConfig : Config
    {
        private TCPConfig m_TCPConfiguration;
        private MSMQConfig m_MSMQConfiguration;
        private WebserviceConfig m_WebServiceConfiguration;
        private SharedMemoryConfig m_SharedMemConfiguration;
        private TCPNewsConfig m_TCPNewsConfiguration;
        #region Configuration Properties

        public TCPConfig TCPConfiguration
        {
            get { return m_TCPConfiguration; }
            set { m_TCPConfiguration = value; }
        }

        public MSMQConfig MSMQConfiguration
        {
            get { return m_MSMQConfiguration; }
            set { m_MSMQConfiguration = value; }
        }

        public WebserviceConfig WebServiceConfiguration
        {
            get { return m_WebServiceConfiguration; }
            set { m_WebServiceConfiguration = value; }
        }
        public TCPNewsConfig TCPNewsConfiguration
        {
            get { return m_TCPNewsConfiguration; }
            set { m_TCPNewsConfiguration = value; }
        }

        public SharedMemoryConfig SharedMemConfiguration
        {
            get { return m_SharedMemConfiguration; }
            set { m_SharedMemConfiguration = value; }
        }

        /// <summary>
        /// Created up front so OMSConfiguration is non-null before any Read method runs. XmlIgnore
        /// keeps it out of the file, since it is rebuilt at runtime.
        /// </summary>
        private OMSSessionConfig m_OMSConfiguration = new OMSSessionConfig();
        [XmlIgnore]
        public OMSSessionConfig OMSConfiguration
        {
            get { return m_OMSConfiguration; }
            set { m_OMSConfiguration = value; }
        }

        private DBConfig m_DatabaseConfiguration;
        public DBConfig DatabaseConfiguration
        {
            get { return m_DatabaseConfiguration; }
            set { m_DatabaseConfiguration = value; }
        }

        private SimulatorConfig m_SimulationConfig;
        public SimulatorConfig SimulationConfig
        {
            get { return m_SimulationConfig; }
            set { m_SimulationConfig = value; }
        }

        private DBConfig m_FeedDatabaseConfiguration;
        public DBConfig FeedDatabaseConfiguration
        {
            get { return m_FeedDatabaseConfiguration; }
            set { m_FeedDatabaseConfiguration = value; }
        }
        #endregion

        public InfoReceiverConfig()
        { }

        #region private Fields

        private System.Collections.ArrayList m_OMSConfigurations = new System.Collections.ArrayList();

        #endregion
        [XmlIgnore]
        public System.Collections.ArrayList OMSConfigurations
        {
            get { return m_OMSConfigurations; }
            set { m_OMSConfigurations = value; }
        }

        /// <summary>
        /// Copies only the TCP, OMS, MSMQ, database, news TCP and web service settings;
        /// SimulationConfig, SharedMemConfiguration and FeedDatabaseConfiguration keep this
        /// object's current values. The session list is replaced with an empty one so the Read
        /// methods that follow do not append to stale entries.
        /// </summary>
        protected override void SetNewValues(Config tempconfig)
        {
            InfoReceiverConfig tempanyconfig = (InfoReceiverConfig)tempconfig;

            TCPConfiguration = tempanyconfig.TCPConfiguration;
            OMSConfiguration = tempanyconfig.OMSConfiguration;
            MSMQConfiguration = tempanyconfig.MSMQConfiguration;
            DatabaseConfiguration = tempanyconfig.DatabaseConfiguration;
            TCPNewsConfiguration = tempanyconfig.TCPNewsConfiguration;
            WebServiceConfiguration = tempanyconfig.WebServiceConfiguration;
            m_OMSConfigurations = new System.Collections.ArrayList();
        }


        /// <summary>
        /// Read the OMS connection information from database
        /// </summary>
        public void ReadDBOMSConnectionInfo()
        {
            try
            {
                // Uses the SQLOLEDB provider name together with the Enable_MySQL flag from
                // Constants, and the credentials currently in DatabaseConfiguration.
                RENBEMEX.Data.DBManager obj = new RENBEMEX.Data.DBManager("SQLOLEDB", DatabaseConfiguration.DBServer, DatabaseConfiguration.Database, DatabaseConfiguration.UserId, DatabaseConfiguration.Password, DatabaseConfiguration.TimeOut,Constants.ConstantsObj.Enable_MySQL);
                System.Data.DataSet res = obj.DBExecuteProc(DatabaseConfiguration.OMSSessionsConfigProcedure, null);
                // A null result leaves OMSConfiguration and OMSConfigurations unchanged.
                if (res == null)
                    return;
                OMSSessionConfig tempsession = null;
                Int32 loopcount = 0;
                // Each row becomes one session. Only the first row also becomes OMSConfiguration:
                // with three rows, OMSConfiguration is row one and the list gains three entries.
                // With zero rows nothing changes.
                foreach (System.Data.DataRow tempdrow in res.Tables[0].Rows)
                {
                    tempsession = new OMSSessionConfig();
                    tempsession.IPAddress = tempdrow["OMSServerIP"].ToString();
                    // A DBNull column becomes an empty string and makes Convert.ToInt32 throw a
                    // FormatException. The catch below publishes it, and sessions added from
                    // earlier rows stay in the list.
                    tempsession.Port = Convert.ToInt32(tempdrow["PortNumber"].ToString());
                    tempsession.Attempts = Convert.ToInt32(tempdrow["Attempts"].ToString());
                    tempsession.KeepAliveTicks = Convert.ToInt32(tempdrow["KeepAliveTicks"].ToString());
                    tempsession.ReConnectOnDisconnect = Convert.ToBoolean(tempdrow["ReConnectOnDisconnect"]);
                    tempsession.OMSID = Convert.ToInt32(tempdrow["OMSId"].ToString());

                    if (loopcount == 0)
                        OMSConfiguration = tempsession;
                    loopcount++;
                    OMSConfigurations.Add(tempsession);
                }
            }
            catch (Exception Ex)
            {
                ExceptionMgr.Publish(Ex);
            }
        }
        /// <summary>
        /// Build the OMS connection information from the distribution settings
        /// </summary>
        public void ReadSBSOMSConnectionInfo()
        {
            try
            {
                OMSSessionConfig tempsession = new OMSSessionConfig();
                tempsession.IPAddress = AppConfig.Instance.DistributionConfig.TCPIPToNotifyOMS;
                tempsession.Port = AppConfig.Instance.DistributionConfig.TCPPortToNotifyOMS;
                // Fixed values: 10 reconnect attempts, a 10000 ms keep-alive, reconnect enabled
                // and OMS id 1, the same as in the string overload.
                tempsession.Attempts = 10;
                tempsession.KeepAliveTicks = 10000;
                tempsession.ReConnectOnDisconnect = true;
                tempsession.OMSID = 1;

                OMSConfigurations.Add(tempsession);
            }
            catch (Exception Ex)
            {
                ExceptionMgr.Publish(Ex);
            }
        }
        /// <summary>
        /// Takes the cloud reply string and uses fields 2 and 3 as the OMS IP and port. It writes
        /// them back into DistributionConfig too, so a later parameterless call builds the same
        /// endpoint. If field 3 is not numeric, the IP has already been stored but the port has
        /// not, and no session is added.
        /// </summary>
        public void ReadSBSOMSConnectionInfo(string ServerDetails)
        {
            try
            {
                OMSSessionConfig tempsession = new OMSSessionConfig();
                AppConfig.Instance.DistributionConfig.TCPIPToNotifyOMS = ServerDetails.Split('|')[2];
                AppConfig.Instance.DistributionConfig.TCPPortToNotifyOMS = Int32.Parse(ServerDetails.Split('|')[3]);
                tempsession.IPAddress = ServerDetails.Split('|')[2];
                tempsession.Port = Int32.Parse(ServerDetails.Split('|')[3]);
                tempsession.Attempts = 10;
                tempsession.KeepAliveTicks = 10000;
                tempsession.ReConnectOnDisconnect = true;
                tempsession.OMSID = 1;

                OMSConfigurations.Add(tempsession);
            }
            catch (Exception Ex)
            {
                ExceptionMgr.Publish(Ex);
            }
        }

    }
    public class MSMQConfig : Config
    {
        public string Path;
        /// <summary>
        /// Binary unless a constructor argument says otherwise.
        /// </summary>
        public MsgFormatter Format = MsgFormatter.Binary;

        public MSMQConfig(string path, MsgFormatter format)
        {
            Path = path;
            Format = format;
        }
        public MSMQConfig() { }
    }

    public class WebserviceConfig : Config
    {
        public string Path;

        public WebserviceConfig(string path)
        {
            Path = path;
        }
        public WebserviceConfig() { }
    }
    /// <summary>
    /// An OMS endpoint: the inherited IP, port, attempts and reconnect flag, plus an OMS id and a
    /// keep-alive.
    /// </summary>
    public class OMSSessionConfig : TCPConfig
    {
        public int OMSID;
        public int KeepAliveTicks = 3000; // In milli seconds.
        public OMSSessionConfig(string ip, int port)
            : base(ip, port)
        {
        }
        public OMSSessionConfig() { }
    }
    /// <summary>
    /// TCP endpoint settings. IntervalBetweenAttempts defaults to 1000, and SBSKeepAlive stays 0
    /// unless the long constructor sets it.
    /// </summary>
    public class TCPConfig : Config
    {
        public int Attempts;
        public bool ReConnectOnDisconnect;
        public string IPAddress;
        public int Port;
        public int UDPPort;
        public FeedHandlerType DistributorType;
        public RemoteClientType ProfileType;
        public string MulticastIP;
        public string LocaIP;
        public int IntervalBetweenAttempts = 1000;
        public int SBSKeepAlive;

        public TCPConfig(string ip, int port)
        {
            IPAddress = ip;
            Port = port;
        }

        /// <summary>
        /// sbsKeepAlive is optional and defaults to 30000 when omitted.
        /// </summary>
        public TCPConfig(string ip, int port, int udpport, FeedHandlerType distributorType, RemoteClientType profileType, string receivedmulticastIp, string receivedLocalIp,int sbsKeepAlive=30000)
        {
            IPAddress = ip;
            Port = port;
            UDPPort = udpport;
            DistributorType = distributorType;
            ProfileType = profileType;
            MulticastIP = receivedmulticastIp;
            LocaIP = receivedLocalIp;
            SBSKeepAlive = sbsKeepAlive;

        }
        public TCPConfig() { }
    }
    /// <summary>
    /// Same fields as TCPConfig except SBSKeepAlive, but declared separately rather than derived
    /// from it, so changes to one class do not reach the other.
    /// </summary>
    public class TCPNewsConfig : Config
    {
        public int Attempts;
        public bool ReConnectOnDisconnect;
        public string IPAddress;
        public int Port;
        public int UDPPort;
        public FeedHandlerType DistributorType;
        public RemoteClientType ProfileType;
        public string MulticastIP;
        public string LocaIP;
        public int IntervalBetweenAttempts = 1000;
        public TCPNewsConfig(string ip, int port)
        {
            IPAddress = ip;
            Port = port;
        }

        public TCPNewsConfig(string ip, int port, int udpport, FeedHandlerType distributorType, RemoteClientType profileType, string receivedmulticastIp, string receivedLocalIp)
        {
            IPAddress = ip;
            Port = port;
            UDPPort = udpport;
            DistributorType = distributorType;
            ProfileType = profileType;
            MulticastIP = receivedmulticastIp;
            LocaIP = receivedLocalIp;
        }
        public TCPNewsConfig() { }
    }
    /// <summary>
    /// The single setting here decides the distributor's compression in AppConfig.SetNewValues:
    /// true disables it.
    /// </summary>
    public class InternalStoreConfig : Config
    {
        private bool m_TypeOfPacking;
        public bool TypeOfPacking
        {
            get { return m_TypeOfPacking; }
            set { m_TypeOfPacking = value; }
        }
        public InternalStoreConfig()
        {
        }


    }

    /// <summary>
    /// Database login plus the names of stored procedures. OMSSessionsConfigProcedure is the one
    /// ReadDBOMSConnectionInfo executes; TimeOut is passed to DBManager and defaults to 180.
    /// </summary>
    public class DBConfig : Config
    {
        public string DBServer;
        public string Database;
        public string UserId;
        public string Password;
        public string InstrumentsProcedure;
        public Int32 TimeOut = 180;
        public string BhavCopyProcedure = "stp_GetBhavCopy";
        public string OMSSessionsConfigProcedure = "stp_GetOMSClientConfiguration";
        public string RemoteAppDetailsProc = "stp_GetRemoteAppDetails";
        public string TimeGroupConfigProcedure = "stp_GetTimeGroupConfiguration";
        /// <summary>
        /// Comma-separated list kept as a single string.
        /// </summary>
        public string SegmentId = "1,2";

        public DBConfig(string server, string database, string userid, string password)
        {
            DBServer = server;
            Database = database;
            UserId = userid;
            Password = password;

            TimeOut = 180;
        }
        public DBConfig() { }
    }

    /// <summary>
    /// Distribution settings; the compression flags are overwritten in AppConfig.SetNewValues, and
    /// the OMS notify IP and port feed ReadSBSOMSConnectionInfo.
    /// </summary>
    public class DistributorConfig : Config
    {
        public bool TCPCompressData;
        public bool UDPCompressData;
        public string TCPLocalIp;
        public int TCPLocalPort;
        public string TCPIPToNotifyOMS;
        public int TCPPortToNotifyOMS;
        /// <summary>
        /// Initialized inline so AddUDPConnectionProfile works on a freshly constructed instance.
        /// </summary>
        public System.Collections.Generic.List<UDPConnectionProfile> UDPConnectionProfiles = new System.Collections.Generic.List<UDPConnectionProfile>();

        public void AddUDPConnectionProfile(UDPConnectionProfile profile)
        {
            UDPConnectionProfiles.Add(profile);
        }
        public DistributorConfig() { }
    }
    public class UDPConnectionProfile : Config
    {
        public string Name;
        public string IPAddress;
        public int Port;
        public string LocalIP;
        public string MulticastIP;
        public System.Collections.ArrayList IDs;

        /// <summary>
        /// Stores the ids list by reference, so later changes to the caller's list show up in the
        /// profile.
        /// </summary>
        public UDPConnectionProfile(string name, string ip, int port, string localIp, string multicastIp, System.Collections.ArrayList ids)
        {
            Name = name;
            IPAddress = ip;
            Port = port;
            LocalIP = localIp;
            MulticastIP = multicastIp;
            IDs = ids;
        }
        public UDPConnectionProfile() { }
    }
    /// <summary>
    /// Names an assembly, a type in it and a set of its fields, as seeded by
    /// WriteIntialConfigToXML.
    /// </summary>
    public class SimulatorConfig : Config
    {
        public string AssemblyName;
        public string[] FieldNames;
        public string TypeName;
        public SimulatorConfig() { }
    }
    /// <summary>
    /// Has no members of its own; SetNewValues fills it from MISDlls\TenantConfig.xml, separately
    /// from the main configuration file.
    /// </summary>
    public class TenantConfig : Config
    {
        public TenantConfig() { }
    }
}
