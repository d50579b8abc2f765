/*
 * Lets the user choose a rate group and, when ContainsReportParameter("Identifier") is true, an
 * identifier within that group. It also exposes the first eight rate codes and decimal-place flags
 * of the selected group's used rates as report values. The first request binds the rate groups,
 * restores profile choices and loads identifiers; each postback refetches the used rates for the
 * selected group into the data field, which the RateCodeN and DecimalPlaceN getters read by row
 * position. Changing the group reloads the identifier list, and Page_Unload saves both choices to
 * the profile.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IBM.TUAM.Data;
using IBM.TUAM.Reporting;
using IBM.TUAM.Messages;


public partial class parameters_RateGroup4DetRpts : ReportParameterControl
{
  #region UI Event Handlers

  protected void Page_Load(object sender, EventArgs e)
  {
    if (!this.Page.IsPostBack)
    {
      this.RateGroupLabel.Text = WebLabels.RateGroup;
      this.IdentifierLabel.Text = WebLabels.Identifier;
      this.RateGroupListRequired.ErrorMessage = WebLabels.RateGroupsNotFound;
      this.IdentifierListRequired.ErrorMessage = WebLabels.IdentifiersNotFound;
      this.LoadData();
    }
    else
    {
      // On postbacks the used rates are refetched for the selected group. On the first request
      // data stays an empty table, so every RateCodeN returns " " and every DecimalPlaceN returns
      // "0".
      if (this.RateGroupList.SelectedValue != null && this.RateGroupList.SelectedValue.Trim().Length > 0)
      {
        int rateGroupID = Convert.ToInt32(this.RateGroupList.SelectedValue);
        data = DataCollection.SelectUsedRates(rateGroupID);
      }
    }
  }

  protected void Page_Unload(object sender, EventArgs e)
  {
    if (this.Page.IsPostBack)
    {
      if (this.RateGroupList.SelectedItem != null)
      {
        this.Page.User.Profile.RateGroup = this.RateGroup;
      }

      // The identifier is saved only when its row is shown, so without an Identifier parameter the
      // profile's identifier is left untouched.
      if ((IdentifierRow.Visible) && (this.IdentifierList.SelectedItem != null))
      {
        this.Page.User.Profile.IdentifierNumber = this.Identifier;
      }
    }
  }

  #endregion

  #region Internal Data

  private void LoadData()
  {
    // This local table hides the data field; the rate list field is filled only in Page_Load on
    // postbacks.
    DataTable data = DataCollection.SelectUsedRateGroups();

    this.RateGroupList.DataValueField = "RateGroupID";
    this.RateGroupList.DataTextField = "GroupTitleLong";
    this.RateGroupList.DataSource = data;
    this.RateGroupList.DataBind();

    // A saved group of 0 or less is treated as none, so nothing is preselected.
    if (this.Page.User.Profile.RateGroup > 0)
    {
      ListItem item = this.RateGroupList.Items.FindByValue(this.Page.User.Profile.RateGroup.ToString());
      if (item != null)
      {
        this.RateGroupList.SelectedIndex = -1;
        item.Selected = true;
      }
    }

    if (ContainsReportParameter("Identifier"))
    {
      this.IdentifierRow.Visible = true;
      // Auto postback is turned on only when identifiers are shown, so picking another group posts
      // back at once.
      this.RateGroupList.AutoPostBack = true;
      // Identifiers are loaded after the saved group has been reselected, so they belong to that
      // group rather than to the first one in the list.
      this.LoadIdentifiers();

      if (this.Page.User.Profile.IdentifierNumber != String.Empty)
      {
        ListItem identifier = this.IdentifierList.Items.FindByValue(this.Page.User.Profile.IdentifierNumber);
        if (identifier != null)
        {
          this.IdentifierList.SelectedIndex = -1;
          identifier.Selected = true;
        }
      }
    }
  }

  private void LoadIdentifiers()
  {
    DataTable data = DataCollection.SelectIdentifiers(this.RateGroup);

    this.IdentifierList.DataValueField = "IdentNumber";
    this.IdentifierList.DataTextField = "IdentDescription";
    this.IdentifierList.DataSource = data;
    this.IdentifierList.DataBind();
  }

  protected void RateGroupList_SelectedIndexChanged(object sender, EventArgs e)
  {
    // Rebinds the identifier list for the group now selected.
    this.LoadIdentifiers();
  }

  #endregion

  #region Report Parameters

  /// <summary>
  /// Parses the selected group value as an integer and returns 0 when it is empty or not a number.
  /// </summary>
  public int RateGroup
  {
    get
    {
      int value = 0;
      if (!int.TryParse(this.RateGroupList.SelectedValue, out value))
      {
        return 0;
      }
      else
      {
        return value;
      }
    }
  }

  [ReportAttribute()]
  public string Identifier
  {
    get { return this.IdentifierList.SelectedItem.Value; }
  }

  [ReportAttribute()]
  public string GroupTitle
  {
    get { return this.RateGroupList.SelectedItem.Text; }
  }
  /// <summary>
  /// Holds the used rates of the selected group, one row per rate. It starts empty for each page
  /// instance and is replaced in Page_Load on postbacks.
  /// </summary>
  DataTable data = new DataTable();
  [ReportAttribute()]
  public String RateCode1
  {
    // RateCodeN reads the RateCode column of row N-1 and returns a single space when there are
    // fewer than N rows, so with three used rates RateCode4 to RateCode8 are " ".
    get {
      if (data.Rows.Count < 1)
      {
        return " ";
      }
      else
      { 
        return data.Rows[0]["RateCode"].ToString(); 
      } }
  }

  [ReportAttribute()]
  public String RateCode2
  {
    get {
      if (data.Rows.Count < 2)
      {
        return " ";
      }
      else
      { 
        return data.Rows[1]["RateCode"].ToString(); 
      }}
  }

  [ReportAttribute()]
  public String RateCode3
  {
    get
    {
      if (data.Rows.Count < 3)
      {
        return " ";
      }
      else
      { 
        return data.Rows[2]["RateCode"].ToString(); 
      }
    }
  }

  [ReportAttribute()]
  public String RateCode4
  {
    get
    {
      if (data.Rows.Count < 4)
      {
        return " ";
      }
      else
      { 
        return data.Rows[3]["RateCode"].ToString(); 
      }
    }
  }

  [ReportAttribute()]
  public String RateCode5
  {
    get 
    {
      if (data.Rows.Count < 5)
      {
        return " ";
      }
      else
      { 
        return data.Rows[4]["RateCode"].ToString(); 
      }
    }
  }

  [ReportAttribute()]
  public String RateCode6
  {
    get 
    {
      if (data.Rows.Count < 6)
      {
        return " ";
      }
      else
      { 
        return data.Rows[5]["RateCode"].ToString(); 
      }
    }
  }

  [ReportAttribute()]
  public String RateCode7
  {
    get 
    {
      if (data.Rows.Count < 7)
      {
        return " ";
      }
      else
      { 
        return data.Rows[6]["RateCode"].ToString(); 
      }
    }
  }

  [ReportAttribute()]
  public String RateCode8
  {
    get 
    {
       if (data.Rows.Count < 8)
       {
         return " ";
       }
       else
       { 
        return data.Rows[7]["RateCode"].ToString(); 
       }
    }
  }

  [ReportAttribute()]
   public String DecimalPlace1
  {
    // DecimalPlaceN reads DecimalPlacesFlag from row N-1 in the same way and falls back to "0"
    // when that row is missing.
    get
    {
      if (data.Rows.Count < 1)
      {
        return "0";
      }
      else
      {
        return data.Rows[0]["DecimalPlacesFlag"].ToString();
      }
    }
  }

  [ReportAttribute()]
  public String DecimalPlace2
  {
    get
    {
      if (data.Rows.Count < 2)
      {
        return "0";
      }
      else
      {
        return data.Rows[1]["DecimalPlacesFlag"].ToString();
      }
    }
  }

  [ReportAttribute()]
  public String DecimalPlace3
  {
    get
    {
      if (data.Rows.Count < 3)
      {
        return "0";
      }
      else
      {
        return data.Rows[2]["DecimalPlacesFlag"].ToString();
      }
    }
  }

  [ReportAttribute()]
  public String DecimalPlace4
  {
    get
    {
      if (data.Rows.Count < 4)
      {
        return "0";
      }
      else
      {
        return data.Rows[3]["DecimalPlacesFlag"].ToString();
      }
    }
  }

  [ReportAttribute()]
  public String DecimalPlace5
  {
    get
    {
      if (data.Rows.Count < 5)
      {
        return "0";
      }
      else
      {
        return data.Rows[4]["DecimalPlacesFlag"].ToString();
      }
    }
  }

  [ReportAttribute()]
  public String DecimalPlace6
  {
    get
    {
      if (data.Rows.Count < 6)
      {
        return "0";
      }
      else
      {
        return data.Rows[5]["DecimalPlacesFlag"].ToString();
      }
    }
  }

  [ReportAttribute()]
  public String DecimalPlace7
  {
    get
    {
      if (data.Rows.Count < 7)
      {
        return "0";
      }
      else
      {
        return data.Rows[6]["DecimalPlacesFlag"].ToString();
      }
    }
  }

  [ReportAttribute()]
  public String DecimalPlace8
  {
    get
    {
      if (data.Rows.Count < 8)
      {
        return "0";
      }
      else
      {
        return data.Rows[7]["DecimalPlacesFlag"].ToString();
      }
    }
  }
  #endregion
}
