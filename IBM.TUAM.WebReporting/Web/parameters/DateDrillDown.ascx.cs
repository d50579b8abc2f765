/*
 * Shows one checkbox for the date drill-down report option. It starts from the user's profile on
 * the first request and saves its state back to the profile on every postback, and the
 * DateDrillDown property exposes it to the report.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using IBM.TUAM.Reporting;

public partial class parameters_DateDrilldown : ReportParameterControl
{
		protected void Page_Load(object sender, EventArgs e)
		{
				if (!Page.IsPostBack)
				{
						DateDrillDownCheckBox.Checked = Page.User.Profile.DateDrillDown;
				}
		}

		protected void Page_Unload(object sender, EventArgs e)
		{
				if (Page.IsPostBack)
				{
						Page.User.Profile.DateDrillDown = this.DateDrillDown;
				}
		}

		[ReportAttribute()]
		public bool DateDrillDown
		{
				get { return DateDrillDownCheckBox.Checked; }
		}
}
