public partial class parameters_year
{
    protected global::System.Web.UI.WebControls.DropDownList YearList;

    protected global::System.Web.UI.WebControls.CustomValidator CustomValidator;
}
