public partial class parameters_RateCode
{
    protected global::System.Web.UI.WebControls.Label RateCodeLabel;

    protected global::System.Web.UI.WebControls.DropDownList RateCodeList;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator RateCodeListRequired;
}
