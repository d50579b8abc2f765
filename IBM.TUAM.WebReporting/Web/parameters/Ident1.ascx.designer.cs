public partial class parameters_Ident1
{
    protected global::System.Web.UI.WebControls.PlaceHolder NoIdentifierPlaceHolder;

    protected global::System.Web.UI.WebControls.Label NoIdentifiersLabel;

    protected global::System.Web.UI.WebControls.PlaceHolder IdentifierPlaceHolder;

    protected global::System.Web.UI.WebControls.Label IdentifierLabel1;

    protected global::System.Web.UI.WebControls.DropDownList Ident1List;

    protected global::System.Web.UI.WebControls.Label IdentifierLabel2;

    protected global::System.Web.UI.WebControls.DropDownList Ident2List;

    protected global::System.Web.UI.WebControls.Label IdentifierLabel3;

    protected global::System.Web.UI.WebControls.DropDownList Ident3List;

    protected global::System.Web.UI.WebControls.Label IdentifierLabel4;

    protected global::System.Web.UI.WebControls.DropDownList Ident4List;

    protected global::System.Web.UI.WebControls.Label IdentifierLabel5;

    protected global::System.Web.UI.WebControls.DropDownList Ident5List;
}
