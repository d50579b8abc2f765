/*
 * Lets the user choose a reporting date range, either from a dropdown of named ranges (keywords)
 * or by typing dates into two date popups. On the first request Page_Init turns the profile's
 * stored keyword into start and end dates. It uses DateUtil for standard keywords and
 * DataCollection period and fiscal-year tables for the rest, otherwise falling back to the stored
 * dates. On every request each dropdown item's value is rewritten to "start||end||keyword" so
 * client script can fill both text boxes at once. Server validators check order, a minimum date
 * and a last reporting date, and Page_Unload saves the keyword and dates on postback unless the
 * request was only a calendar month change.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;

using ASP;
using IBM.TUAM.Common;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;
using IBM.TUAM.Web;

public class parameters_DateStart : ReportParameterControl
{
    protected Label DateRangeLabel;
    protected DropDownList RangeDropdown;
    protected CustomValidator CustomValidator;
    protected Label FromLabel;
    protected DatePopup DatePopupStart;
    protected Label ToLabel;
    protected DatePopup DatePopupEnd;

    /// <summary>
    /// Set when either popup reports month navigation during this request; Page_Unload then skips
    /// saving to the profile.
    /// </summary>
    private bool monthChange;

    protected DefaultProfile Profile { get { return (DefaultProfile)this.Context.Profile; } }
    protected global_asax ApplicationInstance { get { return (global_asax)this.Context.ApplicationInstance; } }

    protected void Page_Init(object sender, EventArgs e)
    {
        // Handlers are attached in Init on every request, so they are in place before the popups
        // raise their events.
        DatePopupStart.MonthChanged += new DatePopup.MonthChangedHandler(MonthChanged);
        DatePopupEnd.MonthChanged += new DatePopup.MonthChangedHandler(MonthChanged);

        DatePopupStart.SelectionChanged += new DatePopup.SelectionChangedHandler(SelectionChanged);
        DatePopupEnd.SelectionChanged += new DatePopup.SelectionChangedHandler(SelectionChanged);

        DatePopupStart.CustomServerValidator.ServerValidate += new ServerValidateEventHandler(FromValidator_ServerValidate);
        DatePopupEnd.CustomServerValidator.ServerValidate += new ServerValidateEventHandler(ToValidator_ServerValidate);

        // Dates are restored from the profile only on the first request; on postback the popups
        // keep what was submitted.
        if (!Page.IsPostBack)
        {
            string keyword = Page.User.Profile.DateKeyword;
            if (keyword.Length > 0)
            {
                // At this point item values are still plain keywords, because the rewrite loop
                // further down this method has not run yet. Moving that loop above this block
                // would stop the match.
                ListItem item = RangeDropdown.Items.FindByValue(keyword);
                if (item != null)
                {
                    // The existing selection is cleared first so that only one item ends up
                    // selected.
                    RangeDropdown.SelectedIndex = -1;
                    item.Selected = true;
                }

                if (DateUtil.IsValidKeyword(keyword))
                {
                    DatePopupStart.Date = DateUtil.GetDateStartFromKeyword(keyword);
                    DatePopupEnd.Date = DateUtil.GetDateEndFromKeyword(keyword);
                }
                else if (keyword.Equals("ALL", StringComparison.InvariantCultureIgnoreCase))
                {
                    // ALL starts on 1 January of the year in the first column of CalendarYears'
                    // last row (1998 if there are no rows) and ends where CURYEAR ends.
                    int year = 1998;
                    DataTable dt = DataCollection.CalendarYears();
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        year = Convert.ToInt32(dt.Rows[dt.Rows.Count - 1][0]);
                    }

                    DatePopupStart.Date = new DateTime(year, 1, 1);
                    DatePopupEnd.Date = DateUtil.GetDateEndFromKeyword("CURYEAR");
                }
                else if (keyword.Equals("CURPERIOD", StringComparison.InvariantCultureIgnoreCase))
                {
                    DataTable dt = DataCollection.CurrentPeriod();
                    // Period keywords need exactly one row; otherwise both popups keep their
                    // current dates.
                    if (dt.Rows.Count == 1)
                    {
                        DatePopupStart.Date = (DateTime)dt.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
                        DatePopupEnd.Date = (DateTime)dt.Rows[0]["PeriodEndDate".ToUpperInvariant()];
                    }
                }
                else if (keyword.Equals("PREPERIOD", StringComparison.InvariantCultureIgnoreCase))
                {
                    DataTable dt = DataCollection.PreviousPeriod();
                    if (dt.Rows.Count == 1)
                    {
                        DatePopupStart.Date = (DateTime)dt.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
                        DatePopupEnd.Date = (DateTime)dt.Rows[0]["PeriodEndDate".ToUpperInvariant()];
                    }
                }
                else if (keyword.Equals("FISCALYEAR", StringComparison.InvariantCultureIgnoreCase))
                {
                    DataTable dt = DataCollection.FiscalYear();
                    // Fiscal-year keywords need more than one row and span from the first row's
                    // begin date to the last row's end date.
                    if (dt.Rows.Count > 1)
                    {
                        DatePopupStart.Date = (DateTime)dt.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
                        DatePopupEnd.Date = (DateTime)dt.Rows[dt.Rows.Count - 1]["PeriodEndDate".ToUpperInvariant()];
                    }
                }
                else if (keyword.Equals("FISCALYEAR2DATE", StringComparison.InvariantCultureIgnoreCase))
                {
                    DataTable dt = DataCollection.FiscalYear2Date();
                    if (dt.Rows.Count > 1)
                    {
                        DatePopupStart.Date = (DateTime)dt.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
                        // The year-to-date variant keeps the fiscal-year start but ends where the
                        // TODAY keyword ends.
                        DatePopupEnd.Date = DateUtil.GetDateEndFromKeyword("TODAY");
                    }
                }
                else if (keyword.Equals("PREFISCALYEAR", StringComparison.InvariantCultureIgnoreCase))
                {
                    DataTable dt = DataCollection.PreviousFiscalYear();
                    if (dt.Rows.Count > 1)
                    {
                        DatePopupStart.Date = (DateTime)dt.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
                        DatePopupEnd.Date = (DateTime)dt.Rows[dt.Rows.Count - 1]["PeriodEndDate".ToUpperInvariant()];
                    }
                }
                else if (keyword.Equals("PREFISCALYEAR2DATE", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Starts at the previous fiscal year's first begin date and ends on today's
                    // end moved back one year.
                    DataTable dt = DataCollection.PreviousFiscalYear();
                    if (dt.Rows.Count > 1)
                    {
                        DatePopupStart.Date = (DateTime)dt.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
                        DatePopupEnd.Date = DateUtil.GetDateEndFromKeyword("TODAY").AddYears(-1);
                    }
                }
                else
                {
                    // A keyword this code does not recognise falls back to the dates stored in the
                    // profile.
                    DatePopupStart.Date = Page.User.Profile.DateStart;
                    DatePopupEnd.Date = Page.User.Profile.DateEnd;
                }
            }
            else
            {
                DatePopupStart.Date = Page.User.Profile.DateStart;
                DatePopupEnd.Date = Page.User.Profile.DateEnd;
            }
        }

        // OnDateKeywordSelect splits the item value on '||' and keeps only the first two parts,
        // the start and end dates, which it puts in the two text boxes. OnTextChanged selects the
        // dropdown's last option when a date is typed.
        string script = @"
function OnDateKeywordSelect(elment, startId, endId) 
{
    var dateArray = elment.value.split('||', 2);
    var startItem = document.getElementById(startId);
    var endItem = document.getElementById(endId);
    
    startItem.value = dateArray[0];
    endItem.value = dateArray[1];     

}
function OnTextChanged(rangeId)
{
    var rangeItem = document.getElementById(rangeId);
    rangeItem.selectedIndex = rangeItem.options.length-1;
}
";

        Page.ClientScript.RegisterClientScriptBlock(GetType(), "OnDateKeywordSelect", script, true);

        // Hands the popups' inner text box IDs to the script, so picking a range fills those boxes
        // directly without a postback.
        string attribute = string.Format("OnDateKeywordSelect(this,'{0}','{1}')", DatePopupStart.TextBox.ClientID, DatePopupEnd.TextBox.ClientID);
        RangeDropdown.Attributes.Add("onchange", attribute);

        attribute = string.Format("OnTextChanged('{0}')", RangeDropdown.ClientID);
        DatePopupStart.TextBox.Attributes.Add("onchange", attribute);
        DatePopupEnd.TextBox.Attributes.Add("onchange", attribute);

        // Each value becomes "start||end||keyword". An empty result means the period lookup found
        // too few rows, and that item is disabled.
        foreach (ListItem item in RangeDropdown.Items)
        {
            item.Value = GetDateValueFromKeyword(item.Value);
            item.Enabled = !string.IsNullOrEmpty(item.Value);
        }

    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            DateRangeLabel.Text = WebLabels.DateRangeLabel;
            FromLabel.Text = WebLabels.DateRangeFromLabel;
            ToLabel.Text = WebLabels.DateRangeToLabel;

        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack && !IsMonthChange)
        {
            // A value holding three parts carries its keyword as the third part. Any other value
            // leaves the stored keyword as it was, while the dates are still saved.
            string[] values = System.Text.RegularExpressions.Regex.Split(RangeDropdown.SelectedValue, "\\|\\|");
            if (values.Length == 3)
            {
                Page.User.Profile.DateKeyword = values[2];
            }
            Page.User.Profile.DateStart = DateStart;
            Page.User.Profile.DateEnd = DateEnd;
        }
    }

    /// <summary>
    /// Picking a date in either calendar switches the dropdown to the item whose text is the Custom
    /// label.
    /// </summary>
    private void SelectionChanged(object sender, EventArgs e)
    {
        ListItem item = RangeDropdown.Items.FindByText(WebLabels.Custom);
        if (item != null)
        {
            RangeDropdown.SelectedIndex = -1;
            item.Selected = true;
        }
    }

    /// <summary>
    /// Uses the same branches as Page_Init but returns "" when a lookup lacks rows. For unmatched
    /// text, both dates default to today, giving "today||today||text". Dates use the short date
    /// format of the current culture.
    /// </summary>
    private string GetDateValueFromKeyword(string keyword)
    {
        DateTime startDate = DateTime.Today;
        DateTime endDate = DateTime.Today;

        if (DateUtil.IsValidKeyword(keyword))
        {
            startDate = DateUtil.GetDateStartFromKeyword(keyword);
            endDate = DateUtil.GetDateEndFromKeyword(keyword);
        }
        else if (keyword.Equals("ALL", StringComparison.InvariantCultureIgnoreCase))
        {
            int year = 1998;
            DataTable dt = DataCollection.CalendarYears();
            if (dt.Rows.Count > 0)
            {
                year = Convert.ToInt32(dt.Rows[dt.Rows.Count - 1][0]);
            }
            startDate = new DateTime(year, 1, 1);
            endDate = DateUtil.GetDateEndFromKeyword("CURYEAR");
        }
        else if (keyword.Equals("CURPERIOD", StringComparison.InvariantCultureIgnoreCase))
        {
            DataTable dt = DataCollection.CurrentPeriod();
            if (dt.Rows.Count == 1)
            {
                startDate = (DateTime)dt.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
                endDate = (DateTime)dt.Rows[0]["PeriodEndDate".ToUpperInvariant()];
            }
            else
            {
                return "";
            }
        }
        else if (keyword.Equals("PREPERIOD", StringComparison.InvariantCultureIgnoreCase))
        {
            DataTable dt = DataCollection.PreviousPeriod();
            if (dt.Rows.Count == 1)
            {
                startDate = (DateTime)dt.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
                endDate = (DateTime)dt.Rows[0]["PeriodEndDate".ToUpperInvariant()];
            }
            else
            {
                return "";
            }
        }
        else if (keyword.Equals("FISCALYEAR", StringComparison.InvariantCultureIgnoreCase))
        {
            DataTable dt = DataCollection.FiscalYear();
            if (dt.Rows.Count > 1)
            {
                startDate = (DateTime)dt.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
                endDate = (DateTime)dt.Rows[dt.Rows.Count - 1]["PeriodEndDate".ToUpperInvariant()];
            }
            else
            {
                return "";
            }
        }
        else if (keyword.Equals("FISCALYEAR2DATE", StringComparison.InvariantCultureIgnoreCase))
        {
            DataTable dt = DataCollection.FiscalYear2Date();
            if (dt.Rows.Count > 1)
            {
                startDate = (DateTime)dt.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
                endDate = DateUtil.GetDateEndFromKeyword("TODAY");
            }
            else
            {
                return "";
            }
        }
        else if (keyword.Equals("PREFISCALYEAR", StringComparison.InvariantCultureIgnoreCase))
        {
            DataTable dt = DataCollection.PreviousFiscalYear();
            if (dt.Rows.Count > 1)
            {
                startDate = (DateTime)dt.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
                endDate = (DateTime)dt.Rows[dt.Rows.Count - 1]["PeriodEndDate".ToUpperInvariant()];
            }
            else
            {
                return "";
            }
        }
        else if (keyword.Equals("PREFISCALYEAR2DATE", StringComparison.InvariantCultureIgnoreCase))
        {
            DataTable dt = DataCollection.PreviousFiscalYear();
            if (dt.Rows.Count > 1)
            {
                startDate = (DateTime)dt.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
                endDate = DateUtil.GetDateEndFromKeyword("TODAY").AddYears(-1);
            }
            else
            {
                return "";
            }
        }
        return string.Format("{0:d}||{1:d}||{2}", startDate, endDate, keyword);
    }

    private void MonthChanged(object sender, MonthChangedEventArgs e)
    {
        monthChange = true;
    }

    private bool IsMonthChange
    {
        get { return monthChange; }
    }

    /// <summary>
    /// Fails when the start is after the end. Text is cleared so the message shows only through
    /// ErrorMessage, and all three labels turn red; they are reset when the check passes.
    /// </summary>
    protected void CustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        if (DatePopupStart.Date > DatePopupEnd.Date)
        {
            CustomValidator.ErrorMessage = WebLabels.InvalidDateRange;
            CustomValidator.Text = "";
            args.IsValid = false;
        }

        if (args.IsValid)
        {
            DateRangeLabel.ForeColor = System.Drawing.Color.Empty;
            FromLabel.ForeColor = System.Drawing.Color.Empty;
            ToLabel.ForeColor = System.Drawing.Color.Empty;
        }
        else
        {
            DateRangeLabel.ForeColor = System.Drawing.Color.Red;
            FromLabel.ForeColor = System.Drawing.Color.Red;
            ToLabel.ForeColor = System.Drawing.Color.Red;
        }
    }

    /// <summary>
    /// Returns early when the range check has already failed, which depends on CustomValidator
    /// having run earlier in the same validation pass.
    /// </summary>
    protected void FromValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        if (!args.IsValid || !CustomValidator.IsValid)
        {
            return;
        }

        DateTime minDate = new DateTime(1900, 1, 1);
        if (DatePopupStart.Date < minDate)
        {
            DatePopupStart.CustomServerValidator.ErrorMessage = string.Format(WebLabels.BeforeMinDate, minDate);
            DatePopupStart.CustomServerValidator.Text = WebLabels.InvalidDate;
            args.IsValid = false;
        }

        // special case for Admin
        DateTime maxDate;
        // A user-specific last reporting date is used when set; DateTime.MinValue means unset, so
        // the configured date applies instead.
        if (Page.User.LastReportingDate != DateTime.MinValue)
        {
            maxDate = Page.User.LastReportingDate;
        }
        else
        {
            maxDate = ConfigSettings.LastReportingDate;
        }
        // Users in the Admin role may pick dates beyond the last reporting date.
        if ((!Page.User.IsInRole("Admin")) && (DatePopupStart.Date > maxDate))
        {
            DatePopupStart.CustomServerValidator.ErrorMessage = string.Format(WebLabels.PastLastReportingDate, maxDate);
            DatePopupStart.CustomServerValidator.Text = WebLabels.InvalidDate;
            args.IsValid = false;
        }

        if (args.IsValid)
        {
            FromLabel.ForeColor = System.Drawing.Color.Empty;
        }
        else
        {
            FromLabel.ForeColor = System.Drawing.Color.Red;
        }
    }

    /// <summary>
    /// Applies the same minimum-date and last-reporting-date checks as
    /// FromValidator_ServerValidate, to the end date and ToLabel.
    /// </summary>
    protected void ToValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        if (!args.IsValid || !CustomValidator.IsValid)
        {
            return;
        }

        DateTime minDate = new DateTime(1900, 1, 1);
        if (DatePopupEnd.Date < minDate)
        {
            DatePopupEnd.CustomServerValidator.ErrorMessage = string.Format(WebLabels.BeforeMinDate, minDate);
            DatePopupEnd.CustomServerValidator.Text = WebLabels.InvalidDate;
            args.IsValid = false;
        }

        // special case for Admin
        DateTime maxDate;
        if (Page.User.LastReportingDate != DateTime.MinValue)
        {
            maxDate = Page.User.LastReportingDate;
        }
        else
        {
            maxDate = ConfigSettings.LastReportingDate;
        }
        if ((!Page.User.IsInRole("Admin")) && (DatePopupEnd.Date > maxDate))
        {
            DatePopupEnd.CustomServerValidator.ErrorMessage = string.Format(WebLabels.PastLastReportingDate, maxDate);
            DatePopupEnd.CustomServerValidator.Text = WebLabels.InvalidDate;
            args.IsValid = false;
        }

        if (args.IsValid)
        {
            ToLabel.ForeColor = System.Drawing.Color.Empty;
        }
        else
        {
            ToLabel.ForeColor = System.Drawing.Color.Red;
        }
    }

    /// <summary>
    /// DateStart and DateEnd are read straight from the popups at the time a report asks for them.
    /// </summary>
    [ReportAttribute]
    public DateTime DateStart
    {
        get { return DatePopupStart.Date; }
    }

    [ReportAttribute]
    public DateTime DateEnd
    {
        get { return DatePopupEnd.Date; }
    }
}
