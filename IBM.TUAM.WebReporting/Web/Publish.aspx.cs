/*
 * Lets a user publish the current report to a chosen location, file format and reporting period.
 * On the first request, Page_Load fills the labels and the location, format and period lists, then
 * calls LocationDropdown_SelectedIndexChanged so the sub-location list matches the default "user"
 * choice. On submit, validation runs before the click handler: CustomValidator_ServerValidate
 * creates the ReportViewerManager, loads the report from the ReportWrapper property and rejects an
 * existing published report unless replacement is ticked. SubmitButton_Click then publishes
 * through that same manager field, so it depends on validation having run earlier in the same
 * request.
 */
namespace ASP {
    using System;
    using System.Data;
    using System.Configuration;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Profile;
    using IBM.TUAM.Reporting;
    using IBM.TUAM.Web.UI;
    using System.IO;
    using IBM.TUAM.Common;
    using IBM.TUAM.Data;
    using System.Text.RegularExpressions;
    using System.Web.Caching;
    using IBM.TUAM.Messages;
    using System.Xml;
    
    
    public class Publish : IBM.TUAM.Web.UI.Page, System.Web.SessionState.IRequiresSessionState {
        
        protected global::System.Web.UI.WebControls.Label HeadingLabel;
        
        protected global::System.Web.UI.WebControls.Image Image1;
        
        protected global::System.Web.UI.WebControls.ValidationSummary ValidationSummary;
        
        protected global::System.Web.UI.WebControls.Label ReportNameLabel;
        
        protected global::System.Web.UI.WebControls.TextBox ReportFileText;
        
        protected global::System.Web.UI.WebControls.RequiredFieldValidator ReportFileValidator;
        
        protected global::System.Web.UI.WebControls.Label FormatLabel;
        
        protected global::System.Web.UI.WebControls.DropDownList FileFormatDropdown;
        
        // DROPDOWN displaying
        protected global::System.Web.UI.WebControls.Label LocationLabel;
        
        protected global::System.Web.UI.WebControls.DropDownList LocationDropdown;
        
        protected global::System.Web.UI.WebControls.Label LocationNameLabel;
        
        protected global::System.Web.UI.WebControls.DropDownList DDListLocation;
        
        protected global::System.Web.UI.HtmlControls.HtmlTableRow locationRow;
        
        // /DROPDOWN displaying
        protected global::System.Web.UI.WebControls.Label ReportingPeriodLabel;
        
        protected global::System.Web.UI.WebControls.DropDownList DDListReportPeriod;
        
        protected global::System.Web.UI.WebControls.Label ReplaceLabel;
        
        protected global::System.Web.UI.WebControls.CheckBox ChkReplaceReport;
        
        protected global::System.Web.UI.WebControls.Button SubmitButton;
        
        protected global::System.Web.UI.WebControls.Button CancelButton;
        
        protected global::System.Web.UI.WebControls.Button HelpButton;
        
        protected global::System.Web.UI.WebControls.CustomValidator CustomValidator;
        
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// Null until CustomValidator_ServerValidate assigns it, and set again on every request
        /// because a new page instance is built for each one.
        /// </summary>
        private ReportViewerManager manager = null;
        
        protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Nothing is cached here, so each read repeats the lookup and, on the query-string path,
        /// builds a new wrapper with freshly filled parameters. Returns null when the session holds
        /// no matching wrapper and no reportFile query value is given.
        /// </summary>
        private ReportWrapper ReportWrapper {
            get {
                ReportWrapper report = null;
                if ((Session["ReportWrapper"] != null)) {
                    report = (Session["ReportWrapper"] as ReportWrapper);
                    string controlId;
                    if ((Request.QueryString["controlId"] != null)) {
                        controlId = Request.QueryString["controlId"];
                    }
                    else {
                        controlId = "";
                    }
                    Guid guid;
                    Guid.TryParse(controlId, out guid);
                    // The session wrapper is kept only when its UniqueId equals the GUID parsed
                    // from controlId, which ties the stored report to the window that opened this
                    // page.
                    if ((report.UniqueId.Equals(guid) == false)) {
                        report = null;
                    }
                }
                if (((report == null) 
                            && (Request.QueryString["reportFile"] != null))) {
                    report = new ReportWrapper(Request.QueryString["reportFile"]);
                    if ((Request.QueryString["reportName"] != null)) {
                        report.Name = Request.QueryString["reportName"];
                    }
                    // Parameters named userid or serverurl, compared case-insensitively, always
                    // take the signed-in user's name and this page's folder URL, even if the query
                    // string supplies them. Any other parameter takes a query-string value of the
                    // same name when one is present and otherwise keeps its existing value.
                    foreach (ReportParameterInfo reportParameterInfo in report.ReportParameterInfo) {
                        if (reportParameterInfo.Name.Equals("userid", StringComparison.InvariantCultureIgnoreCase)) {
                            reportParameterInfo.Value = User.Name;
                        }
                        else {
                            if (reportParameterInfo.Name.Equals("serverurl", StringComparison.InvariantCultureIgnoreCase)) {
                                reportParameterInfo.Value = ServerPath;
                            }
                            else {
                                if ((Request.QueryString[reportParameterInfo.Name] != null)) {
                                    reportParameterInfo.Value = Request.QueryString[reportParameterInfo.Name];
                                }
                            }
                        }
                    }
                }
                return report;
            }
        }
        
