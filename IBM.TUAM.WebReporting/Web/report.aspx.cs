using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using IBM.TUAM.Messages;
using IBM.TUAM.Web;
using IBM.TUAM.Reporting;

public partial class Report_ : IBM.TUAM.Web.UI.Page
{
    private ReportWrapper reportWrapper;

    /// <summary>
    /// Sets up Input Parameters Controls
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        // Lists to determine parameters that need to be displayed and avoid duplicates
        List<string> parametersList = new List<string>();
        // Names are stored in lowercase. The embedded list holds names filled by the page or a
        // custom control, and the other list holds names that still need a generic control.
        List<string> imbeddedParameters = new List<string>();

        // Imbedded Input Parameters
        // these parameters will be automatically supplied in the output line
        imbeddedParameters.Add("userid");
        imbeddedParameters.Add("serverurl");
        imbeddedParameters.Add("reporttitle");

        // The panel becomes visible only if some parameter lacks a value and does not allow blank.
        // Otherwise Page_Load runs the report at once.
        this.ParameterPanel.Visible = false;
        reportWrapper = new ReportWrapper(ReportFile);
        reportWrapper.Name = ReportNameText;

        // Find remaining input parameters and load either a general control
        // or a custom control for custom parameters classes specific to this report file
        foreach (ReportParameterInfo param in reportWrapper.ReportParameterInfo)
        {
            // Determine what input parameter fields should be visible or hidden
            if (SetParameterValue(param))
            {
                // Parameter still needs a value. So set ParameterPanel to visible.
                ParameterPanel.Visible = true;
            }

            // If control exists for stored report, use custom control
            if (param.ControlUrl.Length > 0)
            {
                // Controls are created in Init with the same ID on every request, so view state
                // and posted values map back to them.
                Control c = Page.LoadControl(param.ControlUrl);
                c.ID = param.Name;
                this.ParameterPanel.Controls.Add(c);

                // Set Control Properties
                IBM.TUAM.Reporting.ReportParameterControl control = c as IBM.TUAM.Reporting.ReportParameterControl;
                if (control != null)
                {
                    control.ParameterInfo = param;

                    // Build a list of Imbedded Parameters defined for this control
                    foreach (string parameterName in control.ReportParameterNames)
                    {
                        // Because the comparison is in lowercase, a custom control claiming
                        // "RateGroup" also suppresses a generic control for "rategroup".
                        if (!imbeddedParameters.Contains(parameterName.ToLowerInvariant())) imbeddedParameters.Add(parameterName.ToLowerInvariant());
                    }
                }
            }
            // Otherwise, use general control
            else
            {
                // Names that differ only in case get a single generic control.
                if (!parametersList.Contains(param.Name.ToLowerInvariant())) parametersList.Add(param.Name.ToLowerInvariant());
            }
        }

        // Go through all the parameters not handled in the custom controls
        foreach (string parameterName in parametersList)
        {
            // If parameter is not included in custom controls, use generic controls
            if (!imbeddedParameters.Contains(parameterName))
            {
                IBM.TUAM.Reporting.ReportParameterInfo param = reportWrapper.GetReportParameterInfo(parameterName);
                // Hidden parameters get no control. Their value comes only from the default, the
                // form or the query string.
                if (param.Visible)
                {
                    Control c = Page.LoadControl("~/parameters/ParameterControl.ascx");
                    c.ID = param.Name;

                    // Set Control Properties
                    IBM.TUAM.Reporting.ReportParameterControl control = c as IBM.TUAM.Reporting.ReportParameterControl;
                    if (control != null)
                    {
                        control.ParameterInfo = param;
                    }

                    this.ParameterPanel.Controls.Add(c);
                }
            }
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // When there is nothing to prompt for, the report is shown immediately. Server.Transfer
        // ends this request, so the setup below is skipped in that case.
        if (!Page.IsPostBack && !ParameterPanel.Visible)
        {
            if (Request.QueryString["mainList"] != null)
            {
                // mainList marks a request that came from the report list.
                Page.Items.Add("returnUrl", "~/reportlist.aspx");
            }
            ViewReport();
        }
        if (!(Page.IsPostBack))
        {
            ReportName.Text = HttpUtility.HtmlEncode(ReportNameText);
            SubmitButton.Text = WebLabels.OK;
            CancelButton.Text = WebLabels.CANCEL;
            ParameterPromptLabel.Text = WebLabels.ReportParameterPrompt;

            // A drilldown runs in its own window, so Cancel closes that window instead of
            // navigating.
            if (IsDrilldown){
                MasterPage.ShowMainMenu = false;
                CancelButton.Text = WebLabels.CloseText;
                CancelButton.OnClientClick = "javascript:window.close();";
            }
        }

        Page.Title = String.Format(WebLabels.ReportTitle, HttpUtility.HtmlEncode(ReportNameText));
        Page.SetFocus(this.SubmitButton);
    }

