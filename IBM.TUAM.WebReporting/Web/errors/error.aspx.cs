using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.IO;
using System.Net;

using IBM.TUAM.Common;
using IBM.TUAM.Messages;
using IBM.TUAM.Exceptions;

/// <summary>
/// Web errors error class.
/// Used for general exception handling situations.  If a page can't handle an error
/// gracefully it performs Response.Redirect redirecting the user to this page.
/// </summary>
public partial class errors_error : System.Web.UI.Page
{
    #region page members

    /// <summary>
    /// Page Load event handler activated everytime the page is requested and 
    /// it will perform a postback from a button event.
    /// Set labels and error.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        IBM.TUAM.Common.Trace.Write(GetType(), "Page_Load", "Start page load");
        // Logs the type name of the stored error, or "null", which tells which branch below is
        // taken.
        IBM.TUAM.Common.Trace.Write(GetType(), "Page_Load", string.Format("Items[Error]={0}",
            (this.Context.Items["error"] == null) ? "null" : this.Context.Items["error"].GetType().Name));

        if (this.Page.IsPostBack)
        {
            // Runs every validator, including the server login check and its REST calls, so
            // Page.IsValid is set before LoginButton_ServerClick reads it.
            this.Page.Validate();
        }

        // Texts are set on the first request only; view state carries them across postbacks.
        if (!this.Page.IsPostBack)
        {
            //Set the login button text
            this.LoginButton.Text = WebLabels.Continue;

            //set the heading for ituam error page
            this.HeadingLabel.Text = WebLabels.ErrorHeading;

            //set server url text areas
            this.EnterServerLabel.Text = WebLabels.EnterServer;
            this.ServerURLLabel.Text = WebLabels.ServerURL;
            this.AdminUserIdLabel.Text = WebLabels.AdminUserId;
            this.PasswordLabel.Text = WebLabels.Password;

            //Setup required validator fields
            this.ServerURLRequiredValidator.Text = WebLabels.Required;
            this.ServerURLRequiredValidator.ErrorMessage = WebLabels.ServerURLRequired;
            this.AdminUserIdRequiredValidator.Text = WebLabels.Required;
            this.AdminUserIdRequiredValidator.ErrorMessage = WebLabels.UserIdRequired;
            this.PasswordRequiredValidator.Text = WebLabels.Required;
            this.PasswordRequiredValidator.ErrorMessage = WebLabels.PasswordRequired;

            //Set tooltips for the fields - shows up when mouse hovers over field
            this.ServerURLTextBox.ToolTip = WebLabels.ServerURL;
            this.AdminUserIdTextBox.ToolTip = WebLabels.AdminUserId;
            this.PasswordTextBox.ToolTip = WebLabels.Password;
        }