        private string ServerPath {
            get {
                // GetLeftPart drops the query string, and the Substring keeps everything up to and
                // including the last slash. For example, a request to /app/Web/Publish.aspx?x=1
                // gives the scheme and host followed by /app/Web/.
                return Request.Url.GetLeftPart(UriPartial.Path).Substring(0, (Request.Url.GetLeftPart(UriPartial.Path).LastIndexOf("/") + 1));
            }
        }
        
        private string ReportType {
            get {
                // Only "spreadsheets", in any letter case, selects the spreadsheets area. A
                // missing or different value falls back to "reports".
                string reportType = Request.QueryString["type"];
                if (((reportType != null) 
                            && reportType.Equals("spreadsheets", StringComparison.InvariantCultureIgnoreCase))) {
                    return "spreadsheets";
                }
                else {
                    return "reports";
                }
            }
        }
        
        private string Location {
            get {
                return LocationDropdown.SelectedValue;
            }
        }
        
        private string SubLocation {
            get {
                // For "user" and "group", an enabled DDListLocation supplies the value, and
                // otherwise the current user's own name or group is used. "account" always reads
                // the list. "global" and any other value give an empty string. Normalize puts the
                // text into Unicode normalization form C.
                string subLocation = "";
                if (Location.Equals("user")) {
                    subLocation = DDListLocation.Enabled ? DDListLocation.SelectedValue.Normalize() : User.Name.Normalize();
                }
                else {
                    if (Location.Equals("group")) {
                        subLocation = DDListLocation.Enabled ? DDListLocation.SelectedValue.Normalize() : User.GroupId.Normalize();
                    }
                    else {
                        if (Location.Equals("account")) {
                            subLocation = DDListLocation.SelectedValue.Normalize();
                        }
                    }
                }
                return subLocation;
            }
        }
        
        private string HelpLinkUrl {
            get {
                string helpUrl;
                string helpFile = "h_publishing_reports.html";
                // Looks first for a folder named by the two-letter language (fr for fr-FR), then
                // for one named by the full culture with an underscore (fr_FR), then for the help
                // root.
                string xhtmlFilePath = string.Format("~/help/xhtml/{0}/{1}", System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName, helpFile);
                if ((System.IO.File.Exists(MapPath(xhtmlFilePath)) == false)) {
                    xhtmlFilePath = string.Format("~/help/xhtml/{0}/{1}", System.Globalization.CultureInfo.CurrentCulture.ToString().Replace("-", "_"), helpFile);
                }
                if (System.IO.File.Exists(MapPath(xhtmlFilePath))) {
                    // Substring(2) strips the leading "~/", which leaves a path relative to this
                    // page. If none of the candidate files exists, the URL is empty.
                    helpUrl = xhtmlFilePath.Substring(2);
                }
                else {
                    xhtmlFilePath = string.Format("~/help/xhtml/{0}", helpFile);
                    if (System.IO.File.Exists(MapPath(xhtmlFilePath))) {
                        helpUrl = xhtmlFilePath.Substring(2);
                    }
                    else {
                        helpUrl = string.Empty;
                    }
                }
                // Returning false from the onclick script stops the Help button from also posting
                // the form back.
                return string.Format("window.open('{0}','HelpWin', '');return false;", helpUrl);
            }
        }
        
