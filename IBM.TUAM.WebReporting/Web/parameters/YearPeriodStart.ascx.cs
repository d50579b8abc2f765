/*
 * Lets a report take a starting year and period, picked from two lists that are built on the first
 * request and preselected from the profile. The unload step saves both back on postbacks. A server
 * validator stops non-admin users from choosing a year and period past their last reporting date.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;

public partial class parameters_YearPeriodStart : ReportParameterControl
{
		protected void Page_Load(object sender, EventArgs e)
		{
				if (!Page.IsPostBack)
				{
						int profileYear = Page.User.Profile.Year;

						const int minYear = 1998;
						// Years run from 1998 through next year; a saved year outside that span
						// selects nothing.
						for (int i = minYear; i <= DateTime.Today.Year + 1; i++)
						{
								ListItem item = new ListItem(i.ToString());
								if (i == profileYear)
								{
										item.Selected = true;
								}

								YearList.Items.Add(item);
						}

						// Use13Periods switches the period list between 1 to 13 and 1 to 12.
						int numPeriods = ConfigSettings.Use13Periods ? 13 : 12;
						int profilePeriod = Page.User.Profile.Period;

						for (int i = 1; i <= numPeriods; i++)
						{
								ListItem item = new ListItem(i.ToString());
								if (i == profilePeriod)
								{
										item.Selected = true;
								}

								PeriodList.Items.Add(item);
						}
				}
		}

		protected void Page_Unload(object sender, EventArgs e)
		{
				if (Page.IsPostBack)
				{
						Page.User.Profile.Year = this.Year;
						Page.User.Profile.Period = this.Period;
				}
		}

		protected void CustomValidator_ServerValidate(object source, ServerValidateEventArgs args)
		{
				if (Page.User.IsInRole("Admin"))
				{
						args.IsValid = true;
						return;
				}

				DateTime minDate;
				if (Page.User.LastReportingDate != DateTime.MinValue)
				{
						minDate = Page.User.LastReportingDate;
				}
				else
				{
						minDate = ConfigSettings.LastReportingDate;
				}

				// The period number is compared with the month of the limit date. With a limit in
				// month 6 of year Y, period 7 of Y or any period of a later year fails, while
				// period 6 of Y passes.
				if (this.Year > minDate.Year || (this.Year == minDate.Year && this.Period > minDate.Month))
				{
						CustomValidator.ErrorMessage = string.Format(WebLabels.PastLastReportingDate, minDate);
						args.IsValid = false;
				}
		}

		[ReportAttribute()]
		public int Year
		{
		get
			{
				int profileYear;
				if (!Int32.TryParse(YearList.SelectedValue, out profileYear))
				{
						return DateTime.Today.Year;
				}
				return profileYear;
			}
		}
		[ReportAttribute()]
		public int Period
		{
		get
			{
				int profilePeriod;
				if (!Int32.TryParse(PeriodList.SelectedValue, out profilePeriod))
				{
						return DateTime.Today.Month;
				}
				return profilePeriod;
			}
		}
}
