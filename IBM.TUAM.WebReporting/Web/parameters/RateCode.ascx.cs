/*
 * Fills a rate code list with a display column that combines code and description. It restores the
 * profile's saved rate code on the first request and saves the selected code back on each
 * postback.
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
using IBM.TUAM.Reporting;
using IBM.TUAM.Messages;

public partial class parameters_RateCode : ReportParameterControl {
  #region UI Event Handlers

  protected void Page_Load(object sender, EventArgs e) {
    if(!this.Page.IsPostBack) {
      this.RateCodeLabel.Text = WebLabels.RateCode;
      this.RateCodeListRequired.ErrorMessage = WebLabels.RatesNotFound;
      DataTable data = DataCollection.SelectRateCodesWithIdentifiers("STANDARD");
      // The computed Display column shows only the description when the rate code is '0', and
      // otherwise the code, a spaced hyphen and the description, so code X1 with description Disk
      // shows "X1 - Disk".
      DataColumn codeAndDescription = new DataColumn("Display", Type.GetType("System.String"), "IIF(" + "RateCode".ToUpperInvariant() + "='0', " + "Description".ToUpperInvariant() + ", " + "RateCode".ToUpperInvariant() + "+' - '+" + "Description".ToUpperInvariant() + ")");
      data.Columns.Add(codeAndDescription);
      this.RateCodeList.DataValueField = "RateCode";
      this.RateCodeList.DataTextField = "Display";
      this.RateCodeList.DataSource = data;
      this.RateCodeList.DataBind();

      // The saved code is reselected only if it is still in the bound list.
      if(this.Page.User.Profile.RateCode1 != String.Empty) {
        ListItem choice = this.RateCodeList.Items.FindByValue(this.Page.User.Profile.RateCode1);
        if(choice != null) {
          this.RateCodeList.SelectedIndex = -1;
          choice.Selected = true;
        }
      }
    }
  }

  protected void Page_Unload(object sender, EventArgs e) {
    if(this.Page.IsPostBack) {
      // A postback with nothing selected leaves the saved rate code unchanged.
      if(this.RateCodeList.SelectedItem != null) {
        this.Page.User.Profile.RateCode1 = this.RateCode;
      }
    }
  }
  #endregion

  #region Report Parameters

  [ReportAttribute()]
  public string RateCode {
    get { return this.RateCodeList.SelectedItem.Value; }
  }

  #endregion
}
