public partial class parameters_IdentNumber
{
    protected global::System.Web.UI.WebControls.Label IdentifierLabel;

    protected global::System.Web.UI.WebControls.DropDownList IdentifierList;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator IdentifierListRequired;
}
