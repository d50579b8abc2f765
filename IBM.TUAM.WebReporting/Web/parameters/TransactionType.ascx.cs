/*
 * Lets a report filter by transaction type, chosen from four fixed entries whose values are
 * single-letter codes. The list is built only on the first request and preselects the profile's
 * saved code. Each postback stores the current selection back in the profile.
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

public partial class parameters_TransactionType : ReportParameterControl
{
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
						Page.User.Profile.TransactionType = this.TransactionType;
				}
		}

		private void LoadData()
		{
				TransTypeLabel.Text = WebLabels.TransactionType;
				TransactionTypeList.Items.Add(new ListItem(WebLabels.All, "A"));
				TransactionTypeList.Items.Add(new ListItem(WebLabels.Miscellaneous, "M"));
				TransactionTypeList.Items.Add(new ListItem(WebLabels.Recurring, "R"));
				TransactionTypeList.Items.Add(new ListItem(WebLabels.Credit, "C"));

				// A saved code other than A, M, R or C finds no item, and the list keeps its
				// default selection.
				ListItem item = TransactionTypeList.Items.FindByValue(Page.User.Profile.TransactionType);
				if (item != null)
				{
						TransactionTypeList.SelectedIndex = -1;
						item.Selected = true;
				}
		}

		[ReportAttribute()]
		public string TransactionType
		{
				get { return TransactionTypeList.SelectedValue; }
		}
}
