/*
 * Offers one drop-down entry for each level of the profile's account code structure and turns the
 * chosen entry into report values. LoadData packs seven comma-separated numbers into each item's
 * value, and the ReportAttribute properties split the selected value back apart through
 * SelectedData. The list is rebuilt on first load and whenever the profile reports a change to its
 * account code structure, which Page_Init subscribes to. On postbacks the selected level's length
 * is copied into the profile.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;

public class parameters_InvoiceLevel : ReportParameterControl
{
   protected Label AccountLevelLabel;
   protected DropDownList AccountLevelList;

   protected void Page_Init(object sender, EventArgs e)
   {
      Page.User.Profile.ItemChanged += new IBM.TUAM.Web.UserProfile.ItemChangedHandler(Profile_ItemChanged);
   }

   void Profile_ItemChanged(string key)
   {
      if (key.Equals("ACCOUNTCODESTRUCTURE", StringComparison.InvariantCultureIgnoreCase))
      {
         LoadData();
      }
   }

   protected void Page_Load(Object sender, EventArgs e)
   {
      if (!Page.IsPostBack)
      {
         AccountLevelLabel.Text = WebLabels.AccountCodeLevelLabel;
         LoadData();
      }
      else
      {
         // Only the length is saved here; the invoice level itself is stored by the
         // selection-changed handler.
         SaveData();
      }
   }

   protected void AccountLevelList_SelectedIndexChanged(object sender, EventArgs e)
   {
      Page.User.Profile.InvoiceLevel = InvoiceLevel;
      Page.SetFocus(AccountLevelList);
   }

   private void SaveData()
   {
      Page.User.Profile.AccountLength = AccountLength;
   }

   private void LoadData()
   {
      AccountLevelList.Items.Clear();
      string[] values = new string[7];
      DataTable accountCodeStructure = DataCollection.SelectAccountCodeStructure(Page.User.Profile.AccountCodeStructure, Page.User.Name);
      // With no rows, the profile falls back to the user's default structure and the list stays
      // empty, so every property below returns its default.
      if (accountCodeStructure.Rows.Count == 0)
      {
         Page.User.Profile.AccountCodeStructure = Page.User.AccountStructure;
         return;
      }
      for (int index = 0; index < accountCodeStructure.Rows.Count; index++)
      {
         // For lengths 2, 3 and 4, the second level packs its start, 3, then 2 (the previous
         // length), 4 (the next), 0, 0 and its level; the first level uses its own length as the
         // previous one, and missing later levels become "0".
         DataRow row = accountCodeStructure.Rows[index];
         values[0] = row["StartPosition".ToUpperInvariant()].ToString();
         values[1] = row["AccountLength".ToUpperInvariant()].ToString();
         values[2] = index == 0 ? row["AccountLength".ToUpperInvariant()].ToString() : accountCodeStructure.Rows[index - 1]["AccountLength".ToUpperInvariant()].ToString();
         values[3] = index + 1 < accountCodeStructure.Rows.Count ? accountCodeStructure.Rows[index+1]["AccountLength".ToUpperInvariant()].ToString() : "0";
         values[4] = index + 2 < accountCodeStructure.Rows.Count ? accountCodeStructure.Rows[index + 2]["AccountLength".ToUpperInvariant()].ToString() : "0";
         values[5] = index + 3 < accountCodeStructure.Rows.Count ? accountCodeStructure.Rows[index + 3]["AccountLength".ToUpperInvariant()].ToString() : "0";
         values[6] = row["AccountLevel".ToUpperInvariant()].ToString();
         ListItem item = new ListItem();
         item.Text = string.Format(WebLabels.AccountCodeLevelFormat, row["AccountDescription".ToUpperInvariant()], row["AccountLength".ToUpperInvariant()]);
         item.Value = string.Join(",", values);
         AccountLevelList.Items.Add(item);
      }
      // Profile level N selects item N-1, so level 2 picks the second item; a level beyond the end
      // of the list leaves the default selection.
      if (AccountLevelList.Items.Count >= Page.User.Profile.InvoiceLevel)
         AccountLevelList.SelectedIndex = Page.User.Profile.InvoiceLevel - 1;

      SaveData();
   }

   private string[] SelectedData
   {
      // With nothing selected, SelectedValue is empty and the split yields one element, so each
      // property below falls back to its default: 1 for start, length, subtotal length and level,
      // and 0 for the drill lengths.
      get { return AccountLevelList.SelectedValue.Split(','); }
   }

   [ReportAttribute]
   public int AccountStart
   {
      get 
      {
         if (SelectedData.Length != 7)
            return 1;
         return int.Parse(SelectedData[0]);
      }
   }
   [ReportAttribute]
   public int AccountLength
   {
      get 
      {
         if (SelectedData.Length != 7)
            return 1;
         return int.Parse(SelectedData[1]);
      }
   }
   [ReportAttribute]
   public int SubTotalLength
   {
      get 
      {
         if (SelectedData.Length != 7)
            return 1;
         return int.Parse(SelectedData[2]);
      }
   }
   [ReportAttribute]
   public int AccountDrill1Length
   {
      get 
      {
         if (SelectedData.Length != 7)
            return 0;
         return int.Parse(SelectedData[3]);
      }
   }
   [ReportAttribute]
   public int AccountDrill2Length
   {
      get 
      {
         if (SelectedData.Length != 7)
            return 0;
         return int.Parse(SelectedData[4]);
      }
   }
   [ReportAttribute]
   public int AccountDrill3Length
   {
      get 
      {
         if (SelectedData.Length != 7)
            return 0;
         return int.Parse(SelectedData[5]);
      }
   }
   [ReportAttribute]
   public int InvoiceLevel
   {
      get 
      {
         if (SelectedData.Length != 7)
            return 1;
         return int.Parse(SelectedData[6]);
      }
   }
}
