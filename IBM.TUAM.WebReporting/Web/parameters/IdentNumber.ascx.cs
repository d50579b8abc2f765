/*
 * Lets a report take one identifier number from a list, limited to a rate group when the query
 * string carries a valid RateGroupNumber. The first request binds the list and preselects the
 * profile's saved identifier. Postbacks save the selection back to the profile when one exists.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;

public partial class parameters_IdentNumber : ReportParameterControl
{
		protected void Page_Load(object sender, EventArgs e)
		{
				if (!Page.IsPostBack)
				{
						IdentifierLabel.Text = WebLabels.Identifier;

						IdentifierListRequired.ErrorMessage = WebLabels.NoIdentifiersMessage;

						int rateGroup;
						string rateGroupParameter = null;
						if (Request.QueryString["RateGroupNumber"] != null)
						{
								rateGroupParameter = Request.QueryString["RateGroupNumber"];
						}

						DataTable dt;
						// A missing or non-numeric RateGroupNumber, such as "abc", falls back to
						// the unfiltered identifier list.
						if (rateGroupParameter != null && Int32.TryParse(rateGroupParameter, out rateGroup))
						{
								dt = DataCollection.SelectIdentifiers(rateGroup);
						}
						else
						{
								dt = DataCollection.SelectIdentifiers();
						}

						IdentifierList.DataValueField = "IdentNumber";
						IdentifierList.DataTextField = "IdentDescription";
						IdentifierList.DataSource = dt;
						IdentifierList.DataBind();

						// An empty saved value, or one not in the bound list, leaves the default
						// selection in place.
						if (Page.User.Profile.IdentifierNumber != string.Empty)
						{
								ListItem item = IdentifierList.Items.FindByValue(Page.User.Profile.IdentifierNumber);
								if (item != null)
								{
										IdentifierList.SelectedIndex = -1;
										item.Selected = true;
								}
						}
				}
		}

		/// <summary>
		/// The SelectedItem check guards the IdentNumber getter, which reads SelectedItem without a
		/// null test.
		/// </summary>
		protected void Page_Unload(object sender, EventArgs e)
		{
				if (Page.IsPostBack && IdentifierList.SelectedItem != null)
				{
						Page.User.Profile.IdentifierNumber = this.IdentNumber;
				}
		}

		[ReportAttribute()]
		public string IdentNumber
		{
				get { return IdentifierList.SelectedItem.Value; }
		}
}
