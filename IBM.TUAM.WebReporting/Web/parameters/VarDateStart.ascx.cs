/*
 * A web user control where the user picks a year, a period and a comparison mode for a variance
 * report, and the picks are exposed as report parameters. On the first request it fills the lists
 * and preselects values from the user profile. On postback unload it writes the selections back to
 * that profile. A server validator rejects a period after the last reporting date unless the user
 * is an Admin. The date properties look up begin and end dates for the chosen period and for a
 * comparison period one period or one year earlier.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Globalization;

using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;

public partial class parameters_VarDateStart : ReportParameterControl
{
	/// <summary>
	/// Handles the Load event of the Page control.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
	protected void Page_Load(object sender, EventArgs e)
	{
		// Lists are filled only on the first request, because running Items.Add again on postback
		// would add the compare entries a second time.
		if (!Page.IsPostBack)
		{
			YearLabel.Text = WebLabels.YearLabel;
			PeriodLabel.Text = WebLabels.PeriodLabel;
			CompareLabel.Text = WebLabels.CompareLabel;
			CompareList.Items.Add(new ListItem(WebLabels.PreviousPeriod, "1"));
			CompareList.Items.Add(new ListItem(WebLabels.LastYear, "2"));
			LoadData();
		}
	}

	/// <summary>
	/// Handles the Unload event of the Page control.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
	protected void Page_Unload(object sender, EventArgs e)
	{
		if (Page.IsPostBack)
		{
			// Saved only on postback, when the lists hold the values the user submitted.
			Page.User.Profile.Year = this.Year;
			Page.User.Profile.Month = this.Month;
			Page.User.Profile.VarianceCompare = this.Compare;
		}
	}

	/// <summary>
	/// Loads the data.
	/// </summary>
	void LoadData()
	{
		// populate year list
		int i;
		int startYear = Page.User.Profile.Year;
		// Offers every year from 1998 through the year after the current one.
		for (i = 1998; i <= DateTime.Today.Year + 1; i++)
		{
			ListItem li = new ListItem(i.ToString());
			if (i == startYear)
				li.Selected = true;
			YearList.Items.Add(li);
		}


		MonthList.DataTextField = "Period";
		int periodLength = (base.ConfigSettings.Use13Periods ? 13 : 12);
		int startPeriod = Page.User.Profile.Month;
		for (i = 1; i <= periodLength; i++)
		{
			ListItem li = new ListItem(i.ToString());
			if (i == startPeriod)
				li.Selected = true;
			MonthList.Items.Add(li);
		}

		// If the stored value matches neither "1" nor "2", the list keeps its default selection.
		// Clearing SelectedIndex first leaves only the matched item selected.
		ListItem compareListItem = CompareList.Items.FindByValue(Page.User.Profile.VarianceCompare.ToString());
		if (compareListItem != null)
		{
			CompareList.SelectedIndex = -1;
			compareListItem.Selected = true;
		}
	}

	/// <summary>
	/// Handles the ServerValidate event of the CustomValidator control.
	/// </summary>
	/// <param name="source">The source of the event.</param>
	/// <param name="args">The <see cref="System.Web.UI.WebControls.ServerValidateEventArgs"/> instance containing the event data.</param>
	protected void CustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
	{
		// Admins skip the date limit entirely.
		if (Page.User.IsInRole("Admin"))
		{
			args.IsValid = true;
			return;
		}

		DateTime lastReportingDate;
		// DateTime.MinValue means the user has no date of their own, so the configured date is
		// used instead.
		if (Page.User.LastReportingDate != DateTime.MinValue)
			lastReportingDate = Page.User.LastReportingDate;
		else
			lastReportingDate = base.ConfigSettings.LastReportingDate;

		// The chosen period is compared with the calendar month of the date. For example, if the
		// limit is year Y, month 6, then Y/7 or any period in Y+1 fails, and Y/6 passes.
		if (this.Year > lastReportingDate.Year || (this.Year == lastReportingDate.Year && this.Month > lastReportingDate.Month))
		{
			CustomValidator.ErrorMessage = string.Format(WebLabels.PastLastReportingDate, lastReportingDate);
			args.IsValid = false;
		}
	}

	#region Report Parameters

	[ReportAttribute()]
	public int Compare
	{
		// int.Parse throws if the list has no parseable selected value.
		get { return int.Parse(CompareList.SelectedValue); }
	}

	[ReportAttribute()]
	public int Month
	{
		get { return int.Parse(MonthList.SelectedValue); }
	}

	[ReportAttribute()]
	public int Year
	{
		get { return int.Parse(YearList.SelectedValue); }
	}

	[ReportAttribute()]
	public String VarDateStart
	{
		get
		{
			// Column names are upper-cased before lookup. The result is an invariant yyyy-MM-dd
			// string, or an empty string when no period row exists.
			DataTable periodtbl = DataCollection.GetPeriod(Year, Month);
			if (periodtbl.Rows.Count > 0)
			{
				return ((DateTime)periodtbl.Rows[0]["PeriodBeginDate".ToUpperInvariant()]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			}
			else
				return "";
		}
	}

	[ReportAttribute()]
	public String VarDateEnd
	{
		get
		{
			DataTable periodtbl = DataCollection.GetPeriod(Year, Month);
			if (periodtbl.Rows.Count > 0)
				return ((DateTime)periodtbl.Rows[0]["PeriodEndDate".ToUpperInvariant()]).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			else
				return "";
		}
	}
	[ReportAttribute()]
	public String VarDateStart2
	{
		get
		{
			// Falls back to today's date when the comparison period has no row, whereas
			// VarDateStart returns an empty string in that case.
			DateTime dateStart2 = DateTime.Today;

			// Compare 1 steps back one period, and period 1 wraps to the last period of the prior
			// year. For example, Y/1 becomes Y-1/12, or Y-1/13 with 13 periods. Compare 2 takes
			// the same period one year earlier. Any other value keeps the chosen period.
			int year2 = this.Year;
			int month2 = this.Month;
			if (this.Compare == 1)
			{
				if (month2 == 1)
				{
					if (Page.ConfigSettings.Use13Periods)
						month2 = 13;
					else
						month2 = 12;
					year2 -= 1;
				}
				else
				{
					month2 -= 1;
				}
			}
			else if (this.Compare == 2)
			{
				year2 -= 1;
			}

			DataTable periodtbl2 = DataCollection.GetPeriod(year2, month2);
			if (periodtbl2.Rows.Count > 0)
				dateStart2 = (DateTime)periodtbl2.Rows[0]["PeriodBeginDate".ToUpperInvariant()];

			return dateStart2.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		}
	}

	[ReportAttribute()]
	public String VarDateEnd2
	{
		get
		{
			DateTime dateEnd2 = DateTime.Today;

			// Repeats the same period shift as VarDateStart2, so the two must change together to
			// describe the same comparison period.
			int year2 = this.Year;
			int month2 = this.Month;
			if (this.Compare == 1)
			{
				if (month2 == 1)
				{
					if (Page.ConfigSettings.Use13Periods)
						month2 = 13;
					else
						month2 = 12;
					year2 -= 1;
				}
				else
				{
					month2 -= 1;
				}
			}
			else if (this.Compare == 2)
			{
				year2 -= 1;
			}

			DataTable periodtbl2 = DataCollection.GetPeriod(year2, month2);
			if (periodtbl2.Rows.Count > 0)
				dateEnd2 = (DateTime)periodtbl2.Rows[0]["PeriodEndDate".ToUpperInvariant()];

			return dateEnd2.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		}
	}

	#endregion Report Parameters
}
