public partial class errors_error
{
    protected global::System.Web.UI.WebControls.Label HeadingLabel;

    protected global::System.Web.UI.WebControls.Label MessageLabel;

    protected global::System.Web.UI.WebControls.HyperLink HyperLink;

    protected global::System.Web.UI.WebControls.Label EnterServerLabel;

    protected global::System.Web.UI.HtmlControls.HtmlTable PasswordTable;

    protected global::System.Web.UI.WebControls.Label ServerURLLabel;

    protected global::System.Web.UI.WebControls.TextBox ServerURLTextBox;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator ServerURLRequiredValidator;

    protected global::System.Web.UI.WebControls.Label AdminUserIdLabel;

    protected global::System.Web.UI.WebControls.TextBox AdminUserIdTextBox;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator AdminUserIdRequiredValidator;

    protected global::System.Web.UI.WebControls.Label PasswordLabel;

    protected global::System.Web.UI.WebControls.TextBox PasswordTextBox;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator PasswordRequiredValidator;

    protected global::System.Web.UI.WebControls.CustomValidator AdminLoginValidator;

    protected global::System.Web.UI.WebControls.Button LoginButton;
}
