public partial class parameters_ParameterControl
{
    protected global::System.Web.UI.WebControls.Label ParameterLabel;

    protected global::System.Web.UI.WebControls.TextBox ParameterTextBox;

    protected global::System.Web.UI.WebControls.DropDownList ParameterDropDown;

    protected global::System.Web.UI.WebControls.ListBox ParameterListBox;

    protected global::ASP.DatePopup ParameterDatePopup;
}
