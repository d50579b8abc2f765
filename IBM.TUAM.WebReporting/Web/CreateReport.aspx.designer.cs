public partial class CreateReport
{
    protected global::System.Web.UI.WebControls.Label HeadingLabel;

    protected global::System.Web.UI.WebControls.Label InstructionsLabel;

    protected global::System.Web.UI.WebControls.Panel mainPanel;

    protected global::System.Web.UI.WebControls.Label ReportLabel;

    protected global::System.Web.UI.WebControls.DropDownList ReportsDropdownlist;

    protected global::System.Web.UI.WebControls.Label ReportTypeLabel;

    protected global::System.Web.UI.WebControls.DropDownList ReportTypeDropdownlist;

    protected global::System.Web.UI.WebControls.Label ReportNameLabel;

    protected global::System.Web.UI.WebControls.TextBox ReportNameTextBox;

    protected global::System.Web.UI.WebControls.RequiredFieldValidator ReportNameValidator;

    protected global::System.Web.UI.WebControls.Label ReportDescriptionLabel;

    protected global::System.Web.UI.WebControls.TextBox ReportDescriptionTextBox;

    protected global::System.Web.UI.WebControls.CheckBox PuplicReportCheckBox;

    protected global::System.Web.UI.WebControls.Label TextResource;

    protected global::System.Web.UI.WebControls.Label TextDecimals;

    protected global::System.Web.UI.WebControls.Label RateCodeLabel1;

    protected global::System.Web.UI.WebControls.DropDownList RateCode1List;

    protected global::System.Web.UI.WebControls.TextBox RateCode1Decimals;

    protected global::System.Web.UI.WebControls.RangeValidator RangeValidator1;

    protected global::System.Web.UI.WebControls.Label RateCodeLabel2;

    protected global::System.Web.UI.WebControls.DropDownList RateCode2List;

    protected global::System.Web.UI.WebControls.TextBox RateCode2Decimals;

    protected global::System.Web.UI.WebControls.RangeValidator RangeValidator2;

    protected global::System.Web.UI.WebControls.Label RateCodeLabel3;

    protected global::System.Web.UI.WebControls.DropDownList RateCode3List;

    protected global::System.Web.UI.WebControls.TextBox RateCode3Decimals;

    protected global::System.Web.UI.WebControls.RangeValidator RangeValidator3;

    protected global::System.Web.UI.WebControls.Label RateCodeLabel4;

    protected global::System.Web.UI.WebControls.DropDownList RateCode4List;

    protected global::System.Web.UI.WebControls.TextBox RateCode4Decimals;

    protected global::System.Web.UI.WebControls.RangeValidator RangeValidator4;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow RateCode5Row;

    protected global::System.Web.UI.WebControls.Label RateCodeLabel5;

    protected global::System.Web.UI.WebControls.DropDownList RateCode5List;

    protected global::System.Web.UI.WebControls.TextBox RateCode5Decimals;

    protected global::System.Web.UI.WebControls.RangeValidator RangeValidator5;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow RateCode6Row;

    protected global::System.Web.UI.WebControls.Label RateCodeLabel6;

    protected global::System.Web.UI.WebControls.DropDownList RateCode6List;

    protected global::System.Web.UI.WebControls.TextBox RateCode6Decimals;

    protected global::System.Web.UI.WebControls.RangeValidator RangeValidator6;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow RateCode7Row;

    protected global::System.Web.UI.WebControls.Label RateCodeLabel7;

    protected global::System.Web.UI.WebControls.DropDownList RateCode7List;

    protected global::System.Web.UI.WebControls.TextBox RateCode7Decimals;

    protected global::System.Web.UI.WebControls.RangeValidator RangeValidator7;

    protected global::System.Web.UI.HtmlControls.HtmlTableRow RateCode8Row;

    protected global::System.Web.UI.WebControls.Label RateCodeLabel8;

    protected global::System.Web.UI.WebControls.DropDownList RateCode8List;

    protected global::System.Web.UI.WebControls.TextBox RateCode8Decimals;

    protected global::System.Web.UI.WebControls.RangeValidator RangeValidator8;

    protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;

    protected global::System.Web.UI.WebControls.HiddenField ReportFileNameHidden;

    protected global::System.Web.UI.WebControls.Button SubmitButton;

    protected global::System.Web.UI.WebControls.Button DeleteButton;

    protected global::System.Web.UI.WebControls.Button CancelButton;

    protected global::System.Web.UI.WebControls.Panel updatedPanel;

    protected global::System.Web.UI.WebControls.Button RunButton;

    protected global::System.Web.UI.WebControls.Button continueButton;

    protected global::System.Web.UI.WebControls.Panel deletedPanel;
}
