/*
 * Tests the user logon and profile classes directly against the test database, without the site;
 * xUnit builds a new instance per test, so the constructor points the data library at the test
 * registry before each one. Database logon, logon through the server when UseLDAPinWWR is on,
 * password change and profile persistence are covered, and each test that changes the option, a
 * password or profile rows undoes it in a finally block through Execute.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using IBM.TUAM.Common;
using IBM.TUAM.Data;
using IBM.TUAM.Web;
using Xunit;

namespace IBM.TUAM.Tests
{
    /// <summary>
    /// Logon (database and TUAM server), password change and the user profile.
    /// </summary>
    public class UserTests
    {
        public UserTests()
        {
            TestEnvironment.UseRegistry();
        }

        private static void Execute(string sql, string name, string value)
        {
            DbHelper db = new DbHelper();
            db.ExecuteNonQuery(sql, new[] { db.CreateParameter("name", DbType.String, name), db.CreateParameter("value", DbType.String, value) });
        }

        [Fact]
        public void LogonChecksThePasswordInTheDatabaseAndLoadsTheUser()
        {
            User user = User.Logon("jsmith", "jsmith123");
            Assert.True(user.IsAuthenticated);
            Assert.Equal(HttpStatusCode.OK, user.HttpStatusCode);
            Assert.Equal("jsmith", user.Name);
            Assert.Equal("John Smith", user.FullName);
            Assert.Equal("USERS", user.GroupId);
            Assert.False(user.IsInRole("Admin"));
            Assert.Equal("STANDARD", user.AccountStructure);
            Assert.Equal(new DateTime(2026, 10, 31), user.LastReportingDate);
            Assert.Same(user, user.Identity);

            User admin = User.Logon("admin", "admin123");
            Assert.True(admin.IsInRole("Admin"));
            Assert.Equal("ADMIN", admin.GroupId);
            // An admin without a last reporting date gets DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, admin.LastReportingDate);

            // A failed logon gives an unauthenticated user with an empty name rather than null; an
            // unknown user ID is refused too.
            User wrong = User.Logon("jsmith", "ldapjsmith");
            Assert.False(wrong.IsAuthenticated);
            Assert.Equal(string.Empty, wrong.Name);
            Assert.False(User.Logon("nobody", "jsmith123").IsAuthenticated);
        }

        [Fact]
        public void LogonAsksTheTuamServerWhenLdapIsOn()
        {
            const string setLdap = "UPDATE CIMSConfigOptions SET PropertyValue = @value WHERE PropertyName = @name";
            // Temporary file for a registry copy that points at a port with no listener.
            string registry = Path.GetTempFileName();
            try
            {
                Execute(setLdap, "UseLDAPinWWR", "Y");

                User user = User.Logon("admin", "ldapadmin");
                Assert.Equal(HttpStatusCode.OK, user.HttpStatusCode);
                Assert.True(user.IsAuthenticated);
                Assert.Equal("Ann Admin", user.FullName);
                Assert.True(user.IsInRole("Admin"));

                user = User.Logon("admin", "admin123");
                // Status codes tell the cases apart: OK on success, Unauthorized for a wrong
                // password, Forbidden for an account the server denies.
                Assert.Equal(HttpStatusCode.Unauthorized, user.HttpStatusCode);
                Assert.False(user.IsAuthenticated);

                user = User.Logon("mdenied", "ldapdenied");
                Assert.Equal(HttpStatusCode.Forbidden, user.HttpStatusCode);
                Assert.False(user.IsAuthenticated);

                string result;
                // In this mode the change is refused and result holds a message.
                Assert.False(User.Logon("jsmith", "ldapjsmith").ChangePassword("other", out result));
                Assert.NotEmpty(result);

                // Port 0 lets the system pick a free port; stopping the listener leaves that port
                // with nothing listening.
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int closedPort = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                // The copy swaps the configured server URL for that address, so logon cannot reach
                // the server and reports HttpStatusCode.Unused.
                File.WriteAllText(registry, File.ReadAllText(TestEnvironment.RegistryFile)
                    .Replace(Configuration.ServerUrl, string.Format("http://127.0.0.1:{0}/", closedPort)));
                Configuration.RegistryFilePath = registry;
                user = User.Logon("admin", "ldapadmin");
                Assert.Equal(HttpStatusCode.Unused, user.HttpStatusCode);
                Assert.False(user.IsAuthenticated);
            }
            finally
            {
                // The library goes back to the test registry before the SQL reset, since
                // UseRegistry is what points it at the test database.
                TestEnvironment.UseRegistry();
                File.Delete(registry);
                Execute(setLdap, "UseLDAPinWWR", "N");
            }
        }

        [Fact]
        public void ChangePasswordChangesTheLogonPassword()
        {
            string result;
            // A failed logon cannot change the password.
            Assert.False(User.Logon("jsmith", "wrong").ChangePassword("jsmith456", out result));
            Assert.NotEmpty(result);
            try
            {
                Assert.True(User.Logon("jsmith", "jsmith123").ChangePassword("jsmith456", out result));
                Assert.True(User.Logon("jsmith", "jsmith456").IsAuthenticated);
                Assert.False(User.Logon("jsmith", "jsmith123").IsAuthenticated);
            }
            finally
            {
                // Restores the hex SHA-256 of the original password so other tests can log on with
                // it.
                Execute("UPDATE CIMSUser SET Password = encode(sha256(convert_to(@value, 'UTF8')), 'hex') WHERE UserID = @name", "jsmith", "jsmith123");
            }
        }

        [Fact]
        public void ProfileIsSavedAndLoadedAtTheNextLogon()
        {
            try
            {
                UserProfile profile = User.Logon("jsmith", "jsmith123").Profile;
                Assert.Equal("STANDARD", profile.AccountCodeStructure);
                Assert.Equal(1, profile.InvoiceLevel);
                Assert.Equal(2, profile.AccountLength);
                Assert.Equal(string.Empty, profile.RateCode1);
                Assert.Empty(profile.ReportExpandedNodes);

                profile.TopN = 7;
                profile.DateStart = new DateTime(2025, 3, 1);
                profile.HidePublishUser = true;
                profile.ReportExpandedNodes = new List<string> { "1", "5" };
                // Saving twice checks that a second save replaces the stored item: the next logon
                // reads "y".
                profile.SetItem("Detail", "x");
                profile.Save();
                profile.SetItem("Detail", "y");
                profile.Save();

                profile = User.Logon("jsmith", "jsmith123").Profile;
                Assert.Equal(7, profile.TopN);
                Assert.Equal(new DateTime(2025, 3, 1), profile.DateStart);
                Assert.True(profile.HidePublishUser);
                Assert.Equal(new List<string> { "1", "5" }, profile.ReportExpandedNodes);
                // Items are looked up without regard to case: set as "Detail", read as "DETAIL".
                Assert.Equal("y", profile.GetItem("DETAIL"));
            }
            finally
            {
                // Removes the profile rows so the defaults checked above hold on the next run.
                Execute("DELETE FROM CIMSUserProfile WHERE UserID = @name", "jsmith", null);
            }
        }

        [Fact]
        public void ItemChangedIsRaisedOnlyWhenAValueChanges()
        {
            UserProfile profile = User.Logon("admin", "admin123").Profile;
            List<string> keys = new List<string>();
            profile.ItemChanged += new UserProfile.ItemChangedHandler(keys.Add);

            // The same value set twice raises once, and InvoiceLevel set by item and then by
            // property raises once, so both write one stored value; keys are reported upper-case
            // whatever case was used.
            profile.AccountCodeStructure = "DIVISION";
            profile.AccountCodeStructure = "DIVISION";
            profile.SetItem("invoiceLevel", "2");
            profile.InvoiceLevel = 2;

            Assert.Equal(new[] { "ACCOUNTCODESTRUCTURE", "INVOICELEVEL" }, keys);
            // Changing the account code structure also changed AccountLength, here to 9.
            Assert.Equal(9, profile.AccountLength);
        }
    }
}