    /// <summary>
    /// Sets the value for the patermeter
    /// </summary>
    /// <param name="param">The parameter to set</param>
    /// <returns>true - if the value had to be set from the form</returns>
    private bool SetParameterValue(ReportParameterInfo param)
    {
        // Reset parameter value if item is imbedded.
        if (param.Name.Equals("userid", StringComparison.InvariantCultureIgnoreCase))
        {
            // Embedded values always overwrite whatever the form or query string sent under the
            // same name.
            param.Value = User.Name;
        }
        else if (param.Name.Equals("serverurl", StringComparison.InvariantCultureIgnoreCase))
        {
            param.Value = ServerPath;
        }
        else if (param.Name.Equals("reporttitle", StringComparison.InvariantCultureIgnoreCase))
        {
            param.Value = ReportNameText;
        }
        else
        {
            // If parameter has a default value and is not displayed
            if (param.HasDefault && !param.Visible)
            {
                // For other parameters the precedence is hidden default, then form value, then
                // query string, each one overwriting the previous.
                param.Value = param.Default;
            }

            // Get Parameter value from Form
            if (Request.Form[param.Name] != null) param.Value = Request.Form[param.Name];

            // Get Parameter value from Querystring
            if (Request.QueryString[param.Name] != null) param.Value = Request.QueryString[param.Name];

            // If parameter does not have a value but allowBlank is true, set the value to emptyString
            if (param.HasValue == false && param.AllowBlank == true && (param.DataType == System.TypeCode.String))
            {
                // A blank is substituted only for string parameters. A blank-allowed parameter of
                // another type stays without a value, yet the return below still treats it as
                // satisfied.
                param.Value = string.Empty;
            }
        }

        // Determine if Parameter Value needs to be set or not
        return !param.HasValue && !param.AllowBlank;
    }

    /// <summary>
    /// Redirect to report viewer.
    /// </summary>
    private void ViewReport()
    {
        Session["ReportWrapper"] = reportWrapper;
        // With preserveForm true, the posted form and query string remain available to
        // reportviewer.aspx. The wrapper itself is passed through session.
        Server.Transfer("~/reportviewer.aspx", true);
    }

    /// <summary>
    /// Check to see if all the parameters have a value
    /// </summary>
    protected void CustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // Update Values using Custom Parameter Controls.
        foreach (Control c in this.ParameterPanel.Controls)
        {
            IBM.TUAM.Reporting.ReportParameterControl control = c as IBM.TUAM.Reporting.ReportParameterControl;
            if (control != null)
            {
                // Custom controls write their values into the parameter infos first, so those
                // parameters are not reported as missing below.
                control.SetValues();
            }
        }

