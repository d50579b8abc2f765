/*
 * Drives the site over HTTP the way a browser would: Get fetches a page, and Post rebuilds that
 * page's form from the last HTML, overrides fields by control ID, marks the pressed button or
 * postback target, and sends it back. Both go through Send, which uses one cookie container for
 * all requests, follows redirects, and records the final URL, status, content type, raw body and
 * UTF-8 text of the response. Post and FindName read the Html left by the previous request, so
 * each session needs a Get before its first Post. Forms are parsed with regular expressions over
 * the HTML text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace IBM.TUAM.Tests
{
    /// <summary>
    /// A browser session on the running site: GET a page, then post its form back with the page's hidden
    /// fields and the current values of its inputs, as a browser would.
    /// </summary>
    public class SiteSession
    {
        /// <summary>
        /// Shared by every request of this session, so cookies set by the logon page carry into
        /// later requests.
        /// </summary>
        private readonly CookieContainer cookies = new CookieContainer();

        /// <summary>
        /// Text of the last response decoded as UTF-8; Post, FindName and ReadForm parse this, so
        /// they only see the most recently fetched page.
        /// </summary>
        public string Html { get; private set; }
        /// <summary>
        /// Address after any redirects; Post uses it as the base for a relative form action and as
        /// the default action.
        /// </summary>
        public Uri Url { get; private set; }
        public HttpStatusCode Status { get; private set; }
        public string ContentType { get; private set; }
        public byte[] Body { get; private set; }

        /// <summary>
        /// Logs on through login.aspx and returns the session.
        /// </summary>
        public static SiteSession LoggedOn(string userId, string password)
        {
            // The login page is fetched first so Post has its hidden fields and form action to
            // work with.
            SiteSession session = new SiteSession();
            session.Get("login.aspx");
            session.Post("LoginButton", new Dictionary<string, string> { { "UserIdTextBox", userId }, { "PasswordTextBox", password } });
            // Returned whether or not the logon succeeded; callers tell the outcome from Url or
            // Html.
            return session;
        }

        /// <summary>
        /// Form values by control ID, from pairs: id1, value1, id2, value2...
        /// </summary>
        public static Dictionary<string, string> Values(params string[] pairs)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            // The loop runs only while a full pair remains, so a trailing ID without a value is
            // dropped: ("a", "1", "b") gives only a=1. A repeated ID keeps its last value.
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                values[pairs[i]] = pairs[i + 1];
            }
            return values;
        }

        public string Get(string path, string accept = null)
        {
            // The path is resolved against the site URL by Uri rules, so "login.aspx" lands under
            // the base's last directory.
            return Send(new Uri(new Uri(TestEnvironment.SiteUrl), path), null, accept);
        }

        /// <summary>
        /// Posts the page's form back. Fields are matched by the end of their name (their control ID);
        /// a name in <paramref name="submit"/> is the button pressed, or __EVENTTARGET when it starts with "$".
        /// </summary>
        public string Post(string submit, IDictionary<string, string> values = null, string eventArgument = "")
        {
            // Starts from the fields the current page would submit by itself, hidden state fields
            // included.
            Dictionary<string, string> form = ReadForm();
            if (values != null)
            {
                foreach (KeyValuePair<string, string> value in values)
                {
                    // A key matching no field on the page is sent as given, so fields the page
                    // does not show can still be posted.
                    string name = FindName(value.Key) ?? value.Key;
                    // A null value removes the field, for example to uncheck a checkbox that
                    // ReadForm included.
                    if (value.Value == null) form.Remove(name); else form[name] = value.Value;
                }
            }
            // A "$" prefix raises a postback through __EVENTTARGET instead of a button:
            // "$ctl00$MainMenu" with argument "0" sends the matching full name as target and "0"
            // as argument.
            if (submit != null && submit.StartsWith("$"))
            {
                form["__EVENTTARGET"] = FindName(submit.Substring(1)) ?? submit.Substring(1);
                form["__EVENTARGUMENT"] = eventArgument;
            }
            else if (submit != null)
            {
                string name = FindName(submit) ?? submit;
                // ReadForm leaves buttons out, so only the pressed one is added, with its own
                // value attribute; when no such input is found, Value is empty, Attribute returns
                // null and the name is sent with an empty value.
                Match button = Regex.Match(Html, "<input[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>");
                form[name] = Attribute(button.Value, "value") ?? "";
            }
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> field in form)
            {
                // Keys and values are URL-encoded; the body keeps a trailing "&".
                body.AppendFormat("{0}={1}&", HttpUtility.UrlEncode(field.Key), HttpUtility.UrlEncode(field.Value));
            }
            // Uses the first form tag's action, else the current path; resolving it against Url
            // makes relative actions work.
            string action = HttpUtility.HtmlDecode(Attribute(Regex.Match(Html, "<form[^>]*>").Value, "action") ?? Url.AbsolutePath);
            return Send(new Uri(Url, action), body.ToString(), null);
        }

        /// <summary>
        /// The full name of the form field whose name ends with the control ID.
        /// </summary>
        public string FindName(string id)
        {
            // Returns the first name in document order that equals the ID or ends with "$" plus
            // the ID, so a name ending in "$LoginButton" matches "LoginButton", and the earlier
            // control wins when two share a suffix.
            foreach (Match m in Regex.Matches(Html, "name=\"([^\"]+)\""))
            {
                string name = HttpUtility.HtmlDecode(m.Groups[1].Value);
                if (name == id || name.EndsWith("$" + id))
                {
                    return name;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects what a browser would submit untouched: named inputs other than buttons, checked
        /// checkboxes and radios, one option per select and each textarea's text. A later entry
        /// with the same name overwrites an earlier one.
        /// </summary>
        private Dictionary<string, string> ReadForm()
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(Html, "<input[^>]*>", RegexOptions.IgnoreCase))
            {
                // An input with no type attribute counts as text.
                string type = (Attribute(input.Value, "type") ?? "text").ToLowerInvariant();
                string name = Attribute(input.Value, "name");
                if (name == null || type == "submit" || type == "button" || type == "image" ||
                    ((type == "checkbox" || type == "radio") && !input.Value.Contains("checked")))
                {
                    continue;
                }
                // A checked checkbox without a value sends "on", as browsers do; other inputs
                // without a value send an empty string.
                form[name] = Attribute(input.Value, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match select in Regex.Matches(Html, "<select[^>]*>(.*?)</select>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                string name = Attribute(select.Value, "name");
                MatchCollection options = Regex.Matches(select.Groups[1].Value, "<option[^>]*>");
                foreach (Match option in options)
                {
                    // When several options carry "selected", the last one wins.
                    if (option.Value.Contains("selected"))
                    {
                        form[name] = Attribute(option.Value, "value");
                    }
                }
                // With nothing selected, a single select falls back to its first option; a
                // multiple select then sends nothing.
                if (!form.ContainsKey(name) && options.Count > 0 && !select.Value.Contains("multiple"))
                {
                    form[name] = Attribute(options[0].Value, "value");
                }
            }
            foreach (Match area in Regex.Matches(Html, "<textarea[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            {
                // The inner text is HTML-decoded because it is markup content.
                form[Attribute(area.Value, "name")] = HttpUtility.HtmlDecode(area.Groups[1].Value);
            }
            return form;
        }

        private static string Attribute(string tag, string name)
        {
            // Requires whitespace before the attribute name and double quotes, so "name=" inside
            // "data-name" is not matched; single-quoted or unquoted attributes give null.
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            return m.Success ? HttpUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        private string Send(Uri url, string postBody, string accept)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = cookies;
            request.AllowAutoRedirect = true;
            // 120000 ms, two minutes.
            request.Timeout = 120000;
            if (accept != null)
            {
                request.Accept = accept;
            }
            if (postBody != null)
            {
                // A body makes this a URL-encoded form POST; with a null body the request stays a
                // GET.
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] data = Encoding.UTF8.GetBytes(postBody);
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
            }
            HttpWebResponse response;
            // GetResponse throws WebException on error statuses such as 404 or 500; when a
            // response is attached it is read like any other, so error pages and their Status can
            // be checked.
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (MemoryStream content = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(content);
                Body = content.ToArray();
                Status = response.StatusCode;
                ContentType = response.ContentType;
                // After a redirect this is the final address, such as the login page when a
                // protected page sends the browser there.
                Url = response.ResponseUri;
                Html = Encoding.UTF8.GetString(Body);
            }
            return Html;
        }
    }
}
