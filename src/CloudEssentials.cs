/*
 * Registers this server instance with a cloud web service and keeps it informed, and turns the
 * service's JSON replies into strings and flags. The shared instance CloudEssentialsObj first
 * finds the machine's IPv4 addresses, then posts its address and port; the reply body is kept in
 * sRecvPublicIP. After that it sends connection-count updates, keep-alives and drop notices, each
 * as a JSON POST to a config-built URL under a base URL read once at type load. Keep-alive and
 * scale-in replies can set the static isTobeKilled flag. Failures are mostly reported through
 * Notifier and turned into empty strings or false rather than thrown.
 */
using Amazon.Auth.AccessControlPolicy;
using Amazon.Util;
using AWSMetaData;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Security.Policy;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;

namespace RENBEMEX.Common
{
    public class CloudEssentials
    {
        /// <summary>
        /// Shared instance that callers use, so instance state such as PrivateIP_TCP and
        /// PublicIP_TCP is filled once and seen by every later call.
        /// </summary>
        public static CloudEssentials CloudEssentialsObj = new CloudEssentials();
        /// <summary>
        /// Read once when the type is first used, so later changes to AppConfig.Instance.CloudURL
        /// are not seen by this class.
        /// </summary>
        static string URL = AppConfig.Instance.CloudURL;
        public string psbsIP = "";
        public string PrivateIP_TCP = "";
        public string PublicIP_TCP = "";
        /// <summary>
        /// Id last received from the max-id endpoint; it is sent in the scale-in request and added
        /// to log messages.
        /// </summary>
        public static int sbsmaxid = 0;
        /// <summary>
        /// Net count of live client connections, raised and lowered only through the Interlocked
        /// helpers below, and sent to the service as the port field.
        /// </summary>
        public static int NoOfConn_Inc = 0;
        public static int NoOfConn_Dec = 0;
        public static bool isPSBS = false;
        /// <summary>
        /// Once set by a keep-alive or scale-in reply, it is never cleared in this class;
        /// UpdateKeepAlive then stops reading reply bodies.
        /// </summary>
        public static bool isTobeKilled = false;
        public int nTotal_Conn = 0;
        public static string sPublicDNSName;
        public string sPublicDNSName_Recv = "";
        public static string sInstanceId;
        /// <summary>
        /// Raw reply body from registration; UpdateKeepAlive compares it with the IP in a deletion
        /// notice to decide whether this instance is the one to stop.
        /// </summary>
        public static string sRecvPublicIP;
        /// <summary>
        /// Serializes connection-increase posts from UpdateToServeMode_PSBS and
        /// UpdateToServeMode_SBS so count updates reach the service one at a time.
        /// </summary>
        private object objlock_conn = new object();
        /// <summary>
        /// Separate lock for drop notices, so a drop report can run at the same time as an increase
        /// report.
        /// </summary>
        private object objlock_disconn = new object();

        /// <summary>
        /// Runs once before first use; static field initializers, including CloudEssentialsObj and
        /// URL, run before this body.
        /// </summary>
        static CloudEssentials()
        {
            // Raises the per-host limit on concurrent HttpWebRequest connections for the whole
            // process, which affects every web call made here.
            System.Net.ServicePointManager.DefaultConnectionLimit = 1600;
            // If either metadata lookup throws, the instance id falls back to a placeholder; the
            // DNS name stays null if its lookup threw, and the check below covers that.
            try
            {
                sPublicDNSName = AWSMetaData.InstanceMetaData.GetPublicDNSName();
                sInstanceId = EC2InstanceMetadata.InstanceId.ToString();
            }
            catch (Exception)
            {

                sInstanceId = "Instance-ID";
            }
            // A null DNS name would be serialized as null in every registration payload, so a
            // fixed placeholder is used instead.
            if (sPublicDNSName == null)
            {
                sPublicDNSName = "public-host";
            }
        }

        /// <summary>
        /// Must run before registration and count updates, since they send PrivateIP_TCP and
        /// PublicIP_TCP, which are empty strings until this fills them.
        /// </summary>
        public string GetInstanceLocalIP()
        {
            var host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (var ip in host.AddressList)
            {
                // IPv6 entries are skipped; only IPv4 addresses are considered.
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    if (PrivateIP_TCP == "")
                    {
                        PrivateIP_TCP = ip.ToString();
                    }
                    PublicIP_TCP = ip.ToString();
                }
            }
            return PrivateIP_TCP;
        }