        //Check for an error message - depending on type of exception set the appropriate
        //error message / action
        if (this.Context.Items["error"] != null)
        {
            // If the item is not an Exception, "as" gives null, every "is" test fails, and the
            // generic branch runs.
            Exception ex = this.Context.Items["error"] as Exception;
            // The first matching type wins, so a type tested earlier takes precedence over any
            // base type tested later.
            if (ex is ReportViewerNotFoundException)
            {
                //ReportViewerNotFoundException - reportviewer not installed on server
                this.Page.Title = WebLabels.ReportViewerNotFound;
                this.HeadingLabel.Text = WebLabels.ReportViewerNotFound;
                // Newlines become <br /> tags so that the label renders the message on separate
                // lines.
                this.MessageLabel.Text = SharedMessages.REPORT_VIEWER_NOT_FOUND_ERROR.Replace("\n", "<br />");
                this.HyperLink.Text = WebLabels.DownloadReportViewer;
                this.HyperLink.NavigateUrl = "http://www.microsoft.com/downloads/details.aspx?FamilyID=a941c6b2-64dd-4d03-9ca7-4017a0d164fd";
                this.EnterServerLabel.Visible = false;
                this.PasswordTable.Visible = false;
            }
            else if (ex is RegistryAccessException || ex is FileNotFoundException)
            {
                //RegistryAccessException - error retrieving tuam.cfg via REST api
                this.Page.Title = WebLabels.RegistryAccessHeading;
                // The server, user and password fields are shown so the admin can retrieve the
                // configuration again through the Continue button.
                this.HeadingLabel.Text = WebLabels.RegistryAccessHeading;
                this.MessageLabel.Text = SharedMessages.REGISTRY_ACCESS_ERROR;
                this.HyperLink.Visible = false;
                this.EnterServerLabel.Visible = true;
                this.PasswordTable.Visible = true;
            }
            else if (ex is DataSourceNotFoundException)
            {
                //datasource not found error
                DataSourceNotFoundException dsne = ex as DataSourceNotFoundException;
                this.HeadingLabel.Text = string.Format(WebLabels.DataSourceNotFound, dsne.DatasourceName);
                this.MessageLabel.Text = string.Format(DataAccessMessages.DATASOURCE_DOES_NOT_EXIST_ERROR, dsne.DatasourceName);
                this.Page.Title = string.Format(WebLabels.DataSourceNotFound, dsne.DatasourceName);
                this.HyperLink.Visible = false;
                this.EnterServerLabel.Visible = true;
                this.PasswordTable.Visible = true;
            }
            else if (ex is DataSourceInvalidException)
            {
                //invalid datasource error
                DataSourceInvalidException dsie = ex as DataSourceInvalidException;

                this.HeadingLabel.Text = string.Format(WebLabels.InvalidDatasource,
                                        dsie.DatasourceName);
                this.Page.Title = string.Format(WebLabels.InvalidDatasource,
                                        dsie.DatasourceName);

                string error = SharedMessages.DATASOURCE_INVALID_ERROR; //default

                // The message depends on the reporting datasource: one for Oracle, one for
                // DB2Online on zOS, and the default otherwise.
                DataSource ds = DataSource.ReportingDataSource;
                if (ds.ConnectionType == ConnectionType.Oracle)
                {
                    error = SharedMessages.DATASOURCE_INVALID_ORACLE_ERROR;
                }
                else if (ds.ConnectionType == ConnectionType.DB2Online && ds.PlatformType == PlatformType.zOS)
                {
                    error = SharedMessages.DATASOURCE_INVALID_ZOS_ERROR;
                }

                // Newlines are replaced before formatting, and {0} in the chosen message receives
                // the datasource name.
                this.MessageLabel.Text = string.Format(error.Replace("\n", "<br />"), dsie.DatasourceName);
                this.HyperLink.Visible = false;
                this.PasswordTable.Visible = true;
                this.EnterServerLabel.Visible = true;
            }
            else if (ex is InvalidOperationException)
            {
                //datasource invalid error - could be oracle not installed, or invalid datasource
                //Oracle not installed results in an InvalidOperationException
                InvalidOperationException ioe = ex as InvalidOperationException;

                this.HeadingLabel.Text = string.Format(WebLabels.InvalidDatasource);
                this.Page.Title = string.Format(WebLabels.InvalidDatasource);

                string error = SharedMessages.DATASOURCE_INVALID_ERROR; //default

                DataSource ds = DataSource.ReportingDataSource;
                if (ds.ConnectionType == ConnectionType.Oracle)
                {
                    error = SharedMessages.DATASOURCE_INVALID_ORACLE_ERROR;
                }
                else if (ds.ConnectionType == ConnectionType.DB2Online && ds.PlatformType == PlatformType.zOS)
                {
                    error = SharedMessages.DATASOURCE_INVALID_ZOS_ERROR;
                }

                // The exception itself is the format argument, so {0} becomes ioe.ToString(): its
                // type, message and stack trace.
                this.MessageLabel.Text = string.Format(error.Replace("\n", "<br />"), ioe);
                this.HyperLink.Visible = false;
                this.PasswordTable.Visible = true;
                this.EnterServerLabel.Visible = true;
            }
            else if (ex is IllegalAccessException)
            {
                //illegal access error - web or report do not have permissions
                this.Page.Title = WebLabels.ReportAccessHeading;
                this.HeadingLabel.Text = WebLabels.ReportAccessHeading;
                this.MessageLabel.Text = SharedMessages.REPORT_ACCESS_ERROR;
                this.HyperLink.Visible = false;
                // Access errors hide both the login form and the link, leaving only the message.
                this.EnterServerLabel.Visible = false;
                this.PasswordTable.Visible = false;
            }
            else
            {
                //generic error
                this.HeadingLabel.Text = WebLabels.ErrorHeading;
                this.Page.Title = WebLabels.ErrorHeading;
                this.MessageLabel.Text = SharedMessages.GENERAL_WEB_ERROR.Replace("\n", "<br />");
                this.HyperLink.Visible = false;
                this.PasswordTable.Visible = false;
                this.EnterServerLabel.Visible = false;
            }
        }
    }

    /// <summary>
    /// Login button (ServerClick) event handler
    /// Called when the login button is clicked, causing a postback.
    /// Validates the postback, and if ok then redirects back to ~/Default.aspx.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void LoginButton_ServerClick(object sender, EventArgs e)
    {
        if (this.Page.IsValid)
        {
            // Reached only when all validators passed, including the REST login check; the
            // redirect ends this response.
            Response.Redirect("~/Default.aspx");
        }
        else
        {
            this.Page.Title = WebLabels.FormValidationErrors;
        }
    }

    /// <summary>
    /// Login Validator (ServerValidate) event which derives
    /// the success or failure of the login button clicked event.
    /// When returning from the event the args.IsValid property determines
    /// if the postback is successful or not.
    /// </summary>
    /// <param name="source"></param>
    /// <param name="args"></param>
    protected void AdminLoginValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        try
        {
            // Starts out invalid, so any path that does not reach an OK status fails validation.
            args.IsValid = false;
            HttpStatusCode results = IBM.TUAM.Common.Configuration.RetrieveRegistryViaREST(ServerURLTextBox.Text,
                AdminUserIdTextBox.Text, PasswordTextBox.Text);

            IBM.TUAM.Common.Trace.Write(GetType(), "AdminLogin - RetrieveRegistryViaREST - ", results.ToString());

            // Enabling is attempted only after the registry was retrieved; results is overwritten,
            // so the checks below see the status of the second call.
            if (results == HttpStatusCode.OK)
            {
                //enable windows reporting
                results = IBM.TUAM.Common.Configuration.EnableWindowsWebReportingViaREST(ServerURLTextBox.Text,
                    AdminUserIdTextBox.Text, PasswordTextBox.Text);

                IBM.TUAM.Common.Trace.Write(GetType(), "AdminLogin - EnableWindowsWebReportingViaREST - ", results.ToString());
            }

            if (results == HttpStatusCode.OK)
            {
                args.IsValid = true;
            }

            // Each failing status maps to its own message; anything not listed falls to
            // UnknownError.
            if (!args.IsValid)
            {
                //could not get registry - registry.cfg is invalid or missing
                if (results == HttpStatusCode.Unauthorized)
                {
                    AdminLoginValidator.ErrorMessage = WebLabels.LoginError;
                }
                else if (results == HttpStatusCode.Forbidden)
                {
                    // The entered user id is named because the login was recognised but refused.
                    AdminLoginValidator.ErrorMessage = string.Format(WebLabels.LoginAuthError, AdminUserIdTextBox.Text);
                }
                else if (results == HttpStatusCode.Unused)
                {
                    // HttpStatusCode.Unused is status 306.
                    AdminLoginValidator.ErrorMessage = WebLabels.ServerError;
                }
                else
                {
                    AdminLoginValidator.ErrorMessage = WebLabels.UnknownError;
                }

                IBM.TUAM.Common.Trace.Write(GetType(), "AdminLogin - args are invalid - ", AdminLoginValidator.ErrorMessage);

            }
        }
        catch (Exception ex)
        {
            // Any exception from the REST calls counts as a failed login; the details go only to
            // the trace.
            args.IsValid = false;
            AdminLoginValidator.ErrorMessage = WebLabels.RetrieveRegistryException;
            IBM.TUAM.Common.Trace.Write(GetType(), "LoginValidator_ServerValidate", ex.ToString());
        }
    }
    #endregion
}
