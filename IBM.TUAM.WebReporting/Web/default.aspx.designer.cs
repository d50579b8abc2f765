public partial class Default_
{
    protected global::System.Web.UI.WebControls.Label StatusLabel;
}