        /// <summary>
        /// Returns the service's server details as a pipe-joined string, or an empty string when
        /// the request or parsing fails.
        /// </summary>
        public string GetIPPortFromWebServive(int nTable)
        {
            string sGetUrl = "";
            string ipport = "";
            try
            {
                // nTable picks the endpoint; if it matches neither constant, the request goes to
                // the base URL plus only the tenant suffix.
                if (nTable == Constants.ConstantsObj.PSBS_GET_MIS_IP)
                {
                    sGetUrl = URL + AppConfig.Instance.MISURL;
                }
                else if (nTable == Constants.ConstantsObj.SBS_GET_PSBS_IP)
                {
                    sGetUrl = URL + AppConfig.Instance.PSBSURL;
                }
                sGetUrl += "/" + AppConfig.Instance.TenantID;
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(sGetUrl);
                HttpWebResponse IpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (IpWebResponse == null)
                {
                    return ipport;
                }
                using (StreamReader streamReader = new StreamReader(IpWebResponse.GetResponseStream()))
                {
                    // DeserializeServerDetails logs its own failures and yields an empty string,
                    // so an unreadable body gives the same result as a failed request.
                    ipport = DeserializeServerDetails(streamReader.ReadToEnd());
                }
                IpWebResponse.Close();
                return ipport;
            }
            catch (Exception ex)
            {
                Notifier.Notify("catch " + ex.StackTrace.ToString() + "   IP and Port Not found.");
                return ipport;
            }
        }

        /// <summary>
        /// Registers this instance's private IP and configured TCP port; call after
        /// GetInstanceLocalIP so the IP is not empty.
        /// </summary>
        public void SetIPPortToWebServive(int nTable, string sIP)
        {
            string sPostUrl = "";
            string sIPPort = "";
            try
            {
                // The PSBS and SBS cases use different serializers and payload types, and only the
                // SBS URL carries the tenant suffix; any other nTable posts an empty body to the
                // base URL.
                if (nTable == Constants.ConstantsObj.PSBS_SET_SERVICE_IP)
                {
                    sIPPort = SerializeStringToJSON(this.PrivateIP_TCP, AppConfig.Instance.DistributionConfig.TCPLocalPort, Constants.ConstantsObj.PSBS_SET_SERVICE_IP);
                    sPostUrl = URL + AppConfig.Instance.PSBSAdd;
                }
                else if (nTable == Constants.ConstantsObj.SBS_SET_SERVICE_IP)
                {
                    sIPPort = SerializeStringToJSONSSBS(this.PrivateIP_TCP, AppConfig.Instance.DistributionConfig.TCPLocalPort, Constants.ConstantsObj.SBS_SET_SERVICE_IP);
                    sPostUrl = URL + AppConfig.Instance.SBSAdd + "/" + AppConfig.Instance.TenantID;
                }

                byte[] dataBytes = Encoding.UTF8.GetBytes(sIPPort);
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(sPostUrl);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                // ContentLength is the UTF-8 byte count, not the character count, so non-ASCII
                // payloads are still framed correctly.
                httpWebRequest.ContentLength = dataBytes.Length;
                httpWebRequest.KeepAlive = true;
                Stream postStream = httpWebRequest.GetRequestStream();
                postStream.Write(dataBytes, 0, dataBytes.Length);
                postStream.Close();
                HttpWebResponse ipWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (ipWebResponse == null)
                {
                    return;
                }
                using (StreamReader streamReader = new StreamReader(ipWebResponse.GetResponseStream()))
                {
                    // The whole reply body is stored unparsed; UpdateKeepAlive later matches
                    // deletion notices against this exact text.
                    sRecvPublicIP = streamReader.ReadToEnd();
                }
                ipWebResponse.Close();             
            }
            catch (Exception ex)
            {
                Notifier.Notify("catch " + ex.StackTrace.ToString() + "   IP and Port could not be set at WEB.");
            }
        }

