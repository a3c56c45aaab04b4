/*
 * Runs CloudEssentials and AppConfig's cloud mode against the in-process CloudStub. The static
 * Cloud class picks a free port, points the AWS SDK's metadata endpoint at the stub, starts it,
 * registers a MIS for tenant 7 and loads one configuration, so that CloudEssentials' first reading
 * goes to the stub. Each test then writes a cloud-mode configuration to a temp file and reads it
 * back. The assertions check what the read configuration took from the registry and what the stub
 * recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    /// <summary>
    /// One registry, logging and metadata stand-in for the whole run: CloudEssentials keeps the
    /// registry URL and the metadata it first reads for the life of the process.
    /// </summary>
    static class Cloud
    {
        /// <summary>
        /// Used both in the routes (MISAdd/7) and as the configuration's TenantID, so registry
        /// lookups for this tenant find the MIS registered in the static constructor.
        /// </summary>
        public const int Tenant = 7;
        public static readonly string URL;
        public static readonly CloudStub.CloudStub Stub;

        static Cloud()
        {
            // Binding to port 0 lets the OS choose a free port. The probe is stopped at once so
            // the stub can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            URL = "http://127.0.0.1:" + port + "/";
            // The AWS SDK reads this variable to locate the instance metadata service, so
            // EC2InstanceMetadata calls reach the stub. It is set before any configuration is
            // loaded.
            Environment.SetEnvironmentVariable("AWS_EC2_METADATA_SERVICE_ENDPOINT", URL);
            // The tests later expect this instance id and hostname in sInstanceId, sPublicDNSName
            // and the registered records.
            Stub = new CloudStub.CloudStub(port, "i-0feed", "feed-1.compute.example");
            Stub.Start();
            // The MIS registers its address, OMS and database for the tenant.
            Call("POST", "MISAdd/" + Tenant, "{'sIP':'127.0.0.21','sPort':1713,'sOMSIP':'127.0.0.22','sOMSPort':7777," +
                "'sDatabaseIP':'127.0.0.1','sDatabaseName':'FeedDatabase','sDatabaseId':'feed','sDatabasePass':'feed'}");
            // CloudEssentials reads the registry URL from AppConfig.Instance when first touched.
            Load(true);
        }

        public static string Call(string method, string route, string json)
        {
            using (var client = new WebClient())
            {
                // GET downloads the route; any other verb uploads the JSON body with that method.
                // A non-success answer from the stub surfaces as a WebException.
                return method == "GET" ? client.DownloadString(URL + route) : client.UploadString(URL + route, method, json);
            }
        }

        public static JObject Instance(string kind)
        {
            // Picks the one record of that kind whose IP is this machine's private address. Single
            // throws if none or more than one match.
            return JArray.Parse(Call("GET", "instances", null)).Cast<JObject>().Single(i => (string)i["Kind"] == kind && (string)i["IP"] == CloudEssentials.CloudEssentialsObj.PrivateIP_TCP);
        }

        /// <summary>
        /// Builds a cloud-mode configuration in code, writes it to a temp file and returns a new
        /// AppConfig read from that file. Each registry route is named as the stub names it,
        /// relative to CloudURL. psbs chooses the role and the local port: 8687 for a PSBS, 8688
        /// for an SBS.
        /// </summary>
        public static AppConfig Load(bool psbs, StartUpMode mode = StartUpMode.MIS)
        {
            var written = new AppConfig();
            written.Mode = mode;
            written.CloudMode = true;
            written.PSBS = psbs;
            written.CloudURL = URL;
            written.MISURL = "MISURL";
            written.PSBSURL = "PSBSURL";
            written.PSBSAdd = "PSBSAdd";
            written.SBSAdd = "SBSAdd";
            written.PSBSUpdateURL = "PSBSUpdate";
            written.SBSUpdateURL = "SBSUpdate";
            written.SBSmaxid = "SBSmaxid";
            written.PSBSkeepalive = "PSBSkeepalive";
            written.SBSkeepalive = "SBSkeepalive";
            written.PSBSCliConnDrop = "PSBSCliConnDrop";
            written.SBSCliConnDrop = "SBSCliConnDrop";
            written.PSBSScaleIN = "PSBSScaleIN";
            written.SBSScaleIN = "SBSScaleIN";
            written.SSBSMode = "SBS";
            written.TenantID = Tenant;
            written.AppInitInterval = 100;
            written.ReceiverConfig = new InfoReceiverConfig();
            written.ReceiverConfig.TCPConfiguration = new TCPConfig();
            // The registry's database settings are to replace the file's.
            written.ReceiverConfig.DatabaseConfiguration = new DBConfig("127.0.0.1", "NoSuchDb", "feed", "feed");
            written.StoreConfig = new InternalStoreConfig();
            written.DistributionConfig = new DistributorConfig();
            written.DistributionConfig.TCPLocalPort = psbs ? 8687 : 8688;
            // GetTempFileName creates an empty file with a unique name, which WriteXML then fills.
            string path = System.IO.Path.GetTempFileName();
            written.WriteXML(path);
            var config = new AppConfig();
            config.ReadXML(path);
            return config;
        }
    }

    public class CloudTests
    {
        public CloudTests()
        {
            // Touching Cloud.Stub runs the static constructor, so the stub is listening and the
            // MIS registered before any test body runs.
            Assert.NotNull(Cloud.Stub);
        }

        [Fact]
        public void PSBSTakesTheMISFromTheRegistryAndRegistersItself()
        {
            AppConfig config = Cloud.Load(true);

            string ownIp = CloudEssentials.CloudEssentialsObj.PrivateIP_TCP;
            Assert.Equal(ownIp, config.DistributionConfig.TCPLocalIp);
            Assert.Equal("127.0.0.21", config.ReceiverConfig.TCPConfiguration.IPAddress);
            Assert.Equal(1713, config.ReceiverConfig.TCPConfiguration.Port);
            var session = (OMSSessionConfig)Assert.Single(config.ReceiverConfig.OMSConfigurations);
            Assert.Equal("127.0.0.22:7777", session.IPAddress + ":" + session.Port);
            Assert.Equal("127.0.0.22", config.DistributionConfig.TCPIPToNotifyOMS);
            DBConfig db = config.ReceiverConfig.DatabaseConfiguration;
            // The file named NoSuchDb; seeing FeedDatabase shows that the registry's values
            // replaced the file's.
            Assert.Equal(new[] { "127.0.0.1", "FeedDatabase", "feed", "feed" }, new[] { db.DBServer, db.Database, db.UserId, db.Password });
            Assert.True(CloudEssentials.isPSBS);

            // The stub recorded the PSBS with the configured port and with the instance id and DNS
            // name that the metadata routes served.
            JObject registered = Cloud.Instance("PSBS");
            Assert.Equal(8687, (int)registered["Port"]);
            Assert.Equal("i-0feed", (string)registered["sInstanceId"]);
            Assert.Equal("feed-1.compute.example", (string)registered["sPublicDNS"]);
            Assert.Equal(ownIp, CloudEssentials.sRecvPublicIP);
        }

        [Fact]
        public void SBSTakesThePSBSFromTheRegistryAndRegistersItself()
        {
            // A PSBS is registered first because the stub's PSBSURL answers 404 until some PSBS
            // record has an id.
            Cloud.Load(true);
            AppConfig config = Cloud.Load(false);

            // The SBS connects to the PSBS recorded last, here this machine on 8687, and still
            // takes OMS and database from the MIS registration.
            Assert.Equal(CloudEssentials.CloudEssentialsObj.PrivateIP_TCP, config.ReceiverConfig.TCPConfiguration.IPAddress);
            Assert.Equal(8687, config.ReceiverConfig.TCPConfiguration.Port);
            var session = (OMSSessionConfig)Assert.Single(config.ReceiverConfig.OMSConfigurations);
            Assert.Equal("127.0.0.22:7777", session.IPAddress + ":" + session.Port);
            Assert.Equal("FeedDatabase", config.ReceiverConfig.DatabaseConfiguration.Database);

            JObject registered = Cloud.Instance("SBS");
            Assert.Equal(8688, (int)registered["Port"]);
            Assert.Equal("SBS", (string)registered["sMode"]);
            Assert.Equal(Cloud.Tenant.ToString(), (string)registered["Tenant"]);
        }

        [Fact]
        public void DBModeReadsTheOMSSessionsFromTheRegistrysDatabase()
        {
            ConfigTests.StoreOMSSessions();
            // Enable_MySQL is process-wide, so the finally block restores it even when the
            // assertion fails.
            Constants.ConstantsObj.Enable_MySQL = true;
            try
            {
                AppConfig config = Cloud.Load(true, StartUpMode.DBMode);
                Assert.Equal(new[] { "127.0.0.3", "127.0.0.4" },
                    config.ReceiverConfig.OMSConfigurations.Cast<OMSSessionConfig>().Select(s => s.IPAddress));
            }
            finally
            {
                Constants.ConstantsObj.Enable_MySQL = false;
            }
        }

        [Fact]
        public void ReportsConnectionsMaxIdKeepAliveAndScaleIn()
        {
            // isPSBS is set by hand below to choose whether an update lands on the PSBS or the SBS
            // record of this machine.
            Cloud.Load(false);
            CloudEssentials cloud = CloudEssentials.CloudEssentialsObj;
            Assert.Equal("i-0feed", CloudEssentials.sInstanceId);
            Assert.Equal("feed-1.compute.example", CloudEssentials.sPublicDNSName);

            CloudEssentials.isPSBS = false;
            CloudEssentials.UpdateNoOfConnection_Inc();
            CloudEssentials.UpdateNoOfConnection_Inc();
            // After two increments and one decrement, the value the stub stores as Connections
            // must equal NoOfConn_Inc.
            CloudEssentials.UpdateNoOfConnection_Dec();
            Assert.True(cloud.UpdateToServeMode_SBS());
            Assert.Equal(CloudEssentials.NoOfConn_Inc, (int)Cloud.Instance("SBS")["Connections"]);
            CloudEssentials.isPSBS = true;
            CloudEssentials.UpdateNoOfConnection_Inc();
            Assert.True(cloud.UpdateToServeMode_SBS());
            Assert.Equal(CloudEssentials.NoOfConn_Inc, (int)Cloud.Instance("PSBS")["Connections"]);

            CloudEssentials.UpdateNoOfConnection_Dec();
            Assert.True(cloud.ClientConnectionDropAt_SBS_PSBS());
            Assert.Equal(CloudEssentials.NoOfConn_Inc, (int)Cloud.Instance("SBS")["ConnectionsAfterDrop"]);

            cloud.GetnSetMaxIdforInstance();
            // The stub hands out ids with ++m_MaxId on every registration, so after the Load above
            // the highest id is the SBS record's own id.
            Assert.Equal((int)Cloud.Instance("SBS")["ID"], CloudEssentials.sbsmaxid);

            int sbs = Constants.ConstantsObj.SBS_SET_SERVICE_IP;
            cloud.UpdateKeepAlive(sbs);
            cloud.GetInstanceAliveDetails(sbs);
            // Before any Mark, the stub answers null to keepalive and scale-in, so isTobeKilled
            // stays false.
            Assert.False(CloudEssentials.isTobeKilled);
            Assert.NotNull((string)Cloud.Instance("SBS")["LastAlive"]);

            // Mark flags every record with this IP, PSBS and SBS alike. The next keepalive or
            // scale-in then answers that record's details, and each call is expected to set
            // isTobeKilled.
            Cloud.Call("POST", "Mark", "{'IP':'" + CloudEssentials.sRecvPublicIP + "'}");
            try
            {
                cloud.UpdateKeepAlive(sbs);
                Assert.True(CloudEssentials.isTobeKilled);
                CloudEssentials.isTobeKilled = false;
                cloud.GetInstanceAliveDetails(Constants.ConstantsObj.PSBS_SET_SERVICE_IP);
                Assert.True(CloudEssentials.isTobeKilled);
            }
            finally
            {
                // isTobeKilled is static, so it is reset whatever the outcome, before other tests
                // read it.
                CloudEssentials.isTobeKilled = false;
            }
        }

        [Fact]
        public void RegistryDownReportsFalseAndDoesNotThrow()
        {
            Cloud.Load(false);
            CloudEssentials cloud = CloudEssentials.CloudEssentialsObj;
            CloudEssentials.isPSBS = false;
            // With the listener closed every call fails to connect. Each method is expected to
            // report false or an empty string and not throw.
            Cloud.Stub.Stop();
            try
            {
                Assert.False(cloud.UpdateToServeMode_SBS());
                CloudEssentials.isPSBS = true;
                Assert.False(cloud.UpdateToServeMode_SBS());
                CloudEssentials.isPSBS = false;
                Assert.False(cloud.ClientConnectionDropAt_SBS_PSBS());
                Assert.Equal("", cloud.GetIPPortFromWebServive(Constants.ConstantsObj.SBS_GET_PSBS_IP));
                cloud.SetIPPortToWebServive(Constants.ConstantsObj.SBS_SET_SERVICE_IP, "127.0.0.1");
                cloud.GetnSetMaxIdforInstance();
                cloud.UpdateKeepAlive(Constants.ConstantsObj.SBS_SET_SERVICE_IP);
                Assert.False(CloudEssentials.isTobeKilled);
            }
            finally
            {
                // Start opens a new listener on the same port, so later tests reach the stub
                // again.
                Cloud.Stub.Start();
            }
        }

        [Fact]
        public void JsonHelpers()
        {
            CloudEssentials cloud = CloudEssentials.CloudEssentialsObj;
            // IP and Port are joined with a comma, while sPublicDNS is kept aside in
            // sPublicDNSName_Recv.
            Assert.Equal("127.0.0.9,9000", cloud.DeserializeJSONToString("{'IP':'127.0.0.9','Port':9000,'sPublicDNS':'peer.example'}"));
            Assert.Equal("peer.example", cloud.sPublicDNSName_Recv);
            // The eight server fields come back joined by '|' in a fixed order. Input that is not
            // JSON gives an empty string.
            Assert.Equal("127.0.0.1|1|127.0.0.2|2|127.0.0.3|db|id|pass", cloud.DeserializeServerDetails(
                "{'sIP':'127.0.0.1','sPort':1,'sOMSIP':'127.0.0.2','sOMSPort':2,'sDatabaseIP':'127.0.0.3','sDatabaseName':'db','sDatabaseId':'id','sDatabasePass':'pass'}"));
            Assert.Equal("", cloud.DeserializeServerDetails("not json"));
            JObject psbs = JObject.Parse(cloud.SerializeStringToJSON("127.0.0.4", 8687, Constants.ConstantsObj.PSBS_SET_SERVICE_IP));
            Assert.Equal("127.0.0.4", (string)psbs["IP"]);
            Assert.Equal(CloudEssentials.sInstanceId, (string)psbs["sInstanceId"]);
            Assert.Equal("", cloud.SerializeStringToJSON("127.0.0.4", 8687, -1));
        }

        [Fact]
        public void LogEntryReachesTheLoggingService()
        {
            AppConfig config = Cloud.Load(true);
            string oldUrl = Constants.ConstantsObj.LoggerServiceURL;
            var errors = new List<Exception>();
            // The test expects logging failures to reach this handler rather than be thrown.
            ExceptionMgr.RegisterErrorHandler(e => errors.Add(e));
            try
            {
                // Pointing the service at the stub's root lands the entry on the stub's log route,
                // as the GET below shows.
                Constants.ConstantsObj.LoggerServiceURL = Cloud.URL.TrimEnd('/');
                Methods.sendToLoggerService("7", "INFO", new { text = "feed started" }, "key-1");
                JObject entry = (JObject)JArray.Parse(Cloud.Call("GET", "log", null)).Last;
                Assert.Equal("7", (string)entry["tenant"]);
                Assert.Equal("INFO", (string)entry["type"]);
                Assert.Equal("feed started", (string)entry["payload"]["text"]);
                Assert.Equal("key-1", (string)entry["elasticKey"]);
                // The entry's source is the distribution side's IP and port of the loaded
                // configuration, 8687 for a PSBS.
                Assert.Equal(config.DistributionConfig.TCPLocalIp, (string)entry["source"]["ipAddress"]);
                Assert.Equal(8687, (int)entry["source"]["port"]);
                Assert.Empty(errors);

                // The stub answers 404 to an unknown route, which must reach the handler as
                // exactly one WebException.
                Constants.ConstantsObj.LoggerServiceURL = Cloud.URL + "missing/";
                Methods.sendToLoggerService("7", "INFO", "lost", "key-2");
                Assert.IsType<WebException>(Assert.Single(errors));
            }
            finally
            {
                Constants.ConstantsObj.LoggerServiceURL = oldUrl;
            }
        }
    }
}
