using System;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IBM.TUAM.Tests
{
    /// <summary>
    /// Where scripts/test.sh started the database, the TUAM server stand-in and the site.
    /// </summary>
    public static class TestEnvironment
    {
        public static readonly string RegistryFile = Environment.GetEnvironmentVariable("TUAM_REGISTRY");
        public static readonly string SiteUrl = Environment.GetEnvironmentVariable("TUAM_SITE_URL");
        public static readonly string ServerUrl = Environment.GetEnvironmentVariable("TUAM_SERVER_URL");
        public static readonly string SiteRoot = Environment.GetEnvironmentVariable("TUAM_SITE_ROOT");

        /// <summary>
        /// Points the library at the test registry (and so at the test database).
        /// </summary>
        public static void UseRegistry()
        {
            IBM.TUAM.Common.Configuration.RegistryFilePath = RegistryFile;
        }
    }
}
