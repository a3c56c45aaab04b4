/*
 * Checks what loading an XML configuration derives: the OMS session list in SBS and database
 * modes, the compression flags from the packing choice, the optional tenant file, the default
 * file, and how an unreachable database is reported. Each test writes a config with Written and
 * reads it back into a new AppConfig through Load, inside a fresh temporary working directory.
 * Notifier or ExceptionMgr is watched for side output. The database tests need the loopback MySQL
 * schema and switch Enable_MySQL on; Dispose turns it off again and restores the working
 * directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MySqlConnector;
using Xunit;

namespace RENBEMEX.Common.Tests
{
    public class ConfigTests : IDisposable
    {
        // The database, user and schema that .ci/run sets up on loopback.
        const string DBServer = "127.0.0.1", DBName = "FeedDatabase", DBUser = "feed", DBPassword = "feed";

        /// <summary>
        /// Saved at construction so Dispose can return the process to it. The current directory is
        /// process-wide, so without this, other tests would run inside this test's temporary
        /// folder.
        /// </summary>
        readonly string m_OldDirectory = Environment.CurrentDirectory;
        readonly string m_Directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public ConfigTests()
        {
            // The default and tenant files are found under MISDlls of the working directory, so
            // that folder is made before moving into it.
            Directory.CreateDirectory(Path.Combine(m_Directory, "MISDlls"));
            // The logger opens its file in the directory current when it is first used, which the
            // other tests read: open it before moving.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Logger).TypeHandle);
            Environment.CurrentDirectory = m_Directory;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_OldDirectory;
            Constants.ConstantsObj.Enable_MySQL = false;
        }

        string MISDlls(string name)
        {
            return Path.Combine(m_Directory, "MISDlls", name);
        }

        static AppConfig Written(StartUpMode mode, bool packing)
        {
            var config = new AppConfig();
            config.Mode = mode;
            config.ReceiverConfig = new InfoReceiverConfig();
            config.ReceiverConfig.DatabaseConfiguration = new DBConfig(DBServer, DBName, DBUser, DBPassword);
            config.StoreConfig = new InternalStoreConfig();
            config.StoreConfig.TypeOfPacking = packing;
            config.DistributionConfig = new DistributorConfig();
            config.DistributionConfig.TCPIPToNotifyOMS = "127.0.0.5";
            config.DistributionConfig.TCPPortToNotifyOMS = 7001;
            return config;
        }

        /// <summary>
        /// Writes the config, then reads it into a new object, so every derived field comes from
        /// ReadXML rather than from the written instance.
        /// </summary>
        AppConfig Load(AppConfig written)
        {
            written.WriteXML(MISDlls("Config.xml"));
            var config = new AppConfig();
            config.ReadXML(MISDlls("Config.xml"));
            return config;
        }

        static List<string> Notices(Action action)
        {
            var notices = new List<string>();
            // Messages are trimmed so tests can match on their endings. The handler is removed in
            // finally because the event is static and would otherwise keep filling this list.
            NotificationEventHandler handler = (sender, e) => notices.Add(e.Message.Trim());
            Notifier.Notification += handler;
            try { action(); }
            finally { Notifier.Notification -= handler; }
            return notices;
        }

        [Fact]
        public void SBSModeTakesTheOMSSessionFromTheDistribution()
        {
            AppConfig config = null;
            List<string> notices = Notices(() => config = Load(Written(StartUpMode.SBS, true)));

            Assert.Same(config, AppConfig.Instance);
            // In SBS mode the single OMS session is built from the distribution's notify address
            // and port, with 10 attempts. Packing turns both compression flags off.
            var session = (OMSSessionConfig)Assert.Single(config.ReceiverConfig.OMSConfigurations);
            Assert.Equal("127.0.0.5", session.IPAddress);
            Assert.Equal(7001, session.Port);
            Assert.Equal(10, session.Attempts);
            Assert.False(config.DistributionConfig.TCPCompressData);
            Assert.False(config.DistributionConfig.UDPCompressData);
            // No TenantConfig.xml exists in the new folder, so the tenant stays null and a notice
            // ending in the not-found message is raised.
            Assert.Null(config.TenantConfig);
            Assert.Contains(notices, n => n.EndsWith(" Tenant Config not found."));

            // The session list is built at each load, so a loaded configuration saves and loads again.
            config.WriteXML(MISDlls("Saved.xml"));
            new AppConfig().ReadXML(MISDlls("Saved.xml"));
            Assert.Equal(7001, ((OMSSessionConfig)Assert.Single(AppConfig.Instance.ReceiverConfig.OMSConfigurations)).Port);
        }

        [Fact]
        public void UnpackedStoreCompressesAndTheTenantConfigIsRead()
        {
            // With a tenant file present and packing off, loading reads the tenant and turns both
            // compression flags on.
            new TenantConfig().WriteXML(MISDlls("TenantConfig.xml"));
            AppConfig config = null;
            List<string> notices = Notices(() => config = Load(Written(StartUpMode.SBS, false)));

            Assert.True(config.DistributionConfig.TCPCompressData);
            Assert.True(config.DistributionConfig.UDPCompressData);
            Assert.NotNull(config.TenantConfig);
            Assert.DoesNotContain(notices, n => n.EndsWith("Tenant Config not found."));
        }

        [Fact]
        public void InitialConfigIsWrittenOnceAndReadsBack()
        {
            // Writes the default configuration to MISDlls/Config.xml under the working directory;
            // the asserts below pin its default values.
            new AppConfig().WriteIntialConfigToXML();
            string path = MISDlls("Config.xml");
            string written = System.IO.File.ReadAllText(path);

            var config = new AppConfig();
            config.ReadXML(path);
            Assert.Equal(1713, config.ReceiverConfig.TCPConfiguration.Port);
            Assert.Equal(10, config.ReceiverConfig.TCPConfiguration.Attempts);
            Assert.Equal(new[] { "OpenPrice", "ClosePrice" }, config.ReceiverConfig.SimulationConfig.FieldNames);
            Assert.Equal("FeedDatabase", config.ReceiverConfig.DatabaseConfiguration.Database);
            Assert.Equal(8687, config.DistributionConfig.TCPLocalPort);
            UDPConnectionProfile profile = Assert.Single(config.DistributionConfig.UDPConnectionProfiles);
            Assert.Equal("UDP1", profile.Name);
            Assert.Equal(9000, profile.Port);
            Assert.Equal("239.255.255.255", profile.MulticastIP);
            Assert.Equal(new object[] { 12 }, profile.IDs.ToArray());
            Assert.Equal(MsgFormatter.Binary, config.RecoveryConfig.Format);
            Assert.Equal("http://172.25.101.130/webservice12/SBSNetNetWebService.asmx", config.WebSeviceConfig.Path);

            // A second call must leave an existing file alone, so the appended marker survives
            // byte for byte.
            System.IO.File.AppendAllText(path, "<!-- edited -->");
            new AppConfig().WriteIntialConfigToXML();
            Assert.Equal(written + "<!-- edited -->", System.IO.File.ReadAllText(path));
        }

        public class NamedTenant : TenantConfig
        {
            public string Name;
            /// <summary>
            /// ReadTenantXML hands the freshly read object to SetNewValues, so a subclass copies
            /// its own fields from it into this instance.
            /// </summary>
            protected override void SetNewValues(Config tempConfig) { Name = ((NamedTenant)tempConfig).Name; }
        }

        [Fact]
        public void TenantXmlIsReadAndOtherFilesAreRefused()
        {
            new TenantConfig().WriteXML(MISDlls("TenantConfig.xml"));
            new TenantConfig().ReadTenantXML(MISDlls("TenantConfig.xml"));
            new NamedTenant { Name = "Desk" }.WriteXML(MISDlls("Named.xml"));
            var named = new NamedTenant();
            named.ReadTenantXML(MISDlls("Named.xml"));
            Assert.Equal("Desk", named.Name);
            new DBConfig().WriteXML(MISDlls("Other.xml"));
            // A file that holds a different config type is refused with InvalidOperationException
            // instead of being applied.
            Assert.Throws<InvalidOperationException>(() => new TenantConfig().ReadTenantXML(MISDlls("Other.xml")));
        }

        /// <summary>Two OMS sessions in the loopback database, the only rows of the table.</summary>
        internal static void StoreOMSSessions()
        {
            // Uses the same server, schema and account that the written configs point at, so
            // DB-mode loads read these rows.
            var builder = new MySqlConnectionStringBuilder { Server = DBServer, Database = DBName, UserID = DBUser, Password = DBPassword };
            using (var connection = new MySqlConnection(builder.ConnectionString))
            {
                connection.Open();
                // Clears the table first so that exactly these two rows exist. Each row is in
                // column order OMS id, address, port, attempts, keep-alive ticks, reconnect flag,
                // matching how the DB-mode test reads them back.
                new MySqlCommand("DELETE FROM OMSClientConfiguration; INSERT INTO OMSClientConfiguration VALUES " +
                    "(3, '127.0.0.3', 7003, 5, 2000, TRUE), (4, '127.0.0.4', 7004, 6, 4000, FALSE)", connection).ExecuteNonQuery();
            }
        }

        [Fact]
        public void DBModeReadsTheOMSSessionsFromTheDatabase()
        {
            StoreOMSSessions();
            Constants.ConstantsObj.Enable_MySQL = true;

            AppConfig config = Load(Written(StartUpMode.DBMode, true));

            // Sessions keep table order, and the first one is also exposed as OMSConfiguration.
            Assert.Equal(2, config.ReceiverConfig.OMSConfigurations.Count);
            var first = (OMSSessionConfig)config.ReceiverConfig.OMSConfigurations[0];
            var second = (OMSSessionConfig)config.ReceiverConfig.OMSConfigurations[1];
            Assert.Same(first, config.ReceiverConfig.OMSConfiguration);
            Assert.Equal(new object[] { "127.0.0.3", 7003, 5, 2000, true, 3 },
                new object[] { first.IPAddress, first.Port, first.Attempts, first.KeepAliveTicks, first.ReConnectOnDisconnect, first.OMSID });
            Assert.Equal(new object[] { "127.0.0.4", 7004, 6, 4000, false, 4 },
                new object[] { second.IPAddress, second.Port, second.Attempts, second.KeepAliveTicks, second.ReConnectOnDisconnect, second.OMSID });
        }

        [Fact]
        public void UnreachableDatabaseIsPublished()
        {
            var errors = new List<Exception>();
            ExceptionMgr.RegisterErrorHandler(e => errors.Add(e));
            Constants.ConstantsObj.Enable_MySQL = true;
            AppConfig written = Written(StartUpMode.DBMode, true);
            // The server is moved to a loopback address with no database, so the load must fail to
            // connect.
            written.ReceiverConfig.DatabaseConfiguration.DBServer = "127.0.0.2";

            AppConfig config = Load(written);

            // The failure does not escape ReadXML: the session list is left empty, and exactly one
            // MySqlException reaches the registered error handler.
            Assert.Empty(config.ReceiverConfig.OMSConfigurations);
            Assert.IsType<MySqlException>(Assert.Single(errors));
        }
    }
}
