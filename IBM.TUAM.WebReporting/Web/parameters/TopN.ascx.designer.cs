public partial class parameters_TopN
{
    protected global::System.Web.UI.WebControls.TextBox TextBoxTopN;
}
