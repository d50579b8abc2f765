/*
 * Lets a report take up to five identifier numbers, each chosen from its own list filled from the
 * identifier table. On the first request the labels are set, the lists are bound, and each list
 * preselects the identifier last saved in the user's profile. On postbacks the unload handler
 * writes each selection back to the profile. The five properties marked with ReportAttribute
 * expose the chosen values as report parameters.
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

public partial class parameters_AllIdent1 : ReportParameterControl
{
		protected void Page_Load(object sender, EventArgs e)
		{
				if (!Page.IsPostBack)
				{
						// The IdentifierNumber format string receives the slot number, so the five
						// labels differ only by the numbers 1 through 5.
						IdentifierLabel1.Text = string.Format(WebLabels.IdentifierNumber, 1);
						IdentifierLabel2.Text = string.Format(WebLabels.IdentifierNumber, 2);
						IdentifierLabel3.Text = string.Format(WebLabels.IdentifierNumber, 3);
						IdentifierLabel4.Text = string.Format(WebLabels.IdentifierNumber, 4);
						IdentifierLabel5.Text = string.Format(WebLabels.IdentifierNumber, 5);

						AllIdent1ListRequired.ErrorMessage = WebLabels.IdentifiersNotFound;

						// The same table backs all five lists. The first list is bound before the
						// extra row is added below, so only lists two to five carry that row.
						DataTable dt = DataCollection.SelectIdentifiers();

						AllIdent1List.DataValueField = "IdentNumber";
						AllIdent1List.DataTextField = "IdentDescription";
						AllIdent1List.DataSource = dt;
						AllIdent1List.DataBind();

						// The row is inserted at position 0 so it heads lists two to five. row[0]
						// and row[1] are set by position, so they fill the first two columns of
						// the table with the value 0 and the not-used label.
						DataRow row = dt.NewRow();
						row[0] = 0;
						row[1] = WebLabels.NotUsed;
						dt.Rows.InsertAt(row, 0);

						AllIdent2List.DataValueField = "IdentNumber";
						AllIdent2List.DataTextField = "IdentDescription";
						AllIdent2List.DataSource = dt;
						AllIdent2List.DataBind();

						AllIdent3List.DataValueField = "IdentNumber";
						AllIdent3List.DataTextField = "IdentDescription";
						AllIdent3List.DataSource = dt;
						AllIdent3List.DataBind();

						AllIdent4List.DataValueField = "IdentNumber";
						AllIdent4List.DataTextField = "IdentDescription";
						AllIdent4List.DataSource = dt;
						AllIdent4List.DataBind();

						AllIdent5List.DataValueField = "IdentNumber";
						AllIdent5List.DataTextField = "IdentDescription";
						AllIdent5List.DataSource = dt;
						AllIdent5List.DataBind();

						// A saved identifier is looked up by value. If it is empty or no longer in
						// the list, the default selection stays. SelectedIndex is cleared first so
						// that only the found item ends up selected.
						if (Page.User.Profile.Ident1 != string.Empty)
						{
								ListItem item = AllIdent1List.Items.FindByValue(Page.User.Profile.Ident1);
								if (item != null)
								{
										AllIdent1List.SelectedIndex = -1;
										item.Selected = true;
								}
						}
						if (Page.User.Profile.Ident2 != string.Empty)
						{
								ListItem item = AllIdent2List.Items.FindByValue(Page.User.Profile.Ident2);
								if (item != null)
								{
										AllIdent2List.SelectedIndex = -1;
										item.Selected = true;
								}
						}
						if (Page.User.Profile.Ident3 != string.Empty)
						{
								ListItem item = AllIdent3List.Items.FindByValue(Page.User.Profile.Ident3);
								if (item != null)
								{
										AllIdent3List.SelectedIndex = -1;
										item.Selected = true;
								}
						}
						if (Page.User.Profile.Ident4 != string.Empty)
						{
								ListItem item = AllIdent4List.Items.FindByValue(Page.User.Profile.Ident4);
								if (item != null)
								{
										AllIdent4List.SelectedIndex = -1;
										item.Selected = true;
								}
						}
						if (Page.User.Profile.Ident5 != string.Empty)
						{
								ListItem item = AllIdent5List.Items.FindByValue(Page.User.Profile.Ident5);
								if (item != null)
								{
										AllIdent5List.SelectedIndex = -1;
										item.Selected = true;
								}
						}
				}
		}

		/// <summary>
		/// Runs after the posted selections are applied and saves each list's value to the profile,
		/// so the next first load preselects it. A list without a selected item leaves its profile
		/// value as it was.
		/// </summary>
		protected void Page_Unload(object sender, EventArgs e)
		{
				if (Page.IsPostBack)
				{
						if (AllIdent1List.SelectedItem != null)
						{
								Page.User.Profile.Ident1 = this.AllIdent1;
						}
						if (AllIdent2List.SelectedItem != null)
						{
								Page.User.Profile.Ident2 = this.AllIdent2;
						}
						if (AllIdent3List.SelectedItem != null)
						{
								Page.User.Profile.Ident3 = this.AllIdent3;
						}
						if (AllIdent4List.SelectedItem != null)
						{
								Page.User.Profile.Ident4 = this.AllIdent4;
						}
						if (AllIdent5List.SelectedItem != null)
						{
								Page.User.Profile.Ident5 = this.AllIdent5;
						}
				}
		}

		/// <summary>
		/// The getter reads SelectedItem directly, so an item must be selected; the same holds for
		/// the other four properties.
		/// </summary>
		[ReportAttribute()]
		public string AllIdent1
		{
				get { return AllIdent1List.SelectedItem.Value; }
		}

		[ReportAttribute()]
		public string AllIdent2
		{
				get { return AllIdent2List.SelectedItem.Value; }
		}

		[ReportAttribute()]
		public string AllIdent3
		{
				get { return AllIdent3List.SelectedItem.Value; }
		}

		[ReportAttribute()]
		public string AllIdent4
		{
				get { return AllIdent4List.SelectedItem.Value; }
		}

		[ReportAttribute()]
		public string AllIdent5
		{
				get { return AllIdent5List.SelectedItem.Value; }
		}
}