        // Retrieve all parameters
        foreach (ReportParameterInfo param in reportWrapper.ReportParameterInfo)
        {
            // Get Values from request if there is no value set and the value is not allow null
            if (!param.HasValue && SetParameterValue(param))
            {
                // If at least one Parameter does not have a value, Set the ValidatorSummary
                args.IsValid = false;
                // When several parameters are missing, only the last one's name ends up in the
                // message.
                this.CustomValidator.ErrorMessage = String.Format(WebLabels.ParameterValueNotFound, param.Name);
            }
        }
    }

    protected void SubmitButton_Click(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
            ViewReport();
        }
        else
        {
            Page.Title = WebLabels.FormValidationErrors;
        }
    }

    protected void CancelButton_Click(object sender, EventArgs e)
    {
        Response.Redirect(CancelUrl);
    }

    private string ServerPath
    {
        get
        {
            // Keeps everything up to and including the last slash. For example, a path ending in
            // /app/report.aspx yields the part ending in /app/.
            return Request.Url.GetLeftPart(UriPartial.Path).Substring(0, Request.Url.GetLeftPart(UriPartial.Path).LastIndexOf("/") + 1);
        }
    }

    #region Properties
    /// <summary>
    /// Gets the panel containing the input parameter controls.
    /// </summary>
    public System.Web.UI.WebControls.PlaceHolder ParameterContainer
    {
        get { return this.ParameterPanel; }
    }

    /// <summary>
    /// Gets the ReportWrapper object
    /// </summary>
    public IBM.TUAM.Reporting.ReportWrapper ReportWrapper
    {
        get { return reportWrapper; }
    }

    public string ReportFile
    {
        get
        {
            // Get report file name
            string reportFileName = Request.QueryString["ReportFile"] != null ? Request.QueryString["ReportFile"] : "";

            // If report is published, determine if user has permission.
            // If not, throw exception, else create the path
            if (Request.QueryString["published"] != null)
            {
                // Keep the file inside the published reports of its type, named from there
                string folder = System.IO.Path.GetFullPath(System.IO.Path.Combine(ConfigSettings.LocationSavedReports, ReportType));
                // Backslashes are normalised before GetFullPath resolves ".." segments, so the
                // prefix check below compares real locations.
                string fullName = System.IO.Path.GetFullPath(System.IO.Path.Combine(folder, reportFileName.Replace('/', '\\')));
                // The trailing separator stops a sibling folder sharing the prefix, such as
                // reports2, from passing. It also rejects the folder itself.
                if (!fullName.StartsWith(folder + System.IO.Path.DirectorySeparatorChar)) throw new IBM.TUAM.Exceptions.IllegalAccessException();
                // The name is rebuilt relative to the folder with forward slashes, so the user/
                // and group/ checks see the normalised form.
                reportFileName = fullName.Substring(folder.Length + 1).Replace('\\', '/');

                // User
                if (reportFileName.StartsWith("user"))
                {
                    // Check to see if user has permission to access file
                    if (reportFileName.StartsWith("user/" + User.Name + "/") || User.IsInRole("Admin"))
                    {
                        string path = System.IO.Path.Combine(ConfigSettings.LocationSavedReports, ReportType);
                        return System.IO.Path.Combine(path, reportFileName.Replace('/', '\\'));
                    }
                    else
                    {
                        throw new IBM.TUAM.Exceptions.IllegalAccessException();
                    }
                }
                // Group
                else if (reportFileName.StartsWith("group"))
                {
                    // Check to see if user has permission to access file
                    if (reportFileName.StartsWith("group/" + User.GroupId + "/") || User.IsInRole("Admin"))
                    {
                        string path = System.IO.Path.Combine(ConfigSettings.LocationSavedReports, ReportType);
                        return System.IO.Path.Combine(path, reportFileName.Replace('/', '\\'));
                    }
                    else
                    {
                        throw new IBM.TUAM.Exceptions.IllegalAccessException();
                    }
                }
                // Global
                else
                {
                    string path = System.IO.Path.Combine(ConfigSettings.LocationSavedReports, ReportType);
                    return System.IO.Path.Combine(path, reportFileName.Replace('/', '\\'));
                }
            }
            // If not stored published report, just return file name from querystring, without its folders
            else
            {
                // Unpublished names keep only the file name, so any folders given in the query
                // string are dropped.
                return System.IO.Path.GetFileName(reportFileName);
            }
        }
    }

    public string ReportNameText
    {
        get
        {
            return (Request.QueryString["ReportName"] == null) ? WebLabels.ReportName : Request.QueryString["ReportName"];
        }
    }

    public string CancelUrl
    {
        get
        {
            return String.Format("~/reportlist.aspx?type={0}", this.ReportType);
        }
    }

    public string ReportType
    {
        get
        {
            string type = Request.QueryString["type"];
            // Any value other than spreadsheets, compared case-insensitively, maps to reports.
            // Only these two folder names ever reach path building.
            return type == null || !type.Equals("spreadsheets", StringComparison.InvariantCultureIgnoreCase) ?
                "reports" : "spreadsheets";
        }
    }

    public bool HasInputParameters
    {
        get
        {
            return ParameterPanel.Visible;
        }
    }

    public bool IsDrilldown
    {
        get
        {
            return Request.QueryString["drill"] != null &&
                Request.QueryString["drill"].Equals("true");
        }
    }

    public ASP.SiteMasterPage MasterPage
    {
        get
        {
            return Page.Master as ASP.SiteMasterPage;
        }
    }
    #endregion

}
