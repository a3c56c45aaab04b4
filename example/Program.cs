/*
 * Runs the configuration round trip a service makes at start and prints a summary of what was
 * read: receiver address, database, distribution port, UDP profiles and OMS session count.
 */
using System;
using System.IO;
using RENBEMEX.Common;

namespace ConfigExample
{
    /// <summary>
    /// Writes the initial configuration into MISDlls, loads it back as a service does at start,
    /// and prints what it read; the library prints its notices itself.
    /// </summary>
    class Program
    {
        static void Main()
        {
            // The folder has to exist before the write. CreateDirectory does nothing when it is
            // already there, so the example can run repeatedly.
            Directory.CreateDirectory(Path.Combine(Environment.CurrentDirectory, "MISDlls"));

            new AppConfig().WriteIntialConfigToXML();
            // A separate instance reads the file, so everything printed comes from the file and
            // not from the fields of the instance that wrote it.
            var config = new AppConfig();
            config.ReadXML(Environment.CurrentDirectory + "\\MISDlls\\Config.xml");

            TCPConfig receiver = config.ReceiverConfig.TCPConfiguration;
            Console.WriteLine("mode: " + config.Mode);
            Console.WriteLine("receiver: " + receiver.IPAddress + ":" + receiver.Port + " (udp " + receiver.UDPPort + ", " + receiver.Attempts + " attempts)");
            Console.WriteLine("database: " + config.ReceiverConfig.DatabaseConfiguration.DBServer + "/" + config.ReceiverConfig.DatabaseConfiguration.Database);
            Console.WriteLine("distribution port: " + config.DistributionConfig.TCPLocalPort + ", compressed: " + config.DistributionConfig.TCPCompressData);
            foreach (UDPConnectionProfile profile in config.DistributionConfig.UDPConnectionProfiles)
            {
                Console.WriteLine("udp profile: " + profile.Name + " " + profile.IPAddress + ":" + profile.Port + " multicast " + profile.MulticastIP);
            }
            Console.WriteLine("OMS sessions: " + config.ReceiverConfig.OMSConfigurations.Count);
        }
    }
}
