public partial class errors_reportviewer
{
    protected global::System.Web.UI.WebControls.Label NotFoundLabel;

    protected global::System.Web.UI.WebControls.Label ErrorLabel;

    protected global::System.Web.UI.WebControls.HyperLink DownloadHyperLink;
}
