using IBM.TUAM.Common;
using IBM.TUAM.Logging;
using System;
using System.Diagnostics;
using System.Threading;

namespace ASP
{
    public class global_asax : System.Web.HttpApplication
    {
        void Application_Start(object sender, EventArgs e)
        {
			// Start and end are both written under the performance trace type, so the two entries
			// bracket the application's lifetime.
			TUAMLoggerFactory.Logger.Trace(TraceType.Performance, Level.Standard, this.GetType(), "Application_Start", "Starting Web Reporting Application");
        }

        void Application_BeginRequest(Object sender, EventArgs e)
        {

        }

        void Application_AuthenticateRequest(Object sender, EventArgs e)
        {

        }

        void Application_AuthorizeRequest(Object sender, EventArgs e)
        {

        }

        void Application_AcquireRequestState(Object sender, EventArgs e)
        {

        }

        void Application_PreRequestHandlerExecute(Object sender, EventArgs e)
        {

        }

        void Application_PostRequestHandlerExecute(Object sender, EventArgs e)
        {

        }

        void Application_ReleaseRequestState(Object sender, EventArgs e)
        {

        }

        void Application_EndRequest(Object sender, EventArgs e)
        {

        }

        void Application_PreSendRequestHeaders(Object sender, EventArgs e)
        {

        }

        void Application_PreSendRequestContent(Object sender, EventArgs e)
        {

        }

        void Application_End(object sender, EventArgs e)
        {
            //  Code that runs on application shutdown
			TUAMLoggerFactory.Logger.Trace(TraceType.Performance, Level.Standard, this.GetType(), "Application_End", "Web Reporting Application Exit");
        }

        void Application_Error(object sender, EventArgs e)
        {
            // Code that runs when an unhandled error occurs

        }

        /// <summary>
        /// The configured timeout applies only when the registry file exists and the reporting data
        /// source is valid. Otherwise the session keeps the default timeout set for the
        /// application.
        /// </summary>
        void Session_Start(Object sender, EventArgs e)
        {
            // Code that runs on Session start

            // Check if the configuration is valid and set the session timeout.  I have to do it here because we don't have the datasource at Application_Start.
            if (System.IO.File.Exists(Configuration.RegistryFilePath) && IBM.TUAM.Common.DataSource.ReportingDataSource.IsValid())
            {
                Session.Timeout = ConfigurationSettings.Current.SessionTimeoutMinutes;
            }
        }

        void Session_End(Object sender, EventArgs e)
        {
            // Code that runs when a session ends.
            // Note: The Session_End event is raised only when the sessionstate mode
            // is set to InProc in the Web.config file. If session mode is set to StateServer
            // or SQLServer, the event is not raised.

        }

    }
}
