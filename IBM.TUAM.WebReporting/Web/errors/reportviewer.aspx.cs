/*
 * Fills the report viewer error page's labels and download link text with localized messages on
 * every load, postbacks included.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;

using IBM.TUAM.Messages;

public partial class errors_reportviewer : System.Web.UI.Page
{
    /// <summary>
    /// Page Load event handler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        this.NotFoundLabel.Text = WebLabels.ReportViewerNotFound;
        // Newlines become <br /> tags so the message keeps its line breaks when rendered as HTML.
        this.ErrorLabel.Text = SharedMessages.REPORT_VIEWER_NOT_FOUND_ERROR.Replace("\n", "<br />");
        this.DownloadHyperLink.Text = WebLabels.DownloadReportViewer;
    }
}
