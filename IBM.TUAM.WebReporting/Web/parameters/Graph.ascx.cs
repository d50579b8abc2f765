/*
 * Lets the user pick a graph choice from GraphList for a report. It restores the choice saved in
 * the user's profile on the first request and writes the current selection back to the profile on
 * each postback.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IBM.TUAM.Data;
using IBM.TUAM.Reporting;
using IBM.TUAM.Messages;


/// <summary>
/// Code behind class for Report Parameter User Control
/// </summary>
public partial class parameters_Graph : ReportParameterControl
{
  #region UI Event Handlers

  protected void Page_Load(object sender, EventArgs e) {
    if(!this.Page.IsPostBack) {
      this.LoadData();
    }
  }

  protected void Page_Unload(object sender, EventArgs e) {
    if(this.Page.IsPostBack) {
      this.Page.User.Profile.Graph = this.Graph;
    }
  }

  #endregion

  #region Internal Data

  private void LoadData() {
    ListItem graph = this.GraphList.Items.FindByValue(this.Page.User.Profile.Graph);
    if(graph != null) {
      // Clear the current selection before marking the match, so only the saved item ends up
      // selected.
      this.GraphList.SelectedIndex = -1;
      graph.Selected = true;
    }
  }

  #endregion

  #region Report Parameters

  [ReportAttribute()]
  public string Graph {
    get { return this.GraphList.SelectedValue; }
  }

  #endregion
}
