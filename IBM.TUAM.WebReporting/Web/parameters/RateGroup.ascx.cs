/*
 * Lets a report take a rate group chosen from the groups returned by SelectUsedRateGroups, exposed
 * as an integer. The first request binds the list and preselects the profile's saved group if it
 * is positive and still listed. Postbacks save the selection back when one exists.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;

public partial class parameters_RateGroup : ReportParameterControl
{
		protected void Page_Load(object sender, EventArgs e)
		{
				if (!Page.IsPostBack)
				{
						RateGroupLabel.Text = WebLabels.RateGroup;

						DataTable dt = DataCollection.SelectUsedRateGroups();

						RateGroupList.DataValueField = "RateGroupID";
						RateGroupList.DataTextField = "GroupTitleLong";
						RateGroupList.DataSource = dt;
						RateGroupList.DataBind();

						if (Page.User.Profile.RateGroup > 0)
						{
								ListItem item = RateGroupList.Items.FindByValue(Page.User.Profile.RateGroup.ToString());
								if (item != null)
								{
										RateGroupList.SelectedIndex = -1;
										item.Selected = true;
								}
						}
				}
		}

		protected void Page_Unload(object sender, EventArgs e)
		{
				if (Page.IsPostBack && RateGroupList.SelectedItem != null)
				{
						Page.User.Profile.RateGroup = this.RateGroup;
				}
		}

		[ReportAttribute()]
		public int RateGroup
		{
		get
			{
				int rateGroup;
				// A list value that is not a whole number yields 0. The load step treats 0 as no
				// saved group, since it only looks up values above 0.
				if (!Int32.TryParse(RateGroupList.SelectedItem.Value, out rateGroup))
				{
					return 0;
				}
				return rateGroup;
			}
		}
}