        // Property which specifies whether the given user has access to any client
        private bool HasClients {
            get {
                // Applies the same length filter that LocationDropdown_SelectedIndexChanged uses
                // to build the account list, so the Account option is offered only when that list
                // would have at least one entry.
                bool bHasClients = false;
                // Validate that user has access to at least one client
                DataTable t = DataCollection.SelectAccountCodeStructure(User.Profile.AccountCodeStructure, User.Name);
                Int32 iClientLen = User.Profile.AccountLength;
                Int32 iExactLen = iClientLen;
                // Selection level N reads row N-1 of the account code structure. For example, with
                // level 2 and at least two rows, the second row's length is used. With fewer rows
                // than the level, the full AccountLength from the profile stays the limit.
                if (t.Rows.Count >= ConfigSettings.AccountParameterSelectionLevel) {
                    iExactLen = System.Convert.ToInt32(t.Rows[ConfigSettings.AccountParameterSelectionLevel - 1]["AccountLength".ToUpperInvariant()]);
                }
                DataTable dt = DataCollection.GetClientListForUser(User.Name, iClientLen);
                foreach (DataRow dr in dt.Rows) {
                    if (dr["AccountCode".ToUpperInvariant()].ToString().Trim().Length <= iExactLen) {
                        // A client counts when its trimmed code is no longer than the limit. When
                        // ClientDropdownExactLen is on, the code must also be exactly that long.
                        // The loop stops at the first match.
                        if ((!ConfigSettings.ClientDropdownExactLen) || (dr["AccountCode".ToUpperInvariant()].ToString().Trim().Length == iExactLen)) {
                            bHasClients = true;
                            break;
                        }
                    }
                }
                return bHasClients;
            }
        }
        
        protected void Page_Load(object sender, System.EventArgs e) {
            // The lists and labels are built only on the first request. On postbacks their items
            // and selections come back from view state.
            if ((this.Page.IsPostBack == false)) {
                this.SubmitButton.Text = IBM.TUAM.Messages.WebLabels.OK;
                this.CancelButton.Text = IBM.TUAM.Messages.WebLabels.CANCEL;
                this.HelpButton.Text = IBM.TUAM.Messages.WebLabels.Help;
                this.ReplaceLabel.Text = IBM.TUAM.Messages.WebLabels.ReplaceExistingReport;
                
                // DROPDOWN displaying
                this.LocationLabel.Text = IBM.TUAM.Messages.WebLabels.Location;
                
                // /DROPDOWN displaying
                this.FormatLabel.Text = IBM.TUAM.Messages.WebLabels.Format;
                this.ReportNameLabel.Text = IBM.TUAM.Messages.WebLabels.Name;
                this.ReportingPeriodLabel.Text = IBM.TUAM.Messages.WebLabels.ReportingPeriod;
                this.ReportFileValidator.ErrorMessage = IBM.TUAM.Messages.WebLabels.NameRequired;
                this.HelpButton.Attributes.Add("onclick", this.HelpLinkUrl);
                
                // The report name doubles as the default published file name and is placed in the
                // heading text.
                this.ReportFileText.Text = this.ReportWrapper.Name;
                this.HeadingLabel.Text = String.Format(IBM.TUAM.Messages.WebLabels.PublishReport, this.ReportWrapper.Name);
                
                // DROPDOWN DATA POPULATION
                this.LocationDropdown.Items.Add(new ListItem(IBM.TUAM.Messages.WebLabels.User, "user"));
                this.LocationDropdown.Items.Add(new ListItem(IBM.TUAM.Messages.WebLabels.Group, "group"));
                //only if user is admin global and account options will appear
                if (User.IsInRole("Admin")) {
                    locationRow.Visible = true;
                    this.LocationDropdown.Items.Add(new ListItem(IBM.TUAM.Messages.WebLabels.Global, "global"));
                    if (HasClients) {
                        this.LocationDropdown.Items.Add(new ListItem(IBM.TUAM.Messages.WebLabels.Account, "account"));
                    }
                }
                // Selects "user", the first item, which every user gets.
                this.LocationDropdown.SelectedIndex = 0;
                
                // /DROPDOWN DATA POPULATION
                this.FileFormatDropdown.Items.Add(new ListItem(IBM.TUAM.Messages.WebLabels.FormatRDL, "rdl"));
                this.FileFormatDropdown.Items.Add(new ListItem(IBM.TUAM.Messages.WebLabels.FormatPDF, "pdf"));
                this.FileFormatDropdown.Items.Add(new ListItem(IBM.TUAM.Messages.WebLabels.FormatXLS, "xls"));
                this.FileFormatDropdown.SelectedIndex = 0;
                
                DataTable dt = DataCollection.SelectPeriods(4, 1);
                // The expression column combines year and period into one sortable key. For
                // example, period 3 gives the year times 100 plus 3, which becomes the list value
                // that is passed on to publishing.
                DataColumn valueColumn = new DataColumn("Value", System.Type.GetType("System.String"), "year*100+" + "period".ToUpperInvariant());
                dt.Columns.Add(valueColumn);
                
                for (int i = 0; i < dt.Rows.Count; i++) {
                    DataRow dr = dt.Rows[i];
                    string periodText;
                    // Labels follow row position: row 0 is shown as the next period and row 1 as
                    // the current one. Later rows are shown as periods back from current, passing
                    // i - 1, so row 3 is labelled 2 back.
                    if (i == 0) {
                        periodText = String.Format(IBM.TUAM.Messages.WebLabels.NextAccountingPeriodDisplay, dr["PeriodBeginDate".ToUpperInvariant()], dr["PeriodEndDate".ToUpperInvariant()]);
                    }
                    else if (i == 1) {
                        periodText = String.Format(IBM.TUAM.Messages.WebLabels.CurrentAccountingPeriodDisplay, dr["PeriodBeginDate".ToUpperInvariant()], dr["PeriodEndDate".ToUpperInvariant()]);
                    }
                    else {
                        periodText = String.Format(IBM.TUAM.Messages.WebLabels.MinusAccountingPeriodDisplay, dr["PeriodBeginDate".ToUpperInvariant()], dr["PeriodEndDate".ToUpperInvariant()], i - 1);
                    }
                    // The uppercase name still finds the added "Value" column because DataTable
                    // column lookup falls back to a case-insensitive match.
                    string periodValue = dr["Value".ToUpperInvariant()].ToString();
                    ListItem refreshPeriodItem = new ListItem(periodText, periodValue);
                    // Row 1, the current period, is the default selection.
                    refreshPeriodItem.Selected = (i == 1);
                    this.DDListReportPeriod.Items.Add(refreshPeriodItem);
                }
                
                // Called directly because setting SelectedIndex in code raises no change event,
                // and the sub-location list would otherwise stay empty on first display.
                LocationDropdown_SelectedIndexChanged(sender, e);
            }
            // Runs on every request. On postbacks, the heading text comes from view state.
            this.Page.Title = this.HeadingLabel.Text;
        }
        
