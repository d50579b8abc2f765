/*
 * Builds five identifier drop-down lists for the rate code passed in the query string and exposes
 * each list's selected value and text as report parameters. On the first request Page_Load fetches
 * the identifiers, adds extra rows to the shared table, binds it to each list and then reselects
 * any values stored in the user's profile. If the rate code yields no rows, a message placeholder
 * is shown instead. On each postback Page_Unload copies every list's current selection back into
 * the profile, so the next first-time load restores it.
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

/// <summary>
/// Code behind class for Report Parameter User Control
/// </summary>
public partial class parameters_Ident1 : ReportParameterControl
{
  #region UI Event Handlers

  protected void Page_Load(object sender, EventArgs e)
  {
    if (!this.Page.IsPostBack)
    {
      this.NoIdentifiersLabel.Text = WebLabels.NoIdentifiersMessage;
      // Each identifier label gets the IdentifierNumber format filled with its position, 1 to 5.
      this.IdentifierLabel1.Text = string.Format(WebLabels.IdentifierNumber, 1);
      this.IdentifierLabel2.Text = string.Format(WebLabels.IdentifierNumber, 2);
      this.IdentifierLabel3.Text = string.Format(WebLabels.IdentifierNumber, 3);
      this.IdentifierLabel4.Text = string.Format(WebLabels.IdentifierNumber, 4);
      this.IdentifierLabel5.Text = string.Format(WebLabels.IdentifierNumber, 5);

      // Without a non-blank RateCode query value nothing is bound, and both placeholders keep
      // whatever visibility they already have.
      string rateCode = this.Request.QueryString["RateCode"];
      if (rateCode != null && rateCode.Trim().Length > 0)
      {
        DataTable data = DataCollection.SelectIdentifiers(rateCode);
        if (data.Rows.Count == 0)
        {
          this.IdentifierPlaceHolder.Visible = false;
          this.NoIdentifierPlaceHolder.Visible = true;
        }
        else
        {
          // Both inserts go to position 0, so after the second one the AccountingDates row (998)
          // precedes the UsageDates row (999), and both come before the fetched identifiers.
          DataRow dataRow = data.NewRow();
          dataRow[0] = 999;
          dataRow[1] = WebLabels.UsageDates;
          data.Rows.InsertAt(dataRow, 0);

          dataRow = data.NewRow();
          dataRow[0] = 998;
          dataRow[1] = WebLabels.AccountingDates;
          data.Rows.InsertAt(dataRow, 0);

          // Ident1List is bound now, before the Optional row is added, so it offers no Optional
          // entry.
          this.Ident1List.DataValueField = "IdentNumber";
          this.Ident1List.DataTextField = "IdentDescription";
          this.Ident1List.DataSource = data;
          this.Ident1List.DataBind();

          // Inserting the Optional row with value 0 at position 0 gives Ident2 to Ident5 the order
          // Optional, AccountingDates, UsageDates, then the identifiers. The earlier binding of
          // Ident1List is unaffected because DataBind copies rows into list items at bind time.
          dataRow = data.NewRow();
          dataRow[0] = 0;
          dataRow[1] = WebLabels.Optional;
          data.Rows.InsertAt(dataRow, 0);

          this.Ident2List.DataValueField = "IdentNumber";
          this.Ident2List.DataTextField = "IdentDescription";
          this.Ident2List.DataSource = data;
          this.Ident2List.DataBind();

          this.Ident3List.DataValueField = "IdentNumber";
          this.Ident3List.DataTextField = "IdentDescription";
          this.Ident3List.DataSource = data;
          this.Ident3List.DataBind();

          this.Ident4List.DataValueField = "IdentNumber";
          this.Ident4List.DataTextField = "IdentDescription";
          this.Ident4List.DataSource = data;
          this.Ident4List.DataBind();

          this.Ident5List.DataValueField = "IdentNumber";
          this.Ident5List.DataTextField = "IdentDescription";
          this.Ident5List.DataSource = data;
          this.Ident5List.DataBind();

          // Each saved profile value is reselected only if the list contains it. SelectedIndex is
          // reset first so that only the matched item stays selected, and an unmatched value
          // leaves the list's default selection in place.
          if (this.Page.User.Profile.Ident1 != String.Empty)
          {
            ListItem item = this.Ident1List.Items.FindByValue(this.Page.User.Profile.Ident1);
            if (item != null)
            {
              this.Ident1List.SelectedIndex = -1;
              item.Selected = true;
            }
          }

          if (this.Page.User.Profile.Ident2 != String.Empty)
          {
            ListItem item = this.Ident2List.Items.FindByValue(this.Page.User.Profile.Ident2);
            if (item != null)
            {
              this.Ident2List.SelectedIndex = -1;
              item.Selected = true;
            }
          }

          if (this.Page.User.Profile.Ident3 != String.Empty)
          {
            ListItem item = this.Ident3List.Items.FindByValue(this.Page.User.Profile.Ident3);
            if (item != null)
            {
              this.Ident3List.SelectedIndex = -1;
              item.Selected = true;
            }
          }

          if (this.Page.User.Profile.Ident4 != String.Empty)
          {
            ListItem item = this.Ident4List.Items.FindByValue(this.Page.User.Profile.Ident4);
            if (item != null)
            {
              this.Ident4List.SelectedIndex = -1;
              item.Selected = true;
            }
          }

          if (this.Page.User.Profile.Ident5 != String.Empty)
          {
            ListItem item = this.Ident5List.Items.FindByValue(this.Page.User.Profile.Ident5);
            if (item != null)
            {
              this.Ident5List.SelectedIndex = -1;
              item.Selected = true;
            }
          }
        }
      }
    }
  }

  protected void Page_Unload(object sender, EventArgs e)
  {
    if (this.Page.IsPostBack)
    {
      // Only postbacks write back, and a list with no selected item (for example, one never bound
      // because the rate code had no identifiers) leaves its profile value unchanged.
      if (this.Ident1List.SelectedItem != null)
      {
        this.Page.User.Profile.Ident1 = this.Ident1;
      }

      if (this.Ident2List.SelectedItem != null)
      {
        this.Page.User.Profile.Ident2 = this.Ident2;
      }

      if (this.Ident3List.SelectedItem != null)
      {
        this.Page.User.Profile.Ident3 = this.Ident3;
      }

      if (this.Ident4List.SelectedItem != null)
      {
        this.Page.User.Profile.Ident4 = this.Ident4;
      }

      if (this.Ident5List.SelectedItem != null)
      {
        this.Page.User.Profile.Ident5 = this.Ident5;
      }
    }
  }

  #endregion

  #region Report Parameters

  /// <summary>
  /// Each IdentN returns the selected item's value and each IdentNameN its display text; they read
  /// SelectedItem directly, so the list must be bound and have a selection when they are read.
  /// </summary>
  [ReportAttribute()]
  public string Ident1
  {
    get { return this.Ident1List.SelectedItem.Value; }
  }

  [ReportAttribute()]
  public string IdentName1
  {
    get { return this.Ident1List.SelectedItem.Text; }
  }

  [ReportAttribute()]
  public string Ident2
  {
    get { return this.Ident2List.SelectedItem.Value; }
  }

  [ReportAttribute()]
  public string IdentName2
  {
    get { return this.Ident2List.SelectedItem.Text; }
  }

  [ReportAttribute()]
  public string Ident3
  {
    get { return this.Ident3List.SelectedItem.Value; }
  }

  [ReportAttribute()]
  public string IdentName3
  {
    get { return this.Ident3List.SelectedItem.Text; }
  }

  [ReportAttribute()]
  public string Ident4
  {
    get { return this.Ident4List.SelectedItem.Value; }
  }

  [ReportAttribute()]
  public string IdentName4
  {
    get { return this.Ident4List.SelectedItem.Text; }
  }

  [ReportAttribute()]
  public string Ident5
  {
    get { return this.Ident5List.SelectedItem.Value; }
  }

  [ReportAttribute()]
  public string IdentName5
  {
    get { return this.Ident5List.SelectedItem.Text; }
  }

  #endregion
}
