public partial class Report_
{
    protected global::System.Web.UI.WebControls.Label ReportName;

    protected global::System.Web.UI.WebControls.Label ParameterPromptLabel;

    protected global::System.Web.UI.WebControls.CustomValidator CustomValidator;

    protected global::System.Web.UI.WebControls.PlaceHolder ParameterPanel;

    protected global::System.Web.UI.WebControls.Button SubmitButton;

    protected global::System.Web.UI.WebControls.Button CancelButton;
}
