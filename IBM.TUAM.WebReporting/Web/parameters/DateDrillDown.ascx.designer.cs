public partial class parameters_DateDrilldown
{
    protected global::System.Web.UI.WebControls.CheckBox DateDrillDownCheckBox;
}
