public partial class parameters_Graph
{
    protected global::System.Web.UI.WebControls.DropDownList GraphList;
}
