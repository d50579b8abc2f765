using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Hosting;
using System.Xml;
using IBM.TUAM.Exceptions;

namespace IBM.TUAM.Common
{
    /// <summary>
    /// The registry file (data sources and the TUAM server it came from) and the TUAM server's REST interface.
    /// </summary>
    public static class Configuration
    {
        private static string registryFilePath;

        /// <summary>
        /// Path of the registry file: appSettings RegistryFilePath, where ~/ is the application root.
        /// </summary>
        public static string RegistryFilePath
        {
            // A value set here overrides the config. Setting null falls back to the appSetting,
            // then to ~/registry.xml, and this is resolved again on every read.
            get { return registryFilePath ?? MapPath(System.Configuration.ConfigurationManager.AppSettings["RegistryFilePath"] ?? "~/registry.xml"); }
            set { registryFilePath = value; }
        }

        /// <summary>
        /// Maps a path that starts with ~/ to the application root (the site, or the program's folder).
        /// </summary>
        public static string MapPath(string path)
        {
            // Null, absolute paths and paths without ~/ are returned unchanged; relative ones stay
            // relative to the current directory.
            if (path == null || !path.StartsWith("~/"))
            {
                return path;
            }
            // ApplicationPhysicalPath is null outside an ASP.NET host, so console programs resolve
            // from their base directory. For example, "~/data/registry.xml" becomes
            // root\data\registry.xml.
            string root = HostingEnvironment.ApplicationPhysicalPath ?? AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(root, path.Substring(2).Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Reads the registry file.
        /// </summary>
        internal static XmlDocument LoadRegistry()
        {
            string path = RegistryFilePath;
            if (!File.Exists(path))
            {
                // A missing file surfaces as FileNotFoundException. Only read and parse errors are
                // wrapped in RegistryAccessException.
                throw new FileNotFoundException("Registry file not found.", path);
            }
            try
            {
                XmlDocument registry = new XmlDocument();
                registry.XmlResolver = null;
                registry.Load(path);
                return registry;
            }
            catch (Exception e)
            {
                throw new RegistryAccessException(string.Format("Error reading registry file {0}", path), e);
            }
        }

        /// <summary>
        /// URL of the TUAM server that the registry came from.
        /// </summary>
        public static string ServerUrl
        {
            // The file is read again on every access; a missing attribute gives an empty string.
            get { return LoadRegistry().DocumentElement.GetAttribute("serverUrl"); }
        }

        /// <summary>
        /// Fetches the registry from the TUAM server and writes it to RegistryFilePath.
        /// </summary>
        public static HttpStatusCode RetrieveRegistryViaREST(string serverUrl, string userId, string password)
        {
            string body;
            HttpStatusCode status = CallREST(serverUrl, "registry", "GET", userId, password, out body);
            if (status == HttpStatusCode.OK)
            {
                // The file is written only on 200 OK, and it replaces the whole previous file.
                Directory.CreateDirectory(Path.GetDirectoryName(RegistryFilePath));
                File.WriteAllText(RegistryFilePath, body, Encoding.UTF8);
            }
            return status;
        }

        /// <summary>
        /// Tells the TUAM server that Windows web reporting is in use.
        /// </summary>
        public static HttpStatusCode EnableWindowsWebReportingViaREST(string serverUrl, string userId, string password)
        {
            string body;
            return CallREST(serverUrl, "webreporting/enable", "POST", userId, password, out body);
        }

        /// <summary>
        /// Asks the TUAM server to authenticate a user (LDAP sign-in).
        /// </summary>
        public static HttpStatusCode AuthenticateViaREST(string serverUrl, string userId, string password)
        {
            string body;
            return CallREST(serverUrl, "authenticate", "GET", userId, password, out body);
        }

        /// <summary>
        /// Calls the TUAM server with basic authentication; HttpStatusCode.Unused when it can't be reached.
        /// </summary>
        private static HttpStatusCode CallREST(string serverUrl, string resource, string method, string userId, string password, out string body)
        {
            body = null;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serverUrl.TrimEnd('/') + "/" + resource);
                request.Method = method;
                // The 15-second limit applies to each call.
                request.Timeout = 15000;
                // Credentials are sent with the first request instead of waiting for a 401
                // challenge.
                request.Headers[HttpRequestHeader.Authorization] = "Basic " +
                    Convert.ToBase64String(Encoding.UTF8.GetBytes(userId + ":" + password));
                if (method == "POST")
                {
                    // An empty POST still needs Content-Length: 0; without it, HttpListener
                    // answers 411.
                    request.ContentLength = 0;
                }
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    body = reader.ReadToEnd();
                    return response.StatusCode;
                }
            }
            catch (WebException e)
            {
                // Non-success statuses arrive as WebException with a response. With no response at
                // all (unreachable host, timeout), the result is Unused.
                using (HttpWebResponse response = e.Response as HttpWebResponse)
                {
                    return (response == null) ? HttpStatusCode.Unused : response.StatusCode;
                }
            }
            catch (UriFormatException)
            {
                // A malformed serverUrl is also reported as Unused instead of throwing.
                return HttpStatusCode.Unused;
            }
        }
    }
}
