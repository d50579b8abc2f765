using System;
using IBM.TUAM.Messages;

namespace IBM.TUAM.Exceptions
{
    /// <summary>
    /// The data source named in the registry does not exist.
    /// </summary>
    public class DataSourceNotFoundException : Exception
    {
        private readonly string datasourceName;

        public DataSourceNotFoundException(string datasourceName)
            : base(string.Format(DataAccessMessages.DATASOURCE_DOES_NOT_EXIST_ERROR, datasourceName))
        {
            this.datasourceName = datasourceName;
        }

        public string DatasourceName
        {
            get { return datasourceName; }
        }
    }

    /// <summary>
    /// The data source exists but can't be reached with its connection settings.
    /// </summary>
    public class DataSourceInvalidException : Exception
    {
        private readonly string datasourceName;

        public DataSourceInvalidException(string datasourceName, Exception innerException)
            : base(DataAccessMessages.DATASOURCE_ACCESS_ERROR, innerException)
        {
            this.datasourceName = datasourceName;
        }

        public string DatasourceName
        {
            get { return datasourceName; }
        }
    }

    /// <summary>
    /// The user may not access the requested report or page.
    /// </summary>
    public class IllegalAccessException : Exception
    {
        public IllegalAccessException()
            : base("Access denied.")
        {
        }
    }

    /// <summary>
    /// The report viewer is not installed on the server.
    /// </summary>
    public class ReportViewerNotFoundException : Exception
    {
        public ReportViewerNotFoundException(Exception innerException)
            : base("Report viewer not found.", innerException)
        {
        }
    }

    /// <summary>
    /// The registry file could not be read.
    /// </summary>
    public class RegistryAccessException : Exception
    {
        public RegistryAccessException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
