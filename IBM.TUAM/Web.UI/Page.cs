using System;
using System.Reflection;
using System.Web;
using IBM.TUAM.Common;

namespace IBM.TUAM.Web.UI
{
    /// <summary>
    /// Base of the site's pages: the session's user, the configuration settings, the logon check and error handling.
    /// </summary>
    public class Page : System.Web.UI.Page
    {
        /// <summary>
        /// The session's user; anonymous when nobody logged on.
        /// </summary>
        public new User User
        {
            get { return IBM.TUAM.Web.User.Current; }
        }

        /// <summary>
        /// The configuration settings of the reporting data source.
        /// </summary>
        public ConfigurationSettings ConfigSettings
        {
            get { return ConfigurationSettings.Current; }
        }

        /// <summary>
        /// Puts the user in Context.User and sends an anonymous user to the login page,
        /// except on the login and home pages.
        /// </summary>
        protected override void OnPreInit(EventArgs e)
        {
            User user = User;
            Context.User = user;
            user.Profile.ClearItemChangedHandlers();
            string page = VirtualPathUtility.GetFileName(Request.CurrentExecutionFilePath);
            if (!user.IsAuthenticated && !page.Equals("login.aspx", StringComparison.OrdinalIgnoreCase)
                && !page.Equals("default.aspx", StringComparison.OrdinalIgnoreCase))
            {
                string applicationPath = Request.ApplicationPath.TrimEnd('/');
                string url = Request.RawUrl;
                user.RedirectUrl = url.StartsWith(applicationPath + "/", StringComparison.OrdinalIgnoreCase)
                    ? "~" + url.Substring(applicationPath.Length) : url;
                Response.Redirect("~/login.aspx");
            }
            base.OnPreInit(e);
        }

        /// <summary>
        /// Saves the changes of the user's profile at the end of the request.
        /// </summary>
        protected override void OnUnload(EventArgs e)
        {
            base.OnUnload(e);
            try
            {
                User.Profile.Save();
            }
            catch (Exception ex)
            {
                IBM.TUAM.Common.Trace.Write(GetType(), "OnUnload", ex.ToString());
            }
        }

        /// <summary>
        /// Shows an unhandled error on the error page.
        /// </summary>
        protected override void OnError(EventArgs e)
        {
            base.OnError(e);
            Exception error = Server.GetLastError();
            if (error == null)
            {
                return;
            }
            while ((error is HttpUnhandledException || error is TargetInvocationException) && error.InnerException != null)
            {
                error = error.InnerException;
            }
            IBM.TUAM.Common.Trace.Write(GetType(), "OnError", error.ToString());
            Context.Items["error"] = error;
            Server.ClearError();
            Response.Clear();
            Server.Transfer("~/errors/error.aspx");
        }
    }
}
