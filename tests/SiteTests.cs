/*
 * Exercises the running site end to end through SiteSession: logon, password change, the menu,
 * help links, error pages and start-up tracing. Some tests first change shared state, such as
 * configuration options and passwords in the database through DbHelper, the site's registry.xml or
 * the Report Viewer assembly in bin, and put it back in finally blocks so later tests see the
 * original setup. Tests that make the site restart poll with a bounded number of retries instead
 * of a single request.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using Xunit;
using static IBM.TUAM.Tests.SiteSession;

namespace IBM.TUAM.Tests
{
    /// <summary>
    /// The site's root pages over HTTP: home, login (password change, TUAM server sign-in), the master page's
    /// menu, the error pages, and the application's trace.
    /// </summary>
    public class SiteTests
    {
        /// <summary>
        /// Points the data library at the test registry before each call, then reads the arguments
        /// as parameter name, value pairs; a trailing name without a value is dropped, and every
        /// parameter is sent as a string.
        /// </summary>
        private static void Sql(string sql, params string[] nameValues)
        {
            TestEnvironment.UseRegistry();
            DbHelper db = new DbHelper();
            List<DbParameter> parameters = new List<DbParameter>();
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
            {
                parameters.Add(db.CreateParameter(nameValues[i], DbType.String, nameValues[i + 1]));
            }
            db.ExecuteNonQuery(sql, parameters);
        }

        /// <summary>
        /// Used to switch UseLDAPinWWR on and back off around a test.
        /// </summary>
        private static void SetOption(string name, string value)
        {
            Sql("UPDATE CIMSConfigOptions SET PropertyValue = @value WHERE PropertyName = @name", "value", value, "name", name);
        }

        /// <summary>
        /// Hashes in SQL to the hex SHA-256 of the UTF-8 bytes; used to put a test account's
        /// password back after a test changes it.
        /// </summary>
        private static void SetPassword(string userId, string password)
        {
            Sql("UPDATE CIMSUser SET Password = encode(sha256(convert_to(@password, 'UTF8')), 'hex') WHERE UserID = @userid",
                "password", password, "userid", userId);
        }

        /// <summary>
        /// The registry in the site's App_Data folder, which the registry tests replace or remove.
        /// </summary>
        private static string SiteRegistry
        {
            get { return Path.Combine(TestEnvironment.SiteRoot, "App_Data", "registry.xml"); }
        }

        /// <summary>
        /// Runs the action with the site's registry replaced (or removed when content is null), then puts it back.
        /// </summary>
        private static void WithRegistry(string content, Action action)
        {
            // The original text is read before anything changes, so a missing file throws before
            // the site is touched; finally writes it back even when the action fails or has
            // recreated the file.
            string saved = File.ReadAllText(SiteRegistry);
            try
            {
                File.Delete(SiteRegistry);
                if (content != null)
                {
                    File.WriteAllText(SiteRegistry, content);
                }
                action();
            }
            finally
            {
                File.WriteAllText(SiteRegistry, saved);
            }
        }

        [Fact]
        public void HomeShowsWhoIsLoggedOn()
        {
            // An anonymous session shows the plain status label; after logon it is formatted with
            // the full name and user ID.
            Assert.Contains(WebLabels.LoginStatusLabel, new SiteSession().Get("default.aspx"));
            Assert.Contains(string.Format(WebLabels.LoginStatusLabelAuth, "John Smith", "jsmith"),
                SiteSession.LoggedOn("jsmith", "jsmith123").Get("default.aspx"));
        }

        [Fact]
        public void LogonReturnsToTheRequestedPage()
        {
            SiteSession session = new SiteSession();
            // A protected page redirects to login; posting the logon from there returns to the
            // page first requested.
            session.Get("reportlist.aspx");
            Assert.EndsWith("/login.aspx", session.Url.AbsolutePath);
            session.Post("LoginButton", Values("UserIdTextBox", "jsmith", "PasswordTextBox", "jsmith123"));
            Assert.EndsWith("/reportlist.aspx", session.Url.AbsolutePath);
        }

        [Fact]
        public void LogonRefusesWrongAndMissingCredentials()
        {
            // A wrong password leaves the session on the login page with the logon error.
            SiteSession wrong = SiteSession.LoggedOn("jsmith", "wrong");
            Assert.EndsWith("/login.aspx", wrong.Url.AbsolutePath);
            Assert.Contains(WebLabels.LoginError, wrong.Html);

            SiteSession empty = new SiteSession();
            empty.Get("login.aspx");
            // Posting only the page's own fields leaves user and password empty, which shows both
            // required-field messages, and the session stays anonymous.
            string html = empty.Post("LoginButton");
            Assert.Contains(WebLabels.UserIdRequired, html);
            Assert.Contains(WebLabels.PasswordRequired, html);
            Assert.Contains(WebLabels.LoginStatusLabel, empty.Get("default.aspx"));
        }

        [Fact]
        public void ChangePasswordThenContinueToTheRequestedPage()
        {
            try
            {
                SiteSession session = new SiteSession();
                session.Get("reportlist.aspx");
                // Checking the change-password box on logon leads to a form with a change-password
                // button instead of the requested page.
                session.Post("LoginButton", Values("UserIdTextBox", "jsmith", "PasswordTextBox", "jsmith123", "ChangePasswordCheckBox", "on"));
                Assert.NotNull(session.FindName("ChangePasswordButton"));
                // Mismatched passwords are refused, and a separate logon with the old password
                // still works, showing nothing was stored.
                Assert.Contains(WebLabels.NewPasswordCompare, session.Post("ChangePasswordButton", Values("NewPassword", "other1", "ConfirmNewPassword", "other2")));
                Assert.Contains("John Smith", SiteSession.LoggedOn("jsmith", "jsmith123").Get("default.aspx"));
                Assert.Contains(WebLabels.PasswordChangeComplete, session.Post("ChangePasswordButton", Values("NewPassword", "new123", "ConfirmNewPassword", "new123")));
                // Continue returns to the originally requested page; afterwards only the new
                // password logs on.
                session.Post("ContinueButton");
                Assert.EndsWith("/reportlist.aspx", session.Url.AbsolutePath);
                Assert.Contains("John Smith", SiteSession.LoggedOn("jsmith", "new123").Get("default.aspx"));
                Assert.Contains(WebLabels.LoginError, SiteSession.LoggedOn("jsmith", "jsmith123").Html);
            }
            finally
            {
                // Runs even when an assertion fails, because other tests log on with this
                // password.
                SetPassword("jsmith", "jsmith123");
            }
        }

        [Fact]
        public void LogonThroughTheTuamServer()
        {
            // With the option on, the database password is refused and the server's password
            // accepted; an account the server denies gets the authorization error naming its user
            // ID.
            SetOption("UseLDAPinWWR", "Y");
            try
            {
                Assert.Contains(string.Format(WebLabels.LoginStatusLabelAuth, "Ann Admin", "admin"),
                    SiteSession.LoggedOn("admin", "ldapadmin").Get("default.aspx"));
                Assert.Contains(WebLabels.LoginError, SiteSession.LoggedOn("admin", "admin123").Html);
                Assert.Contains(string.Format(WebLabels.LoginAuthError, "mdenied"), SiteSession.LoggedOn("mdenied", "ldapdenied").Html);
            }
            finally
            {
                // Turned back off in every case so the database logon tests keep working.
                SetOption("UseLDAPinWWR", "N");
            }
        }

        [Fact]
        public void MenuLogsInAndOut()
        {
            SiteSession session = new SiteSession();
            // The label must be the whole text between two tags, allowing whitespace, so a longer
            // word containing it does not count.
            Assert.Matches(">\\s*" + WebLabels.Login + "\\s*<", session.Get("default.aspx"));
            session = SiteSession.LoggedOn("jsmith", "jsmith123");
            Assert.Matches(">\\s*" + WebLabels.Logout + "\\s*<", session.Get("default.aspx"));
            // The menu postback with argument "0" logs the session out, as the next checks show:
            // the status is anonymous and protected pages redirect to login again.
            session.Post("$ctl00$MainMenu", null, "0");
            Assert.Contains(WebLabels.LoginStatusLabel, session.Get("default.aspx"));
            session.Get("reportlist.aspx");
            Assert.EndsWith("/login.aspx", session.Url.AbsolutePath);
        }

        [Fact]
        public void HelpLinksToThePagesHelp()
        {
            SiteSession session = new SiteSession();
            // The home page links its help page and that page is served; the login page has no
            // help link but still shows the Help label.
            Assert.Contains("help/xhtml/h_home.html", session.Get("default.aspx"));
            Assert.Contains("<h1>", session.Get("help/xhtml/h_home.html"));
            Assert.DoesNotContain("help/xhtml/", session.Get("login.aspx"));
            Assert.Matches(">\\s*" + WebLabels.Help + "\\s*<", session.Html);
        }

        [Fact]
        public void MissingRegistryIsFetchedFromTheTuamServer()
        {
            // Without a registry file the login page shows the registry access error and asks for
            // a server URL and admin credentials.
            WithRegistry(null, () =>
            {
                SiteSession session = new SiteSession();
                Assert.Contains(SharedMessages.REGISTRY_ACCESS_ERROR, session.Get("login.aspx"));
                Func<string, string, string, string> post = (url, user, password) => session.Post("LoginButton",
                    Values("ServerURLTextBox", url, "AdminUserIdTextBox", user, "PasswordTextBox", password));
                Assert.Contains(WebLabels.LoginError, post(TestEnvironment.ServerUrl, "admin", "wrong"));
                Assert.Contains(string.Format(WebLabels.LoginAuthError, "jsmith"), post(TestEnvironment.ServerUrl, "jsmith", "ldapjsmith"));
                // An unreachable server gives the server error; none of the failed attempts may
                // create the registry file.
                Assert.Contains(WebLabels.ServerError, post("http://127.0.0.1:1/", "admin", "ldapadmin"));
                Assert.False(File.Exists(SiteRegistry));
                // Only a valid admin logon writes the file and lands on the home page; the path
                // check ignores case.
                Assert.Contains(WebLabels.LoginStatusLabel, post(TestEnvironment.ServerUrl, "admin", "ldapadmin"));
                Assert.EndsWith("/default.aspx", session.Url.AbsolutePath, StringComparison.OrdinalIgnoreCase);
                Assert.True(File.Exists(SiteRegistry));
            });
        }

        [Fact]
        public void BadDataSourcesAreShown()
        {
            string registry = File.ReadAllText(SiteRegistry);
            // Names a reporting data source in the registry that does not exist.
            WithRegistry(registry.Replace("reporting=\"TUAMDB\"", "reporting=\"NODB\""), () =>
            {
                // Session_Start finds no reporting data source: errors/datasource.aspx; then the session's pages show
                // error.aspx, where the admin fetches the registry from the TUAM server.
                SiteSession session = new SiteSession();
                Assert.Contains("<span id=\"ErrorLabel\">" + string.Format(DataAccessMessages.DATASOURCE_DOES_NOT_EXIST_ERROR, "NODB") + "<", session.Get("login.aspx"));
                Assert.Contains(string.Format(WebLabels.DataSourceNotFound, "NODB"), session.Get("login.aspx"));
                // Signing in as admin from the error page brings back an ordinary page with the
                // status label.
                Assert.Contains(WebLabels.LoginStatusLabel, session.Post("LoginButton",
                    Values("ServerURLTextBox", TestEnvironment.ServerUrl, "AdminUserIdTextBox", "admin", "PasswordTextBox", "ldapadmin")));
            });
            // Every Port= number in the registry becomes 1, so the data source can no longer be
            // reached; the message's newlines appear as <br /> in the page.
            string badPort = System.Text.RegularExpressions.Regex.Replace(registry, "Port=\\d+", "Port=1");
            WithRegistry(badPort, () =>
                Assert.Contains(string.Format(SharedMessages.DATASOURCE_INVALID_ERROR.Replace("\n", "<br />"), "TUAMDB"),
                    new SiteSession().Get("login.aspx")));
        }

        [Fact]
        public void ErrorPagesOpen()
        {
            SiteSession session = new SiteSession();
            // Opened directly, the page shows both its message and the download link.
            string html = session.Get("errors/reportviewer.aspx");
            Assert.Contains(WebLabels.ReportViewerNotFound, html);
            Assert.Contains(WebLabels.DownloadReportViewer, html);

            // Any other exception in a page (Publish.aspx without a report) shows the general message.
            Assert.Contains(SharedMessages.GENERAL_WEB_ERROR.Replace("\n", "<br />"), SiteSession.LoggedOn("jsmith", "jsmith123").Get("Publish.aspx"));

            // Running a report with the Report Viewer's assembly missing (the site restarts without it, then with it).
            string renderer = Path.Combine(TestEnvironment.SiteRoot, "bin", "Microsoft.Reporting.WebForms.dll");
            // Messages are rendered with line breaks as <br />, so the expected text is converted
            // the same way.
            string notFound = SharedMessages.REPORT_VIEWER_NOT_FOUND_ERROR.Replace("\n", "<br />");
            // Tries up to 40 fresh logons and report runs, half a second apart (about 20 seconds),
            // until the page contains the expected text, then returns the last page for the caller
            // to assert on.
            Func<string, string> runUntil = expected =>
            {
                string page = "";
                for (int i = 0; i < 40 && !page.Contains(expected); i++)
                {
                    System.Threading.Thread.Sleep(500);
                    page = SiteSession.LoggedOn("jsmith", "jsmith123").Get("report.aspx?reportFile=R002.rdl&reportName=R002&type=reports");
                }
                return page;
            };
            // Taking the file out of bin removes the assembly; finally moves it back and waits
            // until a report renders again so later tests find a working site.
            File.Move(renderer, renderer + ".off");
            try
            {
                html = runUntil(notFound);
                Assert.Contains(notFound, html);
                Assert.Contains(WebLabels.DownloadReportViewer, html);
            }
            finally
            {
                File.Move(renderer + ".off", renderer);
                runUntil("class=\"report\"");
            }
        }

        [Fact]
        public void ApplicationStartIsTraced()
        {
            // Only text written after the restart is read, by seeking past the length measured
            // beforehand; a missing log counts as length 0.
            string path = Path.Combine(TestEnvironment.SiteRoot, "App_Data", "trace.log");
            long start = File.Exists(path) ? new FileInfo(path).Length : 0;
            File.SetLastWriteTime(Path.Combine(TestEnvironment.SiteRoot, "web.config"), DateTime.Now); // restarts the application
            string log = "";
            // Up to 20 polls, half a second apart; each request checks that pages are still served
            // and gives the restarted application a request to start on.
            for (int i = 0; i < 20 && !log.Contains("Starting Web Reporting Application"); i++)
            {
                System.Threading.Thread.Sleep(500);
                Assert.Contains(WebLabels.LoginStatusLabel, new SiteSession().Get("default.aspx"));
                // ReadWrite sharing lets the file be opened while the site may still have it open
                // for writing.
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (StreamReader reader = new StreamReader(stream))
                {
                    stream.Seek(start, SeekOrigin.Begin);
                    log = reader.ReadToEnd();
                }
            }
            Assert.Contains("Starting Web Reporting Application", log);
        }
    }
}