        /// <summary>
        /// Builds the registration JSON with the static DNS name and instance id; an nTable
        /// matching neither constant, or a serialization error, yields an empty string.
        /// </summary>
        public string SerializeStringToJSON(string sIP, int nPort, int nTable, bool update = false)
        {
            string strJSON = "";
            try
            {
                if (nTable == Constants.ConstantsObj.PSBS_SET_SERVICE_IP)
                {
                    PSBSDetails psbsDetails = new PSBSDetails();
                    psbsDetails.Port = nPort;
                    psbsDetails.IP = sIP;
                    psbsDetails.sPublicDNS = sPublicDNSName;
                    psbsDetails.sInstanceId = sInstanceId;
                    strJSON = JsonConvert.SerializeObject(psbsDetails);
                }
                else if(nTable == Constants.ConstantsObj.SBS_SET_SERVICE_IP)
                {
                    SBSDetails sbsDetails = new SBSDetails();
                    sbsDetails.Port = nPort;
                    sbsDetails.IP = sIP;
                    sbsDetails.sPublicDNS = sPublicDNSName;
                    sbsDetails.sInstanceId = sInstanceId;
                    strJSON = JsonConvert.SerializeObject(sbsDetails);
                }
                return strJSON;
            }
            catch (Exception ex)
            {
                return strJSON;
            }

        }

        /// <summary>
        /// Same as SerializeStringToJSON for PSBS, but the SBS case uses SSBSDetails, which also
        /// carries the configured mode and the tenant id.
        /// </summary>
        public string SerializeStringToJSONSSBS(string sIP, int nPort, int nTable, bool update = false)
        {
            string strJSON = "";
            try
            {
                if (nTable == Constants.ConstantsObj.PSBS_SET_SERVICE_IP)
                {
                    PSBSDetails psbsDetails = new PSBSDetails();
                    psbsDetails.Port = nPort;
                    psbsDetails.IP = sIP;
                    psbsDetails.sPublicDNS = sPublicDNSName;
                    psbsDetails.sInstanceId = sInstanceId;
                    strJSON = JsonConvert.SerializeObject(psbsDetails);
                }
                else if(nTable == Constants.ConstantsObj.SBS_SET_SERVICE_IP)
                {
                    SSBSDetails sbsDetails = new SSBSDetails();
                    sbsDetails.sMode = AppConfig.Instance.SSBSMode;
                    sbsDetails.nPort = nPort;
                    sbsDetails.sIP = sIP;
                    sbsDetails.sPublicDNS = sPublicDNSName;
                    sbsDetails.sInstanceId = sInstanceId;
                    sbsDetails.nTenantID = AppConfig.Instance.TenantID;
                    strJSON = JsonConvert.SerializeObject(sbsDetails);
                }
                return strJSON;
            }
            catch (Exception ex)
            {
                return strJSON;
            }

        }


        public string DeserializeServerDetails(string sJSON)
        {
            string strJSON = "";
            try
            {
               
                // An empty or null body deserializes to null, so the next line throws, and the
                // catch logs it and returns an empty string.
                ServerDetails details = JsonConvert.DeserializeObject<ServerDetails>(sJSON);
               
                // Callers split on '|' by position, so the field order here must not change.
                strJSON = details.sIP + "|" + details.sPort + "|" + details.sOMSIP + "|" + details.sOMSPort +"|" + details.sDatabaseIP + "|" + details.sDatabaseName + "|" + details.sDatabaseId + "|" + details.sDatabasePass;

                return strJSON;
            }
            catch (Exception ex)
            {
                Notifier.Notify("catch " + ex.StackTrace.ToString() + "   Server details could not be read.");
                return strJSON;
            }

        }


        /// <summary>
        /// Returns "IP,Port" separated by a comma rather than a pipe, and as a side effect stores
        /// the received public DNS name on this instance.
        /// </summary>
        public string DeserializeJSONToString(string sJSON)
        {
            string strJSON = "";
            try
            {
                SBSDetails sbsResponse = JsonConvert.DeserializeObject<SBSDetails>(sJSON);
                strJSON = sbsResponse.IP + "," + sbsResponse.Port;
                sPublicDNSName_Recv = sbsResponse.sPublicDNS;
                return strJSON;
            }
            catch (Exception ex)
            {
                return strJSON;
            }

        }

