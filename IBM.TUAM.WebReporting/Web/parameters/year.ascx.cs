/*
 * Lets a report take a single year and turns it into start and end date strings in yyyy-MM-dd
 * form. The year list is built on the first request with the profile's year preselected, and
 * postbacks save the chosen year back. DateStart and DateEnd look up the year's periods to find
 * its real bounds, and DateEnd also stops at the last reporting date for non-admin users.
 * YearStart and YearEnd return the same values under other names.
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

public partial class parameters_year : ReportParameterControl
{
		/// <summary>
		/// Returns the last reporting date
		/// </summary>
		/// <returns>last reporting date</returns>
		private DateTime GetLastReportingDate()
		{
				return Page.ConfigSettings.LastReportingDate;
		}

		protected void Page_Load(object sender, EventArgs e)
		{
				if (!Page.IsPostBack)
				{
						LoadData();
				}
		}

		protected void Page_Unload(object sender, EventArgs e)
		{
				if (Page.IsPostBack)
				{
						Page.User.Profile.Year = int.Parse(YearList.SelectedValue);
				}
		}

		private void LoadData()
		{
				int profileYear = Page.User.Profile.Year;

				const int minYear = 1998;
				for (int i = minYear; i <= DateTime.Today.Year + 1; i++)
				{
						ListItem item = new ListItem(i.ToString());
						if (i == profileYear)
						{
								item.Selected = true;
						}

						YearList.Items.Add(item);
				}
		}

		protected void CustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
		{
				DateTime minDate;
				if (Page.User.LastReportingDate != DateTime.MinValue)
				{
						minDate = Page.User.LastReportingDate;
				}
				else
				{
						minDate = ConfigSettings.LastReportingDate;
				}

				// Only the year is checked, so any year up to and including the limit date's year
				// passes. Admins always pass.
				if (!Page.User.IsInRole("Admin") && this.Year > minDate.Year )
				{
						CustomValidator.ErrorMessage = string.Format(WebLabels.PastLastReportingDate, minDate);
						args.IsValid = false;
				}
		}
		[ReportAttribute()]
		public int Year
		{
		get { return int.Parse(YearList.SelectedValue); }
	}

		[ReportAttribute()]
		public string DateStart
		{
				get
				{
						// Defaults to January 1 and is replaced by the begin date of period 1 when
						// the period table has one for this year.
						DateTime yearStart = new DateTime(this.Year, 1, 1);
						DataTable dt = DataCollection.GetPeriod(this.Year, 1);

						if (dt.Rows.Count > 0)
						{
								yearStart = (DateTime)dt.Rows[0]["PeriodBeginDate".ToUpperInvariant()];
						}

						return yearStart.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
				}
		}

		[ReportAttribute()]
		public string DateEnd
		{
				get
				{
						// Starts at December 31 and takes the end date from the last row
						// SelectPeriods returns, if there is any row.
						DateTime yearEnd = new DateTime(this.Year, 12, 31);

						DataTable dt = DataCollection.SelectPeriods(this.Year);
						if (dt.Rows.Count > 0)
						{
								yearEnd = (DateTime)dt.Rows[dt.Rows.Count - 1]["PeriodEndDate".ToUpperInvariant()];
						}


						DateTime endDate;
						if (Page.User.LastReportingDate != DateTime.MinValue)
						{
								endDate = Page.User.LastReportingDate;
						}
						else
						{
								endDate = ConfigSettings.LastReportingDate;
						}

						// For a non-admin, when the chosen year is the year of the reporting date,
						// the end is cut to that date. Other years keep the full-year end.
						if (this.Year == endDate.Year && !Page.User.IsInRole("Admin") )
						{
								yearEnd = endDate;
						}

						return yearEnd.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
				}
		}

		[ReportAttribute()]
		public string YearStart
		{
				get
				{
						return this.DateStart;
				}
		}

		[ReportAttribute()]
		public string YearEnd
		{
				get
				{
						return this.DateEnd;
				}
		}
}
