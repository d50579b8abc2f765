/*
 * Checks three things: fetching the registry from the server over REST, how DbHelper fails on a
 * missing, misnamed or unreachable data source, and how settings read from the options table fall
 * back to defaults. Each test instance works on its own temporary registry path. Dispose deletes
 * that file and points the environment back at the shared registry, so the next test is
 * unaffected.
 */
using System;
using System.IO;
using System.Net;
using IBM.TUAM.Common;
using IBM.TUAM.Data;
using IBM.TUAM.Exceptions;
using Xunit;

namespace IBM.TUAM.Tests
{
    public class ConfigurationTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own file name; each
        /// test sets Configuration.RegistryFilePath to it before anything writes it.
        /// </summary>
        private readonly string registry = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");

        public void Dispose()
        {
            // File.Delete does nothing when the file does not exist, as after the download
            // attempts that fail.
            File.Delete(registry);
            TestEnvironment.UseRegistry();
        }

        [Fact]
        public void RegistryFromTheTuamServer()
        {
            Configuration.RegistryFilePath = registry;
            Assert.Equal(HttpStatusCode.Unauthorized, Configuration.RetrieveRegistryViaREST(TestEnvironment.ServerUrl, "admin", "wrong"));
            Assert.Equal(HttpStatusCode.Forbidden, Configuration.RetrieveRegistryViaREST(TestEnvironment.ServerUrl, "jsmith", "ldapjsmith"));
            // Nothing is expected to listen on port 1 of the loopback address; the method reports
            // the failed connection as Unused instead of throwing, and none of the three failures
            // may leave a registry file behind.
            Assert.Equal(HttpStatusCode.Unused, Configuration.RetrieveRegistryViaREST("http://127.0.0.1:1/", "admin", "ldapadmin"));
            Assert.False(File.Exists(registry));

            Assert.Equal(HttpStatusCode.OK, Configuration.RetrieveRegistryViaREST(TestEnvironment.ServerUrl, "admin", "ldapadmin"));
            Assert.Equal(File.ReadAllText(TestEnvironment.RegistryFile), File.ReadAllText(registry));
            Assert.True(DataSource.GetDataSourceNames().Contains("TUAMDB"));
            Assert.Equal(HttpStatusCode.OK, Configuration.EnableWindowsWebReportingViaREST(TestEnvironment.ServerUrl, "admin", "ldapadmin"));
        }

        [Fact]
        public void DataSourceErrors()
        {
            Configuration.RegistryFilePath = registry;
            Assert.Throws<FileNotFoundException>(() => new DbHelper());

            // Only the reporting attribute is rewritten, so the registry names a data source it
            // does not define, and the exception must carry that name.
            File.WriteAllText(registry, File.ReadAllText(TestEnvironment.RegistryFile).Replace("reporting=\"TUAMDB\"", "reporting=\"NODB\""));
            Assert.Equal("NODB", Assert.Throws<DataSourceNotFoundException>(() => new DbHelper()).DatasourceName);

            string text = File.ReadAllText(TestEnvironment.RegistryFile);
            // Skips the five characters of Port= and replaces the value up to the next semicolon
            // with 1, so the data source still exists and is found but cannot connect.
            int port = text.IndexOf("Port=") + 5;
            File.WriteAllText(registry, text.Substring(0, port) + "1" + text.Substring(text.IndexOf(';', port)));
            Assert.False(DataSource.ReportingDataSource.IsValid());
            Assert.Equal("TUAMDB", Assert.Throws<DataSourceInvalidException>(() => new DbHelper().ExecuteScalar("SELECT 1")).DatasourceName);
        }

        [Fact]
        public void SettingsFromTheDatabaseWithDefaults()
        {
            TestEnvironment.UseRegistry();
            DbHelper db = new DbHelper();
            Assert.Equal('~', ConfigurationSettings.Current.LastSortedSequenceCharacter);
            Assert.True(ConfigurationSettings.Current.WebAllowPasswordChange);
            db.ExecuteNonQuery("UPDATE CIMSConfigOptions SET PropertyValue = '45' WHERE PropertyName = 'SessionTimeoutMinutes'", null);
            try
            {
                Assert.Equal(45, ConfigurationSettings.Current.SessionTimeoutMinutes);
                db.ExecuteNonQuery("UPDATE CIMSConfigOptions SET PropertyName = 'xSessionTimeoutMinutes' WHERE PropertyName = 'SessionTimeoutMinutes'", null);
                // Once the option is renamed away, the setting reads as its default of 20; the
                // finally block restores both the name and the value, whichever update ran.
                Assert.Equal(20, ConfigurationSettings.Current.SessionTimeoutMinutes);
            }
            finally
            {
                db.ExecuteNonQuery("UPDATE CIMSConfigOptions SET PropertyName = 'SessionTimeoutMinutes', PropertyValue = '20' WHERE PropertyName IN ('SessionTimeoutMinutes', 'xSessionTimeoutMinutes')", null);
            }
        }
    }
}