        /// <summary>
        /// Reports the current connection count for the PSBS role; the count goes in the Port field
        /// and ConCount is always sent as zero.
        /// </summary>
        public bool UpdateToServeMode_PSBS()
        {
            lock (objlock_conn)
            {
            string sPostUrl = URL + AppConfig.Instance.PSBSUpdateURL;
            try
            {
                PSBSDetails psbsDetails = new PSBSDetails();
                psbsDetails.Port = NoOfConn_Inc;
                // Uses the last IPv4 address found by GetInstanceLocalIP, not the private one used
                // at registration.
                psbsDetails.IP = this.PublicIP_TCP;
                psbsDetails.ConCount = 0;
                string sIPPort = JsonConvert.SerializeObject(psbsDetails);
                byte[] dataBytes = Encoding.UTF8.GetBytes(sIPPort);
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(sPostUrl);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.ContentLength = dataBytes.Length;
                httpWebRequest.KeepAlive = true;
                // APICallInterval is used as the request timeout in milliseconds only when
                // positive; otherwise HttpWebRequest's default timeout applies.
                if (AppConfig.Instance.APICallInterval > 0)
                {
                    httpWebRequest.Timeout = AppConfig.Instance.APICallInterval;
                }
                Stream postStream = httpWebRequest.GetRequestStream();
                postStream.Write(dataBytes, 0, dataBytes.Length);
                postStream.Flush();
                postStream.Close();
                HttpWebResponse ipWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (ipWebResponse == null)
                {
                    return false;
                }

                    // Only a status description of exactly "OK" counts as success; anything else
                    // is logged with sbsmaxid and returns false.
                    if(ipWebResponse.StatusDescription != "OK")
                    {
                        Notifier.Notify("Connection count_increase not updated in Webservice for (PSBS) : " + sbsmaxid);
                        ipWebResponse.Close();
                        return false;
                    }

                    ipWebResponse.Close();
            }
            catch (Exception ex)
            {
                // Timeouts and non-success HTTP statuses raised as exceptions by GetResponse end
                // here and also return false.
                Notifier.Notify("catch " + ex.StackTrace.ToString() + "   UpdateToServeMode_PSBS Not done.");
                return false;
            }
            }
            return true;
        }

        /// <summary>
        /// Interlocked keeps the counter correct when connection threads change it at the same
        /// time.
        /// </summary>
        public static void UpdateNoOfConnection_Inc()
        {
            Interlocked.Increment(ref NoOfConn_Inc);
        }

        /// <summary>
        /// Lowers the same NoOfConn_Inc counter that UpdateNoOfConnection_Inc raises, so the value
        /// sent to the service is a net count.
        /// </summary>
        public static void UpdateNoOfConnection_Dec()
        {
            Interlocked.Decrement(ref NoOfConn_Inc);
        }

        /// <summary>
        /// With isPSBS set, control passes to the PSBS version before this lock is taken; that
        /// method takes the same lock itself.
        /// </summary>
        public bool UpdateToServeMode_SBS()
        {
            if (isPSBS)
            {
                return this.UpdateToServeMode_PSBS();
            }
            lock (objlock_conn)
            {
                // SBS updates go to a tenant-specific URL, unlike the PSBS update URL.
                string sPostUrl = URL + AppConfig.Instance.SBSUpdateURL + "/" + AppConfig.Instance.TenantID;
                try
                {
                    SSBSDetails ssbsDetails = new SSBSDetails();
                    ssbsDetails.sMode = AppConfig.Instance.SSBSMode;
                    // As in the PSBS case, the connection count travels in the port field.
                    ssbsDetails.nPort = NoOfConn_Inc;
                    ssbsDetails.sIP = this.PublicIP_TCP;
                    string sIPPort = JsonConvert.SerializeObject(ssbsDetails);
                    byte[] dataBytes = Encoding.UTF8.GetBytes(sIPPort);
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(sPostUrl);
                    httpWebRequest.Method = "POST";
                    httpWebRequest.ContentType = "application/json";
                    httpWebRequest.ContentLength = dataBytes.Length;
                    httpWebRequest.KeepAlive = true;
                    if (AppConfig.Instance.APICallInterval > 0)
                    {
                        httpWebRequest.Timeout = AppConfig.Instance.APICallInterval;
                    }
                    Stream postStream = httpWebRequest.GetRequestStream();
                    postStream.Write(dataBytes, 0, dataBytes.Length);
                    postStream.Flush();
                    postStream.Close();
                    HttpWebResponse ipWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                    if (ipWebResponse == null)
                    {
                        return false;
                    }

                    // Unlike the PSBS path, success is also logged here, so each accepted update
                    // leaves a log line.
                    if (ipWebResponse.StatusDescription != "OK")
                    {
                            Notifier.Notify("Connection count_increase not updated in Webservice for(SBS) : " + sbsmaxid);
                            ipWebResponse.Close();
                            return false;
                    }
                    else
                    {
                            Notifier.Notify("Connection count_increase UPDATED in Webservice for(SBS) : " + sbsmaxid + " DONE.");

                    }

                    ipWebResponse.Close();
                }
                catch (Exception ex)
                {
                    Notifier.Notify("catch " + ex.StackTrace.ToString() + "   " + sbsmaxid + " DONE.");
                    return false;
                }

            }

            return true;
        }


