public partial class errors_datasource
{
    protected global::System.Web.UI.WebControls.Label HeaderLabel;

    protected global::System.Web.UI.WebControls.Label ErrorLabel;
}
