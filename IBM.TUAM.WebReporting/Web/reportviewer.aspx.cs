using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using IBM.TUAM.Common;
using IBM.TUAM.Exceptions;
using IBM.TUAM.Logging;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;
using IBM.TUAM.Web.UI;

/// <summary>
/// Code behind for Report Viewer page.
/// </summary>
public partial class _ReportViewer : Page, IRequiresSessionState
{
    protected System.Web.UI.ScriptManager ScriptManager1;
    protected Label ReportName;
    protected HyperLink PublishLink;
    protected HyperLink ReturnLink;
    protected HyperLink HelpLink;
    protected BulletedList ErrorList;
    protected PlaceHolder viewerContainer;
    protected HtmlForm form1;

    /// <summary>
    /// Manages the report viewer control shown on the page.
    /// </summary>
    protected ReportViewerManager viewerManager;

    /// <summary>
    /// Gets page profile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)Context.Profile; }
    }

    /// <summary>
    /// The current application instance.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    /// <summary>
    /// Gets the previous page.
    /// </summary>
    public Report_ PreviousPage
    {
        get { return (Report_)base.PreviousPage; }
    }

    /// <summary>
    /// Initializes the report viewer and loads the report of the previous page.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        // The timeout is raised before the viewer is built, so that long report renders and Excel
        // exports are not cut off at the default script timeout.
        Server.ScriptTimeout = this.ConfigSettings.WebReportScriptTimeout;
        viewerManager = new ReportViewerManager();
        // PreviousPage is set only when a Report_ page has transferred or cross-posted to this
        // page. On this page's own postbacks it is null, so no report is loaded here.
        if (this.PreviousPage != null)
        {
            viewerManager.LoadReport(this.PreviousPage.ReportWrapper);
            IBM.TUAM.Common.Trace.Write(TraceType.Web, Level.Info, this.GetType(), "Page_Init", "'{0}' run by user {1}.", this.ReportNameText, this.User.Name);
        }

        // The viewer is added on every request, postbacks included, during Init. This lets it take
        // part in view state and postback event handling.
        viewerContainer.Controls.Add(viewerManager.Viewer);
    }

    /// <summary>
    /// Sets up the labels and links, and sends spreadsheets to Excel when requested.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack && this.PreviousPage != null)
        {
            // The report name comes from the previous page's query string, so it is HTML-encoded
            // before it is shown.
            Page.Title = string.Format(CultureInfo.CurrentCulture, WebLabels.ReportViewerTitle, HttpUtility.HtmlEncode(this.ReportNameText));
            ReportName.Text = HttpUtility.HtmlEncode(this.ReportNameText);
            ReturnLink.Text = WebLabels.Return;
            PublishLink.Text = WebLabels.Publish;
            HelpLink.Text = WebLabels.Help;
            // The markup must declare at least one list item, otherwise Items[0] throws
            // ArgumentOutOfRangeException.
            ErrorList.Items[0].Text = SharedMessages.REPORT_DATASET_TOO_LARGE;
            HelpLink.NavigateUrl = this.HelpLinkUrl;
            // This must follow the ReturnLink.Text assignment above, because ReturnLinkUrl may
            // replace that text with the close label.
            ReturnLink.NavigateUrl = this.ReturnLinkUrl;
            // The "#" target keeps the link inert; the onclick script opens the publish popup and
            // returns false, which stops the navigation.
            PublishLink.NavigateUrl = "#";
            PublishLink.Attributes.Add("onclick", this.PublishLinkUrl);

            string acceptHeader = Request.Headers["Accept"];
            // Excel output is sent only on the first request, for spreadsheets, when enabled in
            // the config and when the client advertises an ms-excel type in Accept.
            if (this.ConfigSettings.EnableOpenInExcel && this.PreviousPage.ReportType.Equals("spreadsheets") && acceptHeader != null && acceptHeader.IndexOf("ms-excel") != -1)
            {
                string mimeType;
                string encoding;
                string extension;
                byte[] content = viewerManager.RenderReport("excel", out mimeType, out encoding, out extension);
                Response.Clear();
                Response.ClearHeaders();
                Response.ContentType = mimeType;
                // The name is escaped so that spaces, quotes or semicolons cannot break the
                // header. For example, "Top 10" becomes "Top%2010".
                Response.AddHeader("Content-Disposition", string.Format(CultureInfo.InvariantCulture, "inline;filename={0}.{1}", Uri.EscapeDataString(this.ReportNameText), extension));
                Response.BinaryWrite(content);
                // Response.End stops the page, so no HTML is appended after the binary content.
                Response.End();
            }
        }
    }

    /// <summary>
    /// Gets url for help link.
    /// </summary>
    private string HelpLinkUrl
    {
        get
        {
            string helpPage;
            // This relies on PreviousPage being non-null; it is read only inside Page_Load's
            // PreviousPage check.
            if (PreviousPage.ReportType.Equals("spreadsheets"))
            {
                helpPage = "h_working_with_spreadsheets.html";
            }
            else
            {
                helpPage = "h_working_with_reports.html";
            }
            // Help files are looked up in order. First the two-letter language folder ("fr"), then
            // the full culture name with an underscore ("pt_BR" for pt-BR), then the untranslated
            // root. If none exists, the result is empty.
            string path = string.Format(CultureInfo.InvariantCulture, "~/help/xhtml/{0}/{1}", CultureInfo.CurrentCulture.TwoLetterISOLanguageName, helpPage);
            if (!File.Exists(Page.MapPath(path)))
            {
                path = string.Format(CultureInfo.InvariantCulture, "~/help/xhtml/{0}/{1}", CultureInfo.CurrentCulture.ToString().Replace("-", "_"), helpPage);
            }

            if (File.Exists(Page.MapPath(path)))
            {
                return path;
            }
            else
            {
                path = string.Format(CultureInfo.InvariantCulture, "~/help/xhtml/{0}", helpPage);

                return (File.Exists(Page.MapPath(path))) ? path : string.Empty;
            }
        }
    }

    /// <summary>
    /// Gets the publish link URL.
    /// </summary>
    private string PublishLinkUrl
    {
        get
        {
            ReportWrapper report = this.PreviousPage.ReportWrapper;
            StringBuilder urlBuilder = new StringBuilder("Publish.aspx?");
            urlBuilder.AppendFormat(CultureInfo.InvariantCulture, "type={0}&", this.PreviousPage.ReportType);
            // The "N" format gives 32 hex digits without hyphens or braces.
            urlBuilder.AppendFormat(CultureInfo.InvariantCulture, "controlId={0}&", HttpUtility.UrlEncode(report.UniqueId.ToString("N")));
            urlBuilder.AppendFormat(CultureInfo.InvariantCulture, "reportFile={0}&", HttpUtility.UrlEncode(report.ReportFile));
            urlBuilder.AppendFormat(CultureInfo.InvariantCulture, "reportName={0}&", HttpUtility.UrlEncode(this.ReportNameText));
            
            // Store the name and value of the parameters if we load a report again from the publish page.
            foreach (ReportParameterInfo parameterInfo in report.ReportParameterInfo)
            {
                // Skip parameters the service adds automatically.
                if (parameterInfo.Name.Equals("userid", StringComparison.InvariantCultureIgnoreCase) ||
                    parameterInfo.Name.Equals("serverurl", StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                string name = HttpUtility.UrlEncode(parameterInfo.Name);
                string value = HttpUtility.UrlEncode(parameterInfo.Value);
                // Parameters are added under their own names as query keys. A parameter named
                // type, controlId, reportFile or reportName would repeat one of the keys above.
                urlBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0}={1}&", name, value);
            }

            // Single quotes are replaced so the URL cannot close the JavaScript string literal
            // passed to window.open.
            return string.Format(CultureInfo.InvariantCulture, "window.open('{0}','Publish', 'width=500, height=400, resizable=1');return false;",
                urlBuilder.ToString().Replace("'", "&#39;"));
        }
    }

    /// <summary>
    /// Gets the download URL.
    /// </summary>
    private string DownloadUrl
    {
        get
        {
            ReportWrapper report = this.PreviousPage.ReportWrapper;
            StringBuilder urlBuilder = new StringBuilder("ReportDownload.aspx?format=excel&");
            urlBuilder.AppendFormat(CultureInfo.InvariantCulture, "reportName={0}&", HttpUtility.UrlEncode(report.Name));
            urlBuilder.AppendFormat(CultureInfo.InvariantCulture, "controlId={0}&", HttpUtility.UrlEncode(report.UniqueId.ToString("N")));
            return string.Format(CultureInfo.CurrentCulture, "window.open('{0}','ReportDownload','')", urlBuilder.ToString());
        }
    }

    /// <summary>
    /// Gets the URL for the link back to the find page.
    /// </summary>
    /// <returns>URL for the link back to the find page.</returns>
    private string ReturnLinkUrl
    {
        get
        {
            string returnUrl = "~/reportlist.aspx";

            // Returns to where QueryString indicates, on this site.
            Uri returnUri;
            // The returnUrl is resolved against this request's URL and accepted only when scheme,
            // host and port match. A returnUrl pointing at another host or scheme falls through to
            // the branches below.
            if (Request.QueryString["returnUrl"] != null && Uri.TryCreate(Request.Url, Request.QueryString["returnUrl"], out returnUri) &&
                Uri.Compare(returnUri, Request.Url, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0)
            {
                returnUrl = Request.QueryString["returnUrl"];
            }

            // If we did not get a QueryString, return to input page/previous page of report.
            else if (this.PreviousPage != null)
            {
                // The previous page's RawUrl is made absolute against this request's URL.
                if (this.PreviousPage.HasInputParameters)
                {
                    // If the report has InputParameters, then the previous page was an iput page, which will not show the same results after a returh
                    returnUrl = new Uri(Request.Url, this.PreviousPage.Request.RawUrl).AbsoluteUri;
                }
                else if (this.PreviousPage.Items.Contains("returnUrl") && this.PreviousPage.Items["returnUrl"].ToString().Length > 0)
                {
                    // If the Page which started this report had a returnUrl in the Items collection, display this.
                    returnUrl = this.PreviousPage.Items["returnUrl"].ToString();
                }
                else
                {
                    // All these options failed, there is no useful Url to display, change the return to be a javascript, simply close the PopUp.
                    // It has to be a PopUp, if the prev Page has not Input Paramaters and no returnUrl.
                    ReturnLink.Text = WebLabels.CloseText;
                    // This getter also changes ReturnLink.Text as a side effect.
                    returnUrl = "javascript:window.close();";
                }
            }

            return returnUrl;
        }
    }

    /// <summary>
    /// Gets the report name.
    /// </summary>
    /// <returns>A <see cref="String" /> containing the report identifier.</returns>
    private string ReportNameText
    {
        // This is null when the previous page's query string has no ReportName.
        get { return PreviousPage.Request.QueryString["ReportName"]; }
    }
}