        /// <summary>
        /// Fetches the max id from the service and stores it in the static sbsmaxid.
        /// </summary>
        public void GetnSetMaxIdforInstance()
        {
            try
            {
                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(URL + AppConfig.Instance.SBSmaxid);
                HttpWebResponse ipWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (ipWebResponse == null)
                {
                    return;
                }
                using (StreamReader streamReader = new StreamReader(ipWebResponse.GetResponseStream()))
                {
                    SBSDetails sbsResponse = JsonConvert.DeserializeObject<SBSDetails>(streamReader.ReadToEnd());
                    // An id of zero is treated as no value and leaves the previous sbsmaxid
                    // unchanged.
                    if (sbsResponse.ID != 0)
                    {
                        sbsmaxid = sbsResponse.ID;
                    }
                }
                ipWebResponse.Close();
            }
            catch (Exception ex)
            {
                Notifier.Notify("catch " + ex.StackTrace.ToString() + "   MAX id could not be get_N_set at WEB.");
            }
        }

        /// <summary>
        /// Posts mode and public IP as a heartbeat, then reads the reply as a possible deletion
        /// notice for this instance.
        /// </summary>
        public void UpdateKeepAlive(int nTable)
        {
            string sPostUrl = URL;
            try
            {
                KeepAlive keepAlive = new KeepAlive();
                keepAlive.sMode = AppConfig.Instance.SSBSMode;
                keepAlive.IP = PublicIP_TCP;
                string str = JsonConvert.SerializeObject(keepAlive);
                byte[] dataBytes = Encoding.UTF8.GetBytes(str);

                // Only PSBS_SET_SERVICE_IP selects the PSBS endpoint; every other nTable value
                // uses the tenant-specific SBS endpoint.
                if (nTable == Constants.ConstantsObj.PSBS_SET_SERVICE_IP)
                {
                    sPostUrl += AppConfig.Instance.PSBSkeepalive;

                }
                else
                {
                    sPostUrl += AppConfig.Instance.SBSkeepalive + "/" + AppConfig.Instance.TenantID;
                }

                HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(sPostUrl);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.ContentLength = dataBytes.Length;
                httpWebRequest.KeepAlive = true;

                Stream postStream = httpWebRequest.GetRequestStream();
                postStream.Write(dataBytes, 0, dataBytes.Length);
                postStream.Close();
                HttpWebResponse webResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                
                // Once the instance is already marked to be killed, the reply body is not read
                // again.
                if (webResponse == null || isTobeKilled)
                {
                        webResponse?.Close();
                        return;
                }

                // Deletion check
                using (StreamReader streamReader = new StreamReader(webResponse.GetResponseStream()))
                {
                        if(streamReader == null)
                        {
                            return;
                        }
                        // An empty reply body deserializes to null, which is handled below as no
                        // deletion notice.
                        SSBSDetails ssbsResponse = JsonConvert.DeserializeObject<SSBSDetails>(streamReader.ReadToEnd());

                        if(ssbsResponse == null)
                        {
                            webResponse.Close();
                            return;
                        }

                        Notifier.Notify("Mark for deletion message received for IP : " + ssbsResponse.sIP);
                        // Plain string equality with the stored registration reply; any difference
                        // in the text, such as extra whitespace, means no match and the flag stays
                        // off.
                        if (ssbsResponse.sIP == sRecvPublicIP)
                        {
                            Notifier.Notify("To be killed flag turend on.");
                            isTobeKilled = true;
                        }
                }

                webResponse.Close();
            }
            catch (Exception ex)
            {
                Notifier.Notify("catch " + ex.StackTrace.ToString() + "   Keep Alive Could not be updated.");
            }
        }

