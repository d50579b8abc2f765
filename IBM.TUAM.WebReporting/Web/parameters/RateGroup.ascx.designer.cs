public partial class parameters_RateGroup
{
    protected global::System.Web.UI.WebControls.Label RateGroupLabel;

    protected global::System.Web.UI.WebControls.DropDownList RateGroupList;
}
