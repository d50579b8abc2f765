// A plain stand-in for the TUAM server's REST interface, which can't be had here: the registry download
// (GET registry), enabling Windows web reporting (POST webreporting/enable) and the LDAP sign-in of web
// reporting users (GET authenticate). Users and their roles come from a text file; it keeps no state.
// Usage: TuamServer.exe --prefix http://127.0.0.1:PORT/ --users USERSFILE --registry REGISTRYFILE
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace TuamServer
{
    internal static class Program
    {
        // User id (case-insensitive) -> { password, role }.
        private static readonly Dictionary<string, string[]> Users = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
        private static string registryFile;

        private static int Main(string[] args)
        {
            string prefix = null;
            string usersFile = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--prefix": prefix = args[i + 1]; break;
                    case "--users": usersFile = args[i + 1]; break;
                    case "--registry": registryFile = args[i + 1]; break;
                }
            }
            if (prefix == null || usersFile == null || registryFile == null)
            {
                Console.Error.WriteLine("usage: TuamServer.exe --prefix http://127.0.0.1:PORT/ --users USERSFILE --registry REGISTRYFILE");
                return 2;
            }
            if (!prefix.EndsWith("/", StringComparison.Ordinal))
            {
                prefix += "/";
            }
            LoadUsers(usersFile);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            string basePath = new Uri(prefix).AbsolutePath;
            Console.WriteLine("listening on " + prefix);
            Console.Out.Flush();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    Handle(context, basePath);
                }
                catch (Exception e)
                {
                    // E.g. the registry file can't be read, or HttpListener has already answered (411 to a POST without Content-Length).
                    Console.WriteLine("{0} {1} error: {2}", context.Request.HttpMethod, context.Request.Url.AbsolutePath, e.Message.Replace(Environment.NewLine, " "));
                    TrySetStatus(context.Response, 500);
                }
                finally
                {
                    Console.Out.Flush();
                    context.Response.Close();
                }
            }
        }

        private static void TrySetStatus(HttpListenerResponse response, int status)
        {
            try
            {
                response.StatusCode = status;
            }
            catch (Exception)
            {
                // The response is already sent or closed.
            }
        }

        // One user a line, userid:password:role (admin | user | denied); blank lines and # comments are skipped.
        private static void LoadUsers(string path)
        {
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int first = line.IndexOf(':');
                int last = line.LastIndexOf(':');
                if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal) || first < 0 || last == first)
                {
                    continue;
                }
                Users[line.Substring(0, first)] = new[] { line.Substring(first + 1, last - first - 1), line.Substring(last + 1).Trim().ToLowerInvariant() };
            }
        }

        private static void Handle(HttpListenerContext context, string basePath)
        {
            HttpListenerRequest request = context.Request;
            string path = request.Url.AbsolutePath;
            path = path.StartsWith(basePath, StringComparison.Ordinal) ? path.Substring(basePath.Length) : path;
            string user;
            string role = Authenticate(request.Headers["Authorization"], out user);
            string call = request.HttpMethod + " " + path;
            bool adminOnly = call == "GET registry" || call == "POST webreporting/enable";
            bool allowed = role == "admin" || (role == "user" && !adminOnly);
            int status = (!adminOnly && call != "GET authenticate") ? 404 : role == null ? 401 : allowed ? 200 : 403;

            byte[] body = (status == 200 && path == "registry") ? File.ReadAllBytes(registryFile) : null;
            context.Response.StatusCode = status;
            if (status == 401)
            {
                context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"TUAM\"");
            }
            if (body != null)
            {
                context.Response.ContentType = "text/xml";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            if (status == 200 && path == "webreporting/enable")
            {
                Console.WriteLine("web reporting enabled by " + user);
            }
            Console.WriteLine("{0} {1} {2} {3}", request.HttpMethod, request.Url.AbsolutePath, user ?? "-", status);
        }

        // The role of the user named by a basic Authorization header, or null when the user is unknown,
        // the password wrong or the header missing or invalid.
        private static string Authenticate(string header, out string user)
        {
            user = null;
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            string pair;
            try
            {
                pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            }
            catch (FormatException)
            {
                return null;
            }
            int colon = pair.IndexOf(':');
            if (colon < 0)
            {
                return null;
            }
            user = pair.Substring(0, colon);
            string[] account;
            return (Users.TryGetValue(user, out account) && account[0] == pair.Substring(colon + 1)) ? account[1] : null;
        }
    }
}