        /// <summary>
        /// Reports the connection count after a client disconnect, under its own lock so drop
        /// reports run one at a time.
        /// </summary>
        public bool ClientConnectionDropAt_SBS_PSBS()
        {
            lock (objlock_disconn)
            {
                try
                {
                    SSBSDetails ssbsDetails = new SSBSDetails();
                    ssbsDetails.sMode = AppConfig.Instance.SSBSMode;
                    // Sends the configured local TCP IP rather than the detected public IP used by
                    // the increase updates.
                    ssbsDetails.sIP = AppConfig.Instance.DistributionConfig.TCPLocalIp;
                    ssbsDetails.nPort = NoOfConn_Inc;

                    string sPostUrl="";
                    // Chooses the role from AppConfig.Instance.PSBS instead of the static isPSBS
                    // flag used by UpdateToServeMode_SBS.
                    if (AppConfig.Instance.PSBS)
                    {
                        sPostUrl = URL + AppConfig.Instance.PSBSCliConnDrop;
                    }
                    else
                    {
                        sPostUrl = URL + AppConfig.Instance.SBSCliConnDrop + "/" + AppConfig.Instance.TenantID;
                    }

                    string sIPPort = JsonConvert.SerializeObject(ssbsDetails);
                    byte[] dataBytes = Encoding.UTF8.GetBytes(sIPPort);
                    HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(sPostUrl);
                httpWebRequest.Method = "POST";
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.ContentLength = dataBytes.Length;
                httpWebRequest.KeepAlive = true;
                    if (AppConfig.Instance.APICallInterval > 0)
                    {
                        httpWebRequest.Timeout = AppConfig.Instance.APICallInterval;
                    }
                    Stream postStream = httpWebRequest.GetRequestStream();
                postStream.Write(dataBytes, 0, dataBytes.Length);
                postStream.Close();
                HttpWebResponse ipWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (ipWebResponse == null)
                {
                    return false;
                }

                    if (ipWebResponse.StatusDescription != "OK")
                    {
                        Notifier.Notify("Connection count_decrease not updated in Webservice for : " + sbsmaxid);
                        ipWebResponse.Close();
                        return false;
                    }
                    ipWebResponse.Close();
                }
                catch (Exception ex)
                {
                    Notifier.Notify("catch " + ex.StackTrace.ToString() + "   Connection Drop could not be set at WEB.");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Asks the scale-in endpoint about this instance, sending sbsmaxid and the configured
        /// local IP; there is no try/catch, so network and parse errors propagate to the caller.
        /// </summary>
        public void GetInstanceAliveDetails(int nTable)
        {
            SBSDetails sbsDetails = new SBSDetails();

            sbsDetails.ID = sbsmaxid;
            sbsDetails.IP = AppConfig.Instance.DistributionConfig.TCPLocalIp;
            string AliveDetailsUrl = "";
            // Only PSBS_SET_SERVICE_IP selects the PSBS endpoint; any other value uses the SBS
            // one, with no tenant suffix.
            if (nTable == Constants.ConstantsObj.PSBS_SET_SERVICE_IP)
            {
                AliveDetailsUrl = URL + AppConfig.Instance.PSBSScaleIN;
            }
            else
            {
                AliveDetailsUrl = URL + AppConfig.Instance.SBSScaleIN;
            }

            string sIPPort = JsonConvert.SerializeObject(sbsDetails);
            byte[] dataBytes = Encoding.UTF8.GetBytes(sIPPort);
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(AliveDetailsUrl);
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.ContentLength = dataBytes.Length;
            httpWebRequest.KeepAlive = true;
            Stream postStream = httpWebRequest.GetRequestStream();
            postStream.Write(dataBytes, 0, dataBytes.Length);
            postStream.Close();
            HttpWebResponse ipWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            if (ipWebResponse == null)
            {
                return;
            }

            using (StreamReader streamReader = new StreamReader(ipWebResponse.GetResponseStream()))
            {
                SBSDetails sbsResponse = JsonConvert.DeserializeObject<SBSDetails>(streamReader.ReadToEnd());
                // Any non-null reply, whatever its fields, marks this instance to be killed; an
                // empty body deserializes to null and leaves the flag unchanged.
                if (sbsResponse == null)
                {
                    ipWebResponse.Close();
                    return;
                }
                isTobeKilled = true;
            }

            ipWebResponse.Close();
        }
    }
}
