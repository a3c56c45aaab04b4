/*
 * Stand-in for three servers that can't be had here: the cloud registry web service, the logging
 * service and the EC2 instance-metadata service. One HttpListener on 127.0.0.1 serves all three.
 * It keeps what it is sent and answers from that. The route names are its own; a configuration's
 * URL settings point at them. Run it as `mono CloudStub.exe PORT INSTANCE-ID PUBLIC-HOSTNAME`, or
 * create and Start it in-process.
 *
 * Registry: MISAdd/{tenant} (the MIS registers its address, OMS and database), MISURL/{tenant},
 * PSBSURL/{tenant}, PSBSAdd, SBSAdd/{tenant}, PSBSUpdate, SBSUpdate/{tenant}, PSBSCliConnDrop,
 * SBSCliConnDrop/{tenant}, SBSmaxid, PSBSkeepalive, SBSkeepalive/{tenant}, PSBSScaleIN,
 * SBSScaleIN, Mark (the operator marks an address for deletion) and instances (what it recorded).
 * Logging service: POST log records an entry, GET log answers all entries.
 * Metadata: PUT latest/api/token, GET latest/meta-data/instance-id and public-hostname.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace CloudStub
{
    public class CloudStub
    {
        private HttpListener m_Listener;
        private readonly string m_Prefix;
        private readonly object m_Lock = new object();
        private readonly JArray m_Instances = new JArray();
        private readonly Dictionary<string, JObject> m_MIS = new Dictionary<string, JObject>();
        private readonly JArray m_Log = new JArray();
        private readonly Dictionary<string, string> m_MetaData = new Dictionary<string, string>();
        private readonly List<string> m_Tokens = new List<string>();
        private int m_MaxId;

        public CloudStub(int port, string instanceId, string publicHostname)
        {
            m_Prefix = "http://127.0.0.1:" + port + "/";
            m_MetaData["instance-id"] = instanceId;
            m_MetaData["public-hostname"] = publicHostname;
        }

        public static void Main(string[] args)
        {
            new CloudStub(int.Parse(args[0]), args[1], args[2]).Start();
            Console.WriteLine("Listening on 127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            m_Listener = new HttpListener();
            m_Listener.Prefixes.Add(m_Prefix);
            m_Listener.Start();
            HttpListener listener = m_Listener;
            new Thread(() => Serve(listener)) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_Listener.Close();
        }

        private void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                int status = 200;
                string answer;
                try
                {
                    lock (m_Lock)
                    {
                        answer = Answer(context.Request, context.Request.Url.AbsolutePath.Trim('/').Split('/'), body, ref status);
                    }
                }
                catch (Exception e)
                {
                    status = 400;
                    answer = e.Message;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer);
                context.Response.StatusCode = status;
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private string Answer(HttpListenerRequest request, string[] path, string body, ref int status)
        {
            string tenant = path.Length > 1 ? path[1] : "";
            JObject sent = body.Length > 0 ? JObject.Parse(body) : new JObject();
            JObject instance;
            switch (path[0])
            {
                case "latest":
                    return MetaData(request, path, ref status);
                case "MISAdd":
                    m_MIS[tenant] = sent;
                    return "OK";
                case "MISURL":
                    if (!m_MIS.ContainsKey(tenant)) break;
                    return m_MIS[tenant].ToString();
                case "PSBSURL":
                    instance = Last("PSBS");
                    if (instance == null || !m_MIS.ContainsKey(tenant)) break;
                    JObject details = (JObject)m_MIS[tenant].DeepClone();
                    details["sIP"] = instance["IP"];
                    details["sPort"] = instance["Port"];
                    return details.ToString();
                case "PSBSAdd":
                    return Add("PSBS", "", (string)sent["IP"], (int)sent["Port"], null, sent);
                case "SBSAdd":
                    return Add("SBS", tenant, (string)sent["sIP"], (int)sent["nPort"], (string)sent["sMode"], sent);
                case "PSBSUpdate":
                    Find("PSBS", "", (string)sent["IP"])["Connections"] = sent["Port"];
                    return "OK";
                case "SBSUpdate":
                    Find("SBS", tenant, (string)sent["sIP"])["Connections"] = sent["nPort"];
                    return "OK";
                case "PSBSCliConnDrop":
                case "SBSCliConnDrop":
                    Find(path[0].StartsWith("P") ? "PSBS" : "SBS", tenant, (string)sent["sIP"])["ConnectionsAfterDrop"] = sent["nPort"];
                    return "OK";
                case "SBSmaxid":
                    return new JObject(new JProperty("ID", m_MaxId)).ToString();
                case "PSBSkeepalive":
                case "SBSkeepalive":
                    string kind = path[0].StartsWith("P") ? "PSBS" : "SBS";
                    Find(kind, tenant, (string)sent["IP"])["LastAlive"] = DateTime.Now.ToString("s");
                    foreach (JObject marked in m_Instances)
                    {
                        if ((bool)marked["Marked"] && (string)marked["Kind"] == kind && (string)marked["Tenant"] == tenant)
                        {
                            return new JObject(new JProperty("sMode", marked["sMode"]), new JProperty("sIP", marked["IP"]), new JProperty("nPort", marked["Port"]),
                                new JProperty("sPublicDNS", marked["sPublicDNS"]), new JProperty("sInstanceId", marked["sInstanceId"]), new JProperty("nTenantID", tenant == "" ? 0 : int.Parse(tenant))).ToString();
                        }
                    }
                    return "null";
                case "PSBSScaleIN":
                case "SBSScaleIN":
                    instance = Find(path[0].StartsWith("P") ? "PSBS" : "SBS", null, (string)sent["IP"]);
                    if (!(bool)instance["Marked"]) return "null";
                    return new JObject(new JProperty("ID", instance["ID"]), new JProperty("IP", instance["IP"]), new JProperty("Port", instance["Port"]),
                        new JProperty("sPublicDNS", instance["sPublicDNS"]), new JProperty("sInstanceId", instance["sInstanceId"])).ToString();
                case "Mark":
                    bool found = false;
                    foreach (JObject marked in m_Instances)
                    {
                        if ((string)marked["IP"] == (string)sent["IP"]) { marked["Marked"] = true; found = true; }
                    }
                    if (!found) break;
                    return "OK";
                case "instances":
                    return m_Instances.ToString();
                case "log":
                    if (request.HttpMethod == "POST") m_Log.Add(sent);
                    return m_Log.ToString();
            }
            status = 404;
            return "Not found";
        }

        private string MetaData(HttpListenerRequest request, string[] path, ref int status)
        {
            // Any PUT to this path gets a token. The real IMDSv2 service also requires an
            // X-aws-ec2-metadata-token-ttl-seconds header and refuses the PUT without it; this
            // stub ignores that header.
            if (request.HttpMethod == "PUT" && string.Join("/", path) == "latest/api/token")
            {
                string token = Guid.NewGuid().ToString("N");
                // Tokens here are kept for the life of the stub and never expire, unlike real
                // IMDSv2 tokens, which last only for the requested TTL.
                m_Tokens.Add(token);
                return token;
            }
            // Every metadata read without a known token gets 401 here, whereas the real service
            // also answers token-less reads on instances that allow IMDSv1.
            if (!m_Tokens.Contains(request.Headers["X-aws-ec2-metadata-token"] ?? ""))
            {
                status = 401;
                return "Unauthorized";
            }
            string item = path.Length == 3 && path[1] == "meta-data" ? path[2] : "";
            // Only the two items given to the constructor exist here. Other items the real service
            // offers, such as local-ipv4, give 404.
            if (!m_MetaData.ContainsKey(item))
            {
                status = 404;
                return "Not found";
            }
            return m_MetaData[item];
        }

        /// <summary>
        /// Records a new instance with the next id and answers the address it recorded
        /// </summary>
        private string Add(string kind, string tenant, string ip, int port, string mode, JObject sent)
        {
            JObject instance = Find(kind, tenant, ip);
            instance["ID"] = ++m_MaxId;
            instance["Port"] = port;
            instance["sMode"] = mode;
            instance["sPublicDNS"] = sent["sPublicDNS"];
            instance["sInstanceId"] = sent["sInstanceId"];
            return ip;
        }

        /// <summary>
        /// The instance of that kind, tenant (any where null) and address, recorded anew if unknown
        /// </summary>
        private JObject Find(string kind, string tenant, string ip)
        {
            foreach (JObject instance in m_Instances)
            {
                if ((string)instance["Kind"] == kind && (tenant == null || (string)instance["Tenant"] == tenant) && (string)instance["IP"] == ip)
                {
                    return instance;
                }
            }
            JObject added = new JObject(new JProperty("Kind", kind), new JProperty("Tenant", tenant ?? ""), new JProperty("IP", ip),
                new JProperty("ID", 0), new JProperty("Port", 0), new JProperty("Marked", false));
            m_Instances.Add(added);
            return added;
        }

        private JObject Last(string kind)
        {
            JObject last = null;
            foreach (JObject instance in m_Instances)
            {
                if ((string)instance["Kind"] == kind && (int)instance["ID"] > 0) last = instance;
            }
            return last;
        }
    }
}
