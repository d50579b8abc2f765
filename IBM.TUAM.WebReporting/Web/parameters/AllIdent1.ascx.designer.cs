public partial class parameters_AllIdent1
{
    protected global::System.Web.UI.WebControls.Label IdentifierLabel1;

    protected global::System.Web.UI.WebControls.DropDownList AllIdent1List;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator AllIdent1ListRequired;

    protected global::System.Web.UI.WebControls.Label IdentifierLabel2;

    protected global::System.Web.UI.WebControls.DropDownList AllIdent2List;

    protected global::System.Web.UI.WebControls.Label IdentifierLabel3;

    protected global::System.Web.UI.WebControls.DropDownList AllIdent3List;

    protected global::System.Web.UI.WebControls.Label IdentifierLabel4;

    protected global::System.Web.UI.WebControls.DropDownList AllIdent4List;

    protected global::System.Web.UI.WebControls.Label IdentifierLabel5;

    protected global::System.Web.UI.WebControls.DropDownList AllIdent5List;
}
