public partial class parameters_VarDateStart
{
    protected global::System.Web.UI.WebControls.Label YearLabel;

    protected global::System.Web.UI.WebControls.DropDownList YearList;

    protected global::System.Web.UI.WebControls.Label PeriodLabel;

    protected global::System.Web.UI.WebControls.DropDownList MonthList;

    protected global::System.Web.UI.WebControls.CustomValidator CustomValidator;

    protected global::System.Web.UI.WebControls.Label CompareLabel;

    protected global::System.Web.UI.WebControls.DropDownList CompareList;
}
