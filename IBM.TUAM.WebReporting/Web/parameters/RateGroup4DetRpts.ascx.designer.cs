public partial class parameters_RateGroup4DetRpts
{
    protected global::System.Web.UI.WebControls.Label RateGroupLabel;

    protected global::System.Web.UI.WebControls.DropDownList RateGroupList;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator RateGroupListRequired;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow IdentifierRow;

    protected global::System.Web.UI.WebControls.Label IdentifierLabel;

    protected global::System.Web.UI.WebControls.DropDownList IdentifierList;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator IdentifierListRequired;
}
