using System;
using System.Collections.Specialized;
using System.Data.Common;
using System.Xml;
using IBM.TUAM.Exceptions;
using Npgsql;

namespace IBM.TUAM.Common
{
    public enum ConnectionType
    {
        SqlServer,
        DB2Online,
        Oracle,
        PostgreSQL
    }

    public enum PlatformType
    {
        Windows,
        Unix,
        zOS
    }

    /// <summary>
    /// A data source of the registry file.
    /// Registry: &lt;Registry serverUrl="..."&gt;&lt;DataSources reporting="NAME"&gt;&lt;DataSource name="NAME"
    /// ConnectionType="PostgreSQL" PlatformType="Unix" ConnectionString="..." /&gt;&lt;/DataSources&gt;&lt;/Registry&gt;
    /// </summary>
    public class DataSource
    {
        private readonly string name;
        private readonly ConnectionType connectionType;
        private readonly PlatformType platformType;
        private readonly string connectionString;

        private DataSource(XmlElement element)
        {
            name = element.GetAttribute("name");
            connectionType = (ConnectionType)Enum.Parse(typeof(ConnectionType), element.GetAttribute("ConnectionType"), true);
            platformType = (PlatformType)Enum.Parse(typeof(PlatformType), element.GetAttribute("PlatformType"), true);
            connectionString = element.GetAttribute("ConnectionString");
        }

        public string Name { get { return name; } }

        public ConnectionType ConnectionType { get { return connectionType; } }

        public PlatformType PlatformType { get { return platformType; } }

        public string ConnectionString { get { return connectionString; } }

        /// <summary>
        /// Names of the data sources of the registry.
        /// </summary>
        public static StringCollection GetDataSourceNames()
        {
            StringCollection names = new StringCollection();
            foreach (XmlElement element in Configuration.LoadRegistry().SelectNodes("/Registry/DataSources/DataSource"))
            {
                names.Add(element.GetAttribute("name"));
            }
            return names;
        }

        /// <summary>
        /// The data source that the registry names for reporting; DataSourceNotFoundException when the registry
        /// does not hold it.
        /// </summary>
        public static DataSource ReportingDataSource
        {
            get
            {
                XmlDocument registry = Configuration.LoadRegistry();
                XmlElement dataSources = registry.SelectSingleNode("/Registry/DataSources") as XmlElement;
                string reportingName = (dataSources == null) ? string.Empty : dataSources.GetAttribute("reporting");
                foreach (XmlElement element in registry.SelectNodes("/Registry/DataSources/DataSource"))
                {
                    if (element.GetAttribute("name").Equals(reportingName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return new DataSource(element);
                    }
                }
                throw new DataSourceNotFoundException(reportingName);
            }
        }

        /// <summary>
        /// A new, closed connection to this data source.
        /// </summary>
        internal DbConnection CreateConnection()
        {
            return new NpgsqlConnection(connectionString);
        }

        /// <summary>
        /// True when a connection to the data source can be opened.
        /// </summary>
        public bool IsValid()
        {
            try
            {
                using (DbConnection connection = CreateConnection())
                {
                    connection.Open();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