        protected void CancelButton_Click(object sender, System.EventArgs e) {
            // Closes the browser window on the client and publishes nothing.
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "Close", "window.close()", true);
        }
        
        protected void SubmitButton_Click(object sender, System.EventArgs e) {
            // IsValid reflects the validators, including CustomValidator_ServerValidate, which ran
            // before this handler.
            if (this.Page.IsValid) {
                // Uses the same type, format, location, sub-location, period and name values that
                // the validator checked, so the existence check and the publish target match.
                this.manager.PublishReport(this.ReportType, this.FileFormatDropdown.SelectedValue, this.Location, this.SubLocation, this.DDListReportPeriod.SelectedValue, this.ReportFileText.Text);
                this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "Close", "window.close()", true);
            }
            else {
                // The page title takes the validation error text, and the ValidationSummary lists
                // the individual messages.
                this.Page.Title = IBM.TUAM.Messages.WebLabels.FormValidationErrors;
            }
        }
        
        protected void LocationDropdown_SelectedIndexChanged(object sender, System.EventArgs e) {
            // Refresh the Location Value list
            // Validate if the Admin role is there to enable this
            locationRow.Visible = User.IsInRole("Admin");
            if (this.LocationDropdown.SelectedValue.Equals("account") && User.IsInRole("Admin")) {
                DDListLocation.Enabled = DDListLocation.Visible = true;
                LocationNameLabel.Text = IBM.TUAM.Messages.WebLabels.Account;
                // Refresh the Client Dropdown list
                DataTable t = DataCollection.SelectAccountCodeStructure(User.Profile.AccountCodeStructure, User.Name);
                Int32 iClientLen = User.Profile.AccountLength;
                Int32 iExactLen = iClientLen;
                if (t.Rows.Count >= ConfigSettings.AccountParameterSelectionLevel) {
                    iExactLen = System.Convert.ToInt32(t.Rows[ConfigSettings.AccountParameterSelectionLevel - 1]["AccountLength".ToUpperInvariant()]);
                }
                DataTable dt = DataCollection.GetClientListForUser(User.Name, iClientLen);
                // Cleared first because this branch appends items by hand. The user and group
                // branches rebind through DataBind, which replaces the existing items.
                DDListLocation.Items.Clear();
                foreach (DataRow dr in dt.Rows) {
                    ListItem li = new ListItem();
                    // With WebAccountCodeListNoName set, the text is the raw, untrimmed code.
                    // Otherwise it is the trimmed code, a dash and the account name. The value is
                    // always the trimmed code.
                    li.Text = ConfigSettings.WebAccountCodeListNoName
                     ? dr["AccountCode".ToUpperInvariant()].ToString()
                     : String.Format("{0} - {1}", dr["AccountCode".ToUpperInvariant()].ToString().Trim(),
                     dr["AccountName".ToUpperInvariant()]);
                    li.Value = dr["AccountCode".ToUpperInvariant()].ToString().Trim();
                    // The same filter as HasClients: the code may be no longer than the level
                    // length, and it must match that length exactly when ClientDropdownExactLen is
                    // on.
                    if (li.Value.Length <= iExactLen) {
                        if ((!ConfigSettings.ClientDropdownExactLen) || (li.Value.Length == iExactLen)) {
                            DDListLocation.Items.Add(li);
                        }
                    }
                }
            }
            else {
                if (this.LocationDropdown.SelectedValue.Equals("user") && User.IsInRole("Admin")) {
                    DDListLocation.Enabled = DDListLocation.Visible = true;
                    LocationNameLabel.Text = IBM.TUAM.Messages.WebLabels.User;
                    DataTable tb = DataCollection.SelectUsers();
                    // User IDs serve as both the display text and the value, so SubLocation
                    // receives the ID itself.
                    DDListLocation.DataValueField = "UserID";
                    DDListLocation.DataTextField = "UserID";
                    DDListLocation.DataSource = tb;
                    DDListLocation.DataBind();
                }
                else {
                    if (this.LocationDropdown.SelectedValue.Equals("group") && User.IsInRole("Admin")) {
                        DDListLocation.Enabled = DDListLocation.Visible = true;
                        LocationNameLabel.Text = IBM.TUAM.Messages.WebLabels.Group;
                        DataTable tb = DataCollection.SelectUserGroups();
                        DDListLocation.DataValueField = "GroupID";
                        DDListLocation.DataTextField = "GroupID";
                        DDListLocation.DataSource = tb;
                        DDListLocation.DataBind();
                    }
                    else {
                        if (this.LocationDropdown.SelectedValue.Equals("global") && User.IsInRole("Admin")) {
                            DDListLocation.Items.Clear();
                            DDListLocation.Enabled = DDListLocation.Visible = false;
                            // Global publishing needs no sub-location, so the row is hidden and
                            // the list is emptied and disabled. SubLocation then returns an empty
                            // string.
                            locationRow.Visible = false;
                        }
                    }
                }
            }
            // Clears the bold red highlight that a failed existence check in
            // CustomValidator_ServerValidate may have set on an earlier postback.
            ReportNameLabel.Font.Bold = false;
            ReportNameLabel.ForeColor = System.Drawing.Color.Empty;
            ReplaceLabel.Font.Bold = false;
            ReplaceLabel.ForeColor = System.Drawing.Color.Empty;
        }
        
        protected void CustomValidator_ServerValidate(object source, System.Web.UI.WebControls.ServerValidateEventArgs args) {
            // Creates the manager that SubmitButton_Click later uses to publish, and loads the
            // report into it before the existence check.
            manager = new ReportViewerManager();
            manager.LoadReport(this.ReportWrapper);
            // A report that already exists at the same type, format, location, sub-location,
            // period and name is accepted only when the replace checkbox is ticked. A new target
            // is always accepted.
            if ((manager.PublishedReportExists(this.ReportType, this.FileFormatDropdown.SelectedValue, this.Location, SubLocation, DDListReportPeriod.SelectedValue, ReportFileText.Text) 
                        && (this.ChkReplaceReport.Checked == false))) {
                // The message and the red labels point the user at the name field and the replace
                // checkbox, the two inputs that can clear this error.
                this.CustomValidator.ErrorMessage = IBM.TUAM.Messages.WebLabels.ReportFileExistsMsg;
                this.ReportNameLabel.Font.Bold = true;
                this.ReportNameLabel.ForeColor = System.Drawing.Color.Red;
                this.ReplaceLabel.Font.Bold = true;
                this.ReplaceLabel.ForeColor = System.Drawing.Color.Red;
                args.IsValid = false;
            }
            else {
                args.IsValid = true;
            }
        }
    }
}
