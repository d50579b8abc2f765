/*
 * Five drop-downs let the user pick up to five standard rate codes for a report. On first load all
 * five are bound to the same rate table, and the second to fifth lists get an extra not-used entry
 * at the top. Each list is preselected from the matching profile value when that value is found.
 * On postbacks Page_Unload writes the selected codes back to the profile, and the RateCodeS1 to
 * RateCodeS5 properties return the selected values.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;

public class parameters_RateCodeS1 : ReportParameterControl
{
   protected Label RateCodeLabel1;
   protected DropDownList RateCode1List;
   protected RequiredFieldValidator RateCodeListRequired;
   protected Label RateCodeLabel2;
   protected DropDownList RateCode2List;
   protected Label RateCodeLabel3;
   protected DropDownList RateCode3List;
   protected Label RateCodeLabel4;
   protected DropDownList RateCode4List;
   protected Label RateCodeLabel5;
   protected DropDownList RateCode5List;

   protected void Page_Load(Object sender, EventArgs e)
   {
      if (!Page.IsPostBack)
      {
         RateCodeLabel1.Text = string.Format(WebLabels.RateCodeNumber, 1);
         RateCodeLabel2.Text = string.Format(WebLabels.RateCodeNumber, 2);
         RateCodeLabel3.Text = string.Format(WebLabels.RateCodeNumber, 3);
         RateCodeLabel4.Text = string.Format(WebLabels.RateCodeNumber, 4);
         RateCodeLabel5.Text = string.Format(WebLabels.RateCodeNumber, 5);
         RateCodeListRequired.ErrorMessage = WebLabels.RatesNotFound;

         DataTable table = DataCollection.SelectRateCodesWithIdentifiers("STANDARD");
         // The computed Display column shows only the description when the rate code is '0', and
         // otherwise shows code, dash and description, so code A1 with description Disk gives "A1
         // - Disk".
         DataColumn column = new DataColumn("Display", System.Type.GetType("System.String"), "IIF(" + "RateCode".ToUpperInvariant() + "='0', " + "Description".ToUpperInvariant() + ", " + "RateCode".ToUpperInvariant() + "+' - '+" + "Description".ToUpperInvariant() + ")");
         table.Columns.Add(column);
         RateCode1List.DataValueField = "RateCode";
         RateCode1List.DataTextField = "Display";
         RateCode1List.DataSource = table;
         RateCode1List.DataBind();
         // This row is inserted after the first list is bound, so the first list has no not-used
         // entry while lists two to five show it first. The first three columns are filled by
         // position, so this depends on the column order SelectRateCodesWithIdentifiers returns.
         DataRow row = table.NewRow();
         row[0] = 0;
         row[1] = WebLabels.NotUsed;
         row[2] = 0;
         table.Rows.InsertAt(row, 0);
         RateCode2List.DataValueField = "RateCode";
         RateCode2List.DataTextField = "Display";
         RateCode2List.DataSource = table;
         RateCode2List.DataBind();
         RateCode3List.DataValueField = "RateCode";
         RateCode3List.DataTextField = "Display";
         RateCode3List.DataSource = table;
         RateCode3List.DataBind();
         RateCode4List.DataValueField = "RateCode";
         RateCode4List.DataTextField = "Display";
         RateCode4List.DataSource = table;
         RateCode4List.DataBind();
         RateCode5List.DataValueField = "RateCode";
         RateCode5List.DataTextField = "Display";
         RateCode5List.DataSource = table;
         RateCode5List.DataBind();

         // An empty profile value, or one not found in the list, leaves the list's default
         // selection, which is its first item.
         if (Page.User.Profile.RateCode1 != string.Empty)
         {
            ListItem item1 = RateCode1List.Items.FindByValue(Page.User.Profile.RateCode1);
            if (item1 != null)
            {
               // Clearing the selection first keeps the drop-down from holding two selected items.
               RateCode1List.SelectedIndex = -1;
               item1.Selected = true;
            }
         }
         if (Page.User.Profile.RateCode2 != string.Empty)
         {
            ListItem item2 = RateCode2List.Items.FindByValue(Page.User.Profile.RateCode2);
            if (item2 != null)
            {
               RateCode2List.SelectedIndex = -1;
               item2.Selected = true;
            }
         }
         if (Page.User.Profile.RateCode3 != string.Empty)
         {
            ListItem item3 = RateCode3List.Items.FindByValue(Page.User.Profile.RateCode3);
            if (item3 != null)
            {
               RateCode3List.SelectedIndex = -1;
               item3.Selected = true;
            }
         }

         if (Page.User.Profile.RateCode4 != string.Empty)
         {
            ListItem item4 = RateCode4List.Items.FindByValue(Page.User.Profile.RateCode4);
            if (item4 != null)
            {
               RateCode4List.SelectedIndex = -1;
               item4.Selected = true;
            }
         }

         if (Page.User.Profile.RateCode5 != string.Empty)
         {
            ListItem item5 = RateCode5List.Items.FindByValue(Page.User.Profile.RateCode5);
            if (item5 != null)
            {
               RateCode5List.SelectedIndex = -1;
               item5.Selected = true;
            }
         }
      }
   }

   /// <summary>
   /// Runs at the end of each postback, after the selection-changed events, so the profile receives
   /// the final selections.
   /// </summary>
   protected void Page_Unload(object sender, EventArgs e)
   {
      if (Page.IsPostBack)
      {
         // Each write is skipped when its list has no selected item, because the RateCodeS
         // properties dereference SelectedItem.
         if( RateCode1List.SelectedItem != null )
            Page.User.Profile.RateCode1 = RateCodeS1;
         if( RateCode2List.SelectedItem != null )
            Page.User.Profile.RateCode2 = RateCodeS2;
         if( RateCode3List.SelectedItem != null )
            Page.User.Profile.RateCode3 = RateCodeS3;
         if( RateCode4List.SelectedItem != null )
            Page.User.Profile.RateCode4 = RateCodeS4;
         if( RateCode5List.SelectedItem != null )
            Page.User.Profile.RateCode5 = RateCodeS5;
      }
   }
   
   /// <summary>
   /// Reads SelectedItem directly, so it throws when the list has no items, for example when the
   /// first list is bound to an empty rate table.
   /// </summary>
   [ReportAttribute]
   public string RateCodeS1
   {
      get { return RateCode1List.SelectedItem.Value; }
   }
   [ReportAttribute]
   public string RateCodeS2
   {
      get { return RateCode2List.SelectedItem.Value; }
   }
   [ReportAttribute]
   public string RateCodeS3
   {
      get { return RateCode3List.SelectedItem.Value; }
   }
   [ReportAttribute]
   public string RateCodeS4
   {
      get { return RateCode4List.SelectedItem.Value; }
   }
   [ReportAttribute]
   public string RateCodeS5
   {
      get { return RateCode5List.SelectedItem.Value; }
   }
}
