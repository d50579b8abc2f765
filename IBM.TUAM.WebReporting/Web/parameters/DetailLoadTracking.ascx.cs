/*
 * Offers a list of load-tracking records, each shown with its UID, source feed and date range, for
 * the report to use as its DetailLoadTracking parameter. The first request chooses a date limit
 * from the user's role and settings, then fetches and binds the records. It then preselects the
 * value saved in the profile's Graph entry, and postbacks save the selection to that same entry.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;

public partial class parameters_DetailLoadTracking : ReportParameterControl
{
		protected void Page_Load(object sender, EventArgs e)
		{
				if (!Page.IsPostBack)
				{
						DateTime lastReportingDate;
						// Non-admins use their own last reporting date when one is set and the
						// configured one otherwise. Admins are then given DateTime.MaxValue
						// instead.
						if (Page.User.LastReportingDate != DateTime.MinValue && !Page.User.IsInRole("Admin"))
						{
								lastReportingDate = Page.User.LastReportingDate;
						}
						else
						{
								lastReportingDate = ConfigSettings.LastReportingDate;
						}
						if (Page.User.IsInRole("Admin"))
						{
							lastReportingDate = DateTime.MaxValue;
						}

						DataTable dt = DataCollection.SelectDetailLoadTracking(lastReportingDate);
						// An expression column built from the upper-case column names joins each
						// row's fields, so a row with UID 7 and feed ABC displays as "7 ABC
						// <start> - <end>".
						DataColumn col = new DataColumn("Display", System.Type.GetType("System.String"),
										"LoadTrackingUID".ToUpperInvariant() + " + ' ' + " +
										"SourceFeed".ToUpperInvariant() + " + ' ' + " +
										"StartDate".ToUpperInvariant() + " + ' - ' + " +
										"EndDate".ToUpperInvariant()
										);

						dt.Columns.Add(col);

						DetailLoadTrackingList.DataValueField = "LoadTrackingUID";
						DetailLoadTrackingList.DataTextField = "Display";
						DetailLoadTrackingList.DataSource = dt;
						DetailLoadTrackingList.DataBind();

						ListItem item = DetailLoadTrackingList.Items.FindByValue(Page.User.Profile.Graph);
						if (item != null)
						{
								DetailLoadTrackingList.SelectedIndex = -1;
								item.Selected = true;
						}
				}
		}

		protected void Page_Unload(object sender, EventArgs e)
		{
				if (Page.IsPostBack)
				{
						Page.User.Profile.Graph = this.DetailLoadTracking;
				}
		}

		[ReportAttribute()]
		public string DetailLoadTracking
		{
				get { return DetailLoadTrackingList.SelectedValue; }
		}
}
