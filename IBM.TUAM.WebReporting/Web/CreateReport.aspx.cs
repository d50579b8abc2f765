/*
 * Lets a user create, update, delete and run custom reports or spreadsheets that are built from
 * template .rdl files. ReportType, read from the query string, decides throughout whether the page
 * works on "reports" or "spreadsheets". Selecting a saved report reads its .rdl file and copies
 * each template parameter into the public property of the same name through reflection. Submitting
 * does the reverse: it copies those property values into a fresh copy of the chosen template and
 * publishes it to the custom reports folder, then adds or updates the database record and its
 * group link. The file's Hidden attribute records whether a report is public, and a hidden field
 * carries the chosen file name across postbacks.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Reflection;
using IBM.TUAM.Reporting;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;

public partial class CreateReport : IBM.TUAM.Web.UI.Page
{
    /// <summary>
    /// Labels and lists are filled only on the first request and kept in view state on postbacks.
    /// The title is set on every request from the heading label's text.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            HeadingLabel.Text = this.ReportType.Equals("reports") ? WebLabels.CreateReports : WebLabels.CreateSpreadsheets;
            InstructionsLabel.Text = WebLabels.ReportParameterPrompt;
            TextResource.Text = WebLabels.Resource;
            TextDecimals.Text = WebLabels.DecimalPlaces;
            RateCodeLabel1.Text = string.Format(WebLabels.RateCodeNumber, 1);
            RateCodeLabel2.Text = string.Format(WebLabels.RateCodeNumber, 2);
            RateCodeLabel3.Text = string.Format(WebLabels.RateCodeNumber, 3);
            RateCodeLabel4.Text = string.Format(WebLabels.RateCodeNumber, 4);
            RateCodeLabel5.Text = string.Format(WebLabels.RateCodeNumber, 5);
            RateCodeLabel6.Text = string.Format(WebLabels.RateCodeNumber, 6);
            RateCodeLabel7.Text = string.Format(WebLabels.RateCodeNumber, 7);
            RateCodeLabel8.Text = string.Format(WebLabels.RateCodeNumber, 8);
            this.CompareValidator1.ErrorMessage = WebLabels.RequiredRateCode1;
            this.ReportNameValidator.ErrorMessage = WebLabels.RequiredReportName;

            // All eight decimal-place range validators share one error message.
            RangeValidator1.ErrorMessage = WebLabels.DecimalPlacesMSG;
            RangeValidator2.ErrorMessage = WebLabels.DecimalPlacesMSG;
            RangeValidator3.ErrorMessage = WebLabels.DecimalPlacesMSG;
            RangeValidator4.ErrorMessage = WebLabels.DecimalPlacesMSG;
            RangeValidator5.ErrorMessage = WebLabels.DecimalPlacesMSG;
            RangeValidator6.ErrorMessage = WebLabels.DecimalPlacesMSG;
            RangeValidator7.ErrorMessage = WebLabels.DecimalPlacesMSG;
            RangeValidator8.ErrorMessage = WebLabels.DecimalPlacesMSG;

            ReportLabel.Text = this.ReportType.Equals("reports") ? WebLabels.Report : WebLabels.Spreadsheet;
            ReportTypeLabel.Text = WebLabels.Type;
            ReportNameLabel.Text = WebLabels.Name;
            ReportDescriptionLabel.Text = WebLabels.Description;
            PuplicReportCheckBox.Text = WebLabels.PublicReportText;
            ReportDescriptionTextBox.ToolTip = WebLabels.Description;
            ReportNameTextBox.ToolTip = WebLabels.Name;
            SubmitButton.Text = WebLabels.Create;
            this.CancelButton.Text = WebLabels.CANCEL;
            this.DeleteButton.Text = WebLabels.Delete;
            this.continueButton.Text = WebLabels.OK;
            this.RunButton.Text = this.ReportType.Equals("reports") ? WebLabels.RunReport : WebLabels.RunSpreadsheet;

            LoadIdentifiers();
            LoadReports();

            // The item values are template file names whose first letter, R or S, matches the
            // filter in LoadReports. The order matters:
            // ReportTypeDropdownlist_SelectedIndexChanged treats index 2, the combined template,
            // as the one that hides rate codes 5 to 8.
            if (this.ReportType.Equals("reports"))
            {
                // Reports have a resource version, a cost version and a combined version
                ReportTypeDropdownlist.Items.Add(new ListItem(WebLabels.Resource, "RTMPR001.rdl"));
                ReportTypeDropdownlist.Items.Add(new ListItem(WebLabels.Cost, "RTMPC001.rdl"));
                ReportTypeDropdownlist.Items.Add(new ListItem(WebLabels.Both, "RTMPB001.rdl"));
            }
            else
            {
                // Spreadsheets have a resource version, a cost version and a combined version
                ReportTypeDropdownlist.Items.Add(new ListItem(WebLabels.Resource, "STMPR001.rdl"));
                ReportTypeDropdownlist.Items.Add(new ListItem(WebLabels.Cost, "STMPC001.rdl"));
                ReportTypeDropdownlist.Items.Add(new ListItem(WebLabels.Both, "STMPB001.rdl"));
            }
            Page.SetFocus(this.ReportsDropdownlist);
        }
        Page.Title = this.HeadingLabel.Text;
    }

    /// <summary>
    /// Item 0 is always the "new" entry, and the rest of the page treats SelectedIndex 0 as create
    /// mode. Each later item has the report name as text and the report id as value.
    /// </summary>
    private void LoadReports()
    {
        ReportsDropdownlist.Items.Add(new ListItem(WebLabels.New, "new"));

        DataTable reports = DataCollection.SelectTemplateReports(this.User.Name);

        foreach (DataRow row in reports.Rows)
        {
            // Because && binds tighter than ||, a row is kept when its template file starts with R
            // on a reports page, or with S on a spreadsheets page.
            if (ReportType.Equals("reports") && row["ReportTemplateFile".ToUpperInvariant()].ToString().StartsWith("R") ||
                ReportType.Equals("spreadsheets") && row["ReportTemplateFile".ToUpperInvariant()].ToString().StartsWith("S")
                )
            {
                ReportsDropdownlist.Items.Add(new ListItem(row["ReportName".ToUpperInvariant()].ToString(), row["ReportId".ToUpperInvariant()].ToString()));
            }
        }
    }

    /// <summary>
    /// Builds one rate-code table and binds all eight rate-code lists to it, so every list offers
    /// the same choices in the same order.
    /// </summary>
    private void LoadIdentifiers()
    {
        DataTable rateCodes = DataCollection.SelectRateCodesWithIdentifiers("STANDARD");
        // Add the "Display column for the dispaly text
        rateCodes.Columns.Add(new DataColumn("Display", typeof(string), "IIF(" + "RateCode".ToUpperInvariant() + "='__', " + "Description".ToUpperInvariant() + ", " + "RateCode".ToUpperInvariant() + "+' - '+" + "Description".ToUpperInvariant() + ")"));
        // A placeholder row with code "__" and the NotUsed text goes in at position 0, so it is
        // each list's default selection. Its cells are set by ordinal, so the code and description
        // must be the table's first two columns.
        DataRow newRow = rateCodes.NewRow();
        newRow[0] = "__";
        newRow[1] = WebLabels.NotUsed;
        newRow[2] = 0;
        rateCodes.Rows.InsertAt(newRow, 0);

        RateCode1List.DataValueField = "RateCode";
        RateCode1List.DataTextField = "Display";
        RateCode1List.DataSource = rateCodes;
        RateCode1List.DataBind();

        RateCode2List.DataValueField = "RateCode";
        RateCode2List.DataTextField = "Display";
        RateCode2List.DataSource = rateCodes;
        RateCode2List.DataBind();

        RateCode3List.DataValueField = "RateCode";
        RateCode3List.DataTextField = "Display";
        RateCode3List.DataSource = rateCodes;
        RateCode3List.DataBind();

        RateCode4List.DataValueField = "RateCode";
        RateCode4List.DataTextField = "Display";
        RateCode4List.DataSource = rateCodes;
        RateCode4List.DataBind();

        RateCode5List.DataValueField = "RateCode";
        RateCode5List.DataTextField = "Display";
        RateCode5List.DataSource = rateCodes;
        RateCode5List.DataBind();

        RateCode6List.DataValueField = "RateCode";
        RateCode6List.DataTextField = "Display";
        RateCode6List.DataSource = rateCodes;
        RateCode6List.DataBind();

        RateCode7List.DataValueField = "RateCode";
        RateCode7List.DataTextField = "Display";
        RateCode7List.DataSource = rateCodes;
        RateCode7List.DataBind();

        RateCode8List.DataValueField = "RateCode";
        RateCode8List.DataTextField = "Display";
        RateCode8List.DataSource = rateCodes;
        RateCode8List.DataBind();
    }
  
    protected void CustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {

    }

    /// <summary>
    /// The result panel is shown before any work is done, and it is swapped back only if creating
    /// the record fails.
    /// </summary>
    protected void SubmitButton_Click(object sender, EventArgs e)
    {
        if (Page.IsValid)
        {
            updatedPanel.Visible = true;
            mainPanel.Visible = false;
            if (this.ReportsDropdownlist.SelectedIndex == 0)
                this.InstructionsLabel.Text = string.Format(WebLabels.ReportCreated, this.ReportNameTextBox.Text);
            else
                this.InstructionsLabel.Text = string.Format(WebLabels.ReportUpdated, this.ReportNameTextBox.Text);

            // The parameters always come from the template picked in the type dropdown, so an
            // update rebuilds the report from the template rather than from its saved file.
            ReportWrapper reportWrapper = new ReportWrapper(ReportTemplatePath);

            // Fill the report parameters
            foreach (ReportParameterInfo reportParamerterInfo in reportWrapper.ReportParameterInfo)
            {
                if (reportParamerterInfo.IsTemplate)
                {
                    // Template parameters are matched case-insensitively to public properties such
                    // as RateCode1 or DecimalPlace3. This is why those properties must stay
                    // public. A parameter with no matching property keeps its template value.
                    PropertyInfo propertyInfo = this.GetType().GetProperty(reportParamerterInfo.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    if (propertyInfo != null)
                    {
                        reportParamerterInfo.Value = propertyInfo.GetValue(this, null).ToString();
                        // The "__" placeholder means the rate code is not used, so it is saved as
                        // an empty value.
                        if (reportParamerterInfo.Value.Equals("__"))
                        {
                            reportParamerterInfo.Value = string.Empty;
                        }
                    }
                }
            }

            // Save the report
            reportWrapper.PublishTemplateReport(this.ReportSavePath);

            int reportId;
            if (this.ReportsDropdownlist.SelectedIndex == 0)
            {
                // This is a new report
                reportId = DataCollection.AddReport(this.ReportNameTextBox.Text, this.ReportFileName, this.ReportDescriptionTextBox.Text, this.ReportTemplate, this.User.Name);
                // A return of -1 means the record was not added. The form is restored and the
                // failure message is shown through the name validator.
                if (reportId == -1)
                {
                    updatedPanel.Visible = false;
                    mainPanel.Visible = true;
                    this.InstructionsLabel.Text = "";
                    this.ReportNameValidator.IsValid = false;
                    this.ReportNameValidator.ErrorMessage = string.Format(WebLabels.ReportCreationFailed, this.ReportNameTextBox.Text);
                    return;
                }
                // The new report is added to the list and selected, and the change handler then
                // switches the form into update mode. Selecting it also gives ReportId the new id,
                // which AddReportToGroup relies on below.
                this.ReportsDropdownlist.Items.Add(new ListItem(this.ReportNameTextBox.Text, reportId.ToString()));
                this.ReportsDropdownlist.SelectedIndex = this.ReportsDropdownlist.Items.Count - 1;
                ReportsDropdownlist_SelectedIndexChanged(ReportsDropdownlist, new EventArgs());
            }
            else
            {
                // Update the existing report
                DataCollection.UpdateReport(this.ReportId, this.ReportNameTextBox.Text, this.ReportFileName, this.ReportDescriptionTextBox.Text, this.ReportTemplate);
            }
            DataCollection.AddReportToGroup(this.ReportId, this.ReportGroupId);

            // Check if the report is public
            FileAttributes attributes = File.GetAttributes(this.ReportSavePath);
            if (this.PuplicReportCheckBox.Checked)
            {
                File.SetAttributes(this.ReportSavePath, System.IO.FileAttributes.Archive);
            }
            else
            {
                File.SetAttributes(this.ReportSavePath, attributes | System.IO.FileAttributes.Hidden);
            }

            Page.SetFocus(this.RunButton);
        }
        else
            Page.Title = WebLabels.FormValidationErrors;
    }

    protected void CancelButton_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/default.aspx");
    }

    /// <summary>
    /// Reloads the page without postback state, keeping the same report type.
    /// </summary>
    protected void ContinueButton_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/CreateReport.aspx?type=" + this.ReportType);
    }

    /// <summary>
    /// Works on the selected report. The file is removed if present, then the group link, then the
    /// record itself.
    /// </summary>
    protected void DeleteButton_Click(object sender, EventArgs e)
    {
        if (File.Exists(this.ReportSavePath))
        {
            File.Delete(this.ReportSavePath);
        }

        DataCollection.RemoveReportFromGroup(this.ReportId, this.ReportGroupId);
        DataCollection.RemoveReport(this.ReportId);

        deletedPanel.Visible = true;
        mainPanel.Visible = false;
        this.InstructionsLabel.Text = string.Format(WebLabels.ReportDeleted, this.ReportNameTextBox.Text);
    }

    /// <summary>
    /// Index 0 resets the form to create mode. Clearing ReportFileName makes the next submit
    /// generate a new file name.
    /// </summary>
    protected void ReportsDropdownlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        Page.SetFocus(this.ReportTypeDropdownlist);

        if (this.ReportsDropdownlist.SelectedIndex == 0)
        {
            this.SubmitButton.Text = WebLabels.Create;
            this.DeleteButton.Visible = false;
            this.ReportNameTextBox.Text = "";
            this.ReportDescriptionTextBox.Text = "";
            this.PuplicReportCheckBox.Checked = false;
            this.ReportFileName = "";
            this.RateCode1List.SelectedIndex = 0;
            this.RateCode2List.SelectedIndex = 0;
            this.RateCode3List.SelectedIndex = 0;
            this.RateCode4List.SelectedIndex = 0;
            this.RateCode5List.SelectedIndex = 0;
            this.RateCode6List.SelectedIndex = 0;
            this.RateCode7List.SelectedIndex = 0;
            this.RateCode8List.SelectedIndex = 0;
            this.RateCode1Decimals.Text = "";
            this.RateCode2Decimals.Text = "";
            this.RateCode3Decimals.Text = "";
            this.RateCode4Decimals.Text = "";
            this.RateCode5Decimals.Text = "";
            this.RateCode6Decimals.Text = "";
            this.RateCode7Decimals.Text = "";
            this.RateCode8Decimals.Text = "";
            return;
        }
        // The value is the report id set in LoadReports or after a create in SubmitButton_Click.
        int reportId = int.Parse(this.ReportsDropdownlist.SelectedValue);
        DataRow reportInfo = DataCollection.SelectReport(reportId);
        // A record with an empty ReportFile leaves the form unchanged.
        if (reportInfo["ReportFile".ToUpperInvariant()].ToString().Length > 0)
        {
            this.SubmitButton.Text = WebLabels.Update;
            this.DeleteButton.Visible = true;
            this.ReportFileName = reportInfo["ReportFile".ToUpperInvariant()].ToString();
            this.ReportNameTextBox.Text = reportInfo["ReportName".ToUpperInvariant()].ToString();
            this.ReportDescriptionTextBox.Text = reportInfo["ReportDescription".ToUpperInvariant()].ToString();
            this.PuplicReportCheckBox.Checked = ReportIsVisible(this.ReportFileName);

            ListItem item;
            item = this.ReportTypeDropdownlist.Items.FindByValue(reportInfo["ReportTemplateFile".ToUpperInvariant()].ToString());
            if (item != null)
            {
                // Clearing the current selection first ensures only one item is marked selected.
                this.ReportTypeDropdownlist.SelectedIndex = -1;
                item.Selected = true;
                // Updates the visibility of the rate-code rows for the template just selected.
                ReportTypeDropdownlist_SelectedIndexChanged(this.ReportsDropdownlist, new EventArgs());
            }

            // Set the rate codes
            ReportWrapper reportWrapper = new ReportWrapper(this.ReportSavePath);

            // Fill the report parameters
            foreach (ReportParameterInfo reportParamerterInfo in reportWrapper.ReportParameterInfo)
            {
                if (reportParamerterInfo.IsTemplate)
                {
                    PropertyInfo propertyInfo = this.GetType().GetProperty(reportParamerterInfo.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
                    if (propertyInfo != null)
                    {
                        // The saved value is used first, then the parameter's default. Rate-code
                        // setters ignore any value that is not in their list.
                        if (!string.IsNullOrEmpty(reportParamerterInfo.Value))
                            propertyInfo.SetValue(this, reportParamerterInfo.Value, null);
                        else if (!string.IsNullOrEmpty(reportParamerterInfo.Default))
                            propertyInfo.SetValue(this, reportParamerterInfo.Default, null);
                    }
                }
            }
        }
    }

    protected void ReportTypeDropdownlist_SelectedIndexChanged(object sender, EventArgs e)
    {
        Page.SetFocus(this.ReportNameTextBox);
        // Index 2 is the combined template, the third item added in Page_Load.
        if (this.ReportTypeDropdownlist.SelectedIndex.Equals(2))
        {
            // Report combines resource and cost, so only the first four rate codes are shown
            this.RateCode5Row.Visible = false;
            this.RateCode6Row.Visible = false;
            this.RateCode7Row.Visible = false;
            this.RateCode8Row.Visible = false;
        }
        else
        {
            // Report is resource or cost only, so allow all 8 rate codes
            this.RateCode5Row.Visible = true;
            this.RateCode6Row.Visible = true;
            this.RateCode7Row.Visible = true;
            this.RateCode8Row.Visible = true;
        }
    }

    /// <summary>
    /// int.Parse needs an existing report selected. The "new" item's value would throw a
    /// FormatException. Only the report name is URL-encoded.
    /// </summary>
    protected void RunButton_Click(object sender, EventArgs e)
    {

        string qsFormat = "~/report.aspx?reportId={0}&reportFile={1}&reportTemplate={2}&reportName={3}&type={4}";
        string url = string.Format(qsFormat, int.Parse(this.ReportsDropdownlist.SelectedValue), this.ReportFileName, this.ReportTemplate, Server.UrlEncode(this.ReportNameTextBox.Text), this.ReportType);
        Response.Redirect(url);
    }

    /// <summary>
    /// Returns false when the file is missing, and otherwise true unless the Hidden attribute is
    /// set.
    /// </summary>
    private bool ReportIsVisible(string reportName)
    {
        string reportPath = Path.Combine(this.ConfigSettings.LocationCustomReports, reportName);
        if (!File.Exists(reportPath))
        {
            return false;
        }
        return !((File.GetAttributes(reportPath) & System.IO.FileAttributes.Hidden) == FileAttributes.Hidden);
    }

    #region Properties

    /// <summary>
    /// Throws a FormatException while the "new" item is selected, so it is valid only once an
    /// existing or newly added report is selected.
    /// </summary>
    private int ReportId
    {
        get
        {
            return int.Parse(this.ReportsDropdownlist.SelectedValue);
        }
    }

    /// <summary>
    /// Custom reports and custom spreadsheets belong to separate groups, both taken from
    /// configuration.
    /// </summary>
    private int ReportGroupId
    {
        get
        {
            if (this.ReportType.Equals("reports"))
                return this.ConfigSettings.CustomReportGroupID;
            else
                return this.ConfigSettings.CustomSpreadsheetGroupID;
        }
    }

    /// <summary>
    /// Once a name is stored in the hidden field, it is reused for the rest of the request and on
    /// later postbacks.
    /// </summary>
    private string ReportFileName
    {
        get
        {
            if (string.IsNullOrEmpty(this.ReportFileNameHidden.Value))
            {
                string reportFolder = this.ConfigSettings.LocationCustomReports;
                string reportFile = "";
                int counter = 0;
                while (true)
                {
                    // Names are the type's first letter plus "T" and a four-digit counter. On a
                    // reports page it tries RT0000.rdl, then RT0001.rdl, and so on, keeping the
                    // first that does not exist. After 9999 the counter is no longer padded, for
                    // example RT10000.rdl.
                    reportFile = String.Format("{0}T{1}.rdl", this.ReportType.ToUpper()[0], counter.ToString().PadLeft(4, '0'));
                    if (!File.Exists(Path.Combine(reportFolder, reportFile)))
                    {
                        this.ReportFileNameHidden.Value = reportFile;
                        break;
                    }
                    counter++;
                }
            }

            // Any folder part of the stored value is removed, so callers always get a bare file
            // name.
            return Path.GetFileName(this.ReportFileNameHidden.Value);
        }

        set
        {
            // Setting an empty string makes the next read generate a new name.
            this.ReportFileNameHidden.Value = value;
        }
    }

    /// <summary>
    /// The template file name chosen in the type dropdown, for example "RTMPC001.rdl".
    /// </summary>
    private string ReportTemplate
    {
        get
        {
            return this.ReportTypeDropdownlist.SelectedValue;
        }
    }

    /// <summary>
    /// Templates live in a "templates" subfolder of the standard reports location.
    /// </summary>
    private string ReportTemplatePath
    {
        get
        {
            string templateFolder = Path.Combine(this.ConfigSettings.LocationStandardReports, "templates");
            return Path.Combine(templateFolder, this.ReportTemplate);
        }
    }

    /// <summary>
    /// Saved reports sit directly in the custom reports folder under ReportFileName.
    /// </summary>
    private string ReportSavePath
    {
        get
        {
            return Path.Combine(this.ConfigSettings.LocationCustomReports, this.ReportFileName);
        }
    }

    /// <summary>
    /// The getter returns the selected rate code, which is "__" when the slot is unused. The setter
    /// selects the matching item and leaves the selection unchanged for a value not in the list.
    /// RateCode2 to RateCode8 work the same on their own lists.
    /// </summary>
    public string RateCode1
    {
        get
        {
            return this.RateCode1List.SelectedValue;
        }
        set
        {
            ListItem item;
            item = this.RateCode1List.Items.FindByValue(value);
            if (item != null)
            {
                this.RateCode1List.SelectedIndex = -1;
                item.Selected = true;
            }
        }
    }

    public string RateCode2
    {
        get
        {
            return this.RateCode2List.SelectedValue;
        }
        set
        {
            ListItem item;
            item = this.RateCode2List.Items.FindByValue(value);
            if (item != null)
            {
                this.RateCode2List.SelectedIndex = -1;
                item.Selected = true;
            }
        }
    }

    public string RateCode3
    {
        get
        {
            return this.RateCode3List.SelectedValue;
        }
        set
        {
            ListItem item;
            item = this.RateCode3List.Items.FindByValue(value);
            if (item != null)
            {
                this.RateCode3List.SelectedIndex = -1;
                item.Selected = true;
            }
        }
    }

    public string RateCode4
    {
        get
        {
            return this.RateCode4List.SelectedValue;
        }
        set
        {
            ListItem item;
            item = this.RateCode4List.Items.FindByValue(value);
            if (item != null)
            {
                this.RateCode4List.SelectedIndex = -1;
                item.Selected = true;
            }
        }
    }

    public string RateCode5
    {
        get
        {
            return this.RateCode5List.SelectedValue;
        }
        set
        {
            ListItem item;
            item = this.RateCode5List.Items.FindByValue(value);
            if (item != null)
            {
                this.RateCode5List.SelectedIndex = -1;
                item.Selected = true;
            }
        }
    }

    public string RateCode6
    {
        get
        {
            return this.RateCode6List.SelectedValue;
        }
        set
        {
            ListItem item;
            item = this.RateCode6List.Items.FindByValue(value);
            if (item != null)
            {
                this.RateCode6List.SelectedIndex = -1;
                item.Selected = true;
            }
        }
    }

    public string RateCode7
    {
        get
        {
            return this.RateCode7List.SelectedValue;
        }
        set
        {
            ListItem item;
            item = this.RateCode7List.Items.FindByValue(value);
            if (item != null)
            {
                this.RateCode7List.SelectedIndex = -1;
                item.Selected = true;
            }
        }
    }

    public string RateCode8
    {
        get
        {
            return this.RateCode8List.SelectedValue;
        }
        set
        {
            ListItem item;
            item = this.RateCode8List.Items.FindByValue(value);
            if (item != null)
            {
                this.RateCode8List.SelectedIndex = -1;
                item.Selected = true;
            }
        }
    }

    /// <summary>
    /// Returns the trimmed text, or "2" when the box is blank. For example, " 3 " gives "3" and ""
    /// gives "2". DecimalPlace2 to DecimalPlace8 work the same on their own boxes.
    /// </summary>
    public string DecimalPlace1
    {
        get
        {
            if (!this.RateCode1Decimals.Text.Trim().Equals(""))
                return this.RateCode1Decimals.Text.Trim();
            return "2";
        }
        set
        {
            this.RateCode1Decimals.Text = value;
        }
    }

    public string DecimalPlace2
    {
        get
        {
            if (!this.RateCode2Decimals.Text.Trim().Equals(""))
                return this.RateCode2Decimals.Text.Trim();
            return "2";
        }
        set
        {
            this.RateCode2Decimals.Text = value;
        }
    }

    public string DecimalPlace3
    {
        get
        {
            if (!this.RateCode3Decimals.Text.Trim().Equals(""))
                return this.RateCode3Decimals.Text.Trim();
            return "2";
        }
        set
        {
            this.RateCode3Decimals.Text = value;
        }
    }

    public string DecimalPlace4
    {
        get
        {
            if (!this.RateCode4Decimals.Text.Trim().Equals(""))
                return this.RateCode4Decimals.Text.Trim();
            return "2";
        }
        set
        {
            this.RateCode4Decimals.Text = value;
        }
    }

    public string DecimalPlace5
    {
        get
        {
            if (!this.RateCode5Decimals.Text.Trim().Equals(""))
                return this.RateCode5Decimals.Text.Trim();
            return "2";
        }
        set
        {
            this.RateCode5Decimals.Text = value;
        }
    }

    public string DecimalPlace6
    {
        get
        {
            if (!this.RateCode6Decimals.Text.Trim().Equals(""))
                return this.RateCode6Decimals.Text.Trim();
            return "2";
        }
        set
        {
            this.RateCode6Decimals.Text = value;
        }
    }

    public string DecimalPlace7
    {
        get
        {
            if (!this.RateCode7Decimals.Text.Trim().Equals(""))
                return this.RateCode7Decimals.Text.Trim();
            return "2";
        }
        set
        {
            this.RateCode7Decimals.Text = value;
        }
    }

    public string DecimalPlace8
    {
        get
        {
            if (!this.RateCode8Decimals.Text.Trim().Equals(""))
                return this.RateCode8Decimals.Text.Trim();
            return "2";
        }
        set
        {
            this.RateCode8Decimals.Text = value;
        }
    }

    /// <summary>
    /// The same target that CancelButton_Click redirects to.
    /// </summary>
    public string CancelUrl
    {
        get
        {
            return "~/default.aspx";
        }
    }

    /// <summary>
    /// Matches "spreadsheets" without regard to case and maps anything else, including a missing
    /// value, to "reports". For example, ?type=SpreadSheets gives "spreadsheets" and ?type=x gives
    /// "reports". The fixed lower-case results are what the exact Equals checks elsewhere compare
    /// against.
    /// </summary>
    public string ReportType
    {
        get
        {
            string type = this.Request.QueryString["type"];
            if (type != null && type.Equals("spreadsheets", StringComparison.InvariantCultureIgnoreCase))
                return "spreadsheets";
            return "reports";
        }
    }
    #endregion
}
