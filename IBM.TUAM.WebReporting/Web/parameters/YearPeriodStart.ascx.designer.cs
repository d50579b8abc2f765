public partial class parameters_YearPeriodStart
{
    protected global::System.Web.UI.WebControls.DropDownList YearList;

    protected global::System.Web.UI.WebControls.DropDownList PeriodList;

    protected global::System.Web.UI.WebControls.CustomValidator CustomValidator;
}
