/*
 * Lets the user pick one account code structure and exposes its rows as report values. On first
 * load Page_Load fills a drop-down with the user's structures. It preselects the profile's choice,
 * or else the user's default, and hides the row when there is one structure or none. On every
 * request it then loads the rows of the selected structure into accountCodeStructure, which all
 * the ReportAttribute properties read, so those properties can only be used after Page_Load has
 * run. Changing the list reloads the rows and writes the chosen name back to the profile.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;

public class parameters_AccountCodeStructure : ReportParameterControl
{
   /// <summary>
   /// Holds the rows of the selected structure, one per account level, in the order
   /// SelectAccountCodeStructure returns them; it is null until Page_Load assigns it.
   /// </summary>
   private DataTable accountCodeStructure = null;
   protected Label AccountCodeStructureLabel;
   protected DropDownList AccountCodeStructureList;
   protected HtmlTableRow AccountCodeStructureRow;

   protected void Page_Load(Object sender, EventArgs e)
   {
      if (!Page.IsPostBack)
      {
         AccountCodeStructureLabel.Text = WebLabels.AccountCodeStructure;
         DataTable table = DataCollection.GetAccountCodeStructures(Page.User.Name);
         // With zero or one structure there is nothing to choose, so the row is hidden and the
         // profile's structure is used below instead of the list.
         AccountCodeStructureRow.Visible = table.Rows.Count > 1;
         if (AccountCodeStructureRow.Visible)
         {
            // No DataValueField is set, so each item's value is the structure name, and the
            // FindByValue calls below match on names.
            AccountCodeStructureList.DataTextField = "AccountStructureName";
            AccountCodeStructureList.DataSource = table;
            AccountCodeStructureList.DataBind();
            ListItem structure = AccountCodeStructureList.Items.FindByValue(Page.User.Profile.AccountCodeStructure);
            if (structure == null )
            {
               structure = AccountCodeStructureList.Items.FindByValue(Page.User.AccountStructure);
            }
            if (structure != null)
            {
               // Clearing the selection first keeps the drop-down from holding two selected items
               // once the found item is marked.
               AccountCodeStructureList.SelectedIndex = -1;
               structure.Selected = true;
            }
         }
      }
      // This runs on postbacks too, so the rows are reloaded for the current choice on every
      // request; on postback the row's visibility comes back from view state.
      if (AccountCodeStructureRow.Visible)
         accountCodeStructure = DataCollection.SelectAccountCodeStructure(AccountCodeStructureList.SelectedValue, Page.User.Name);
      else
         accountCodeStructure = DataCollection.SelectAccountCodeStructure(Page.User.Profile.AccountCodeStructure, Page.User.Name);
   }

   protected void AccountCodeStructureList_SelectedIndexChanged(object sender, EventArgs e)
   {
      //This event will set accountcodestructure 
      accountCodeStructure = DataCollection.SelectAccountCodeStructure(AccountCodeStructureList.SelectedValue, Page.User.Name);
      // Storing the name lets the next first load preselect it; parameters_InvoiceLevel reloads
      // its levels when the profile reports a change under the ACCOUNTCODESTRUCTURE key.
      Page.User.Profile.AccountCodeStructure = AccountCodeStructureName;
   }

   
   /// <summary>
   /// Returns the list's selection when there is a choice to make, and otherwise the structure
   /// saved in the profile.
   /// </summary>
   [ReportAttribute]  
   private string AccountCodeStructureName 
   {
      get 
      {
         if( AccountCodeStructureRow.Visible )
            return AccountCodeStructureList.SelectedValue;
         return Page.User.Profile.AccountCodeStructure;         
      }
   }
            
   /// <summary>
   /// Joins each level's length in row order, so lengths 2, 3 and 4 give "2,3,4"; a structure with
   /// no rows gives an empty string.
   /// </summary>
   [ReportAttribute]
   public string AccountCodeStructure
   {
      get 
      {
         List<string> columns = new List<string>();
         foreach (DataRow row in accountCodeStructure.Rows)
         {
            // Column names are looked up in upper case, the same form used for every column read
            // from this table.
            columns.Add(row["AccountLength".ToUpperInvariant()].ToString());
         }
         return string.Join(",", columns.ToArray());
      }
   }
     
   /// <summary>
   /// Gives the start position of the first level, or 1 when the structure has no rows; int.Parse
   /// throws if the stored value is not numeric.
   /// </summary>
   [ReportAttribute]  
   public int AccountStart
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 1)
            return 1;
         return int.Parse(accountCodeStructure.Rows[0]["StartPosition".ToUpperInvariant()].ToString());
      }
   }
   
   /// <summary>
   /// AccountLength1 to AccountLength9 each read the length of the level with that number, from row
   /// N-1, and return 0 when the structure has fewer levels, so a three-level structure gives 0 for
   /// AccountLength4 onwards.
   /// </summary>
   [ReportAttribute]  
   public int AccountLength1
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 1)
            return 0;
         return int.Parse(accountCodeStructure.Rows[0]["AccountLength".ToUpperInvariant()].ToString());
      }
   }
   
   [ReportAttribute]  
   public int AccountLength2
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 2)
            return 0;
         return int.Parse(accountCodeStructure.Rows[1]["AccountLength".ToUpperInvariant()].ToString());
      }
   }
   
   [ReportAttribute]  
   public int AccountLength3
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 3)
            return 0;
         return int.Parse(accountCodeStructure.Rows[2]["AccountLength".ToUpperInvariant()].ToString());
      }
   }
   
   [ReportAttribute]  
   public int AccountLength4
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 4)
            return 0;
         return int.Parse(accountCodeStructure.Rows[3]["AccountLength".ToUpperInvariant()].ToString());
      }
   }
   
   [ReportAttribute]  
   public int AccountLength5
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 5)
            return 0;
         return int.Parse(accountCodeStructure.Rows[4]["AccountLength".ToUpperInvariant()].ToString());
      }
   }
   
   [ReportAttribute]  
   public int AccountLength6
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 6)
            return 0;
         return int.Parse(accountCodeStructure.Rows[5]["AccountLength".ToUpperInvariant()].ToString());
      }
   }
   
   [ReportAttribute]  
   public int AccountLength7
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 7)
            return 0;
         return int.Parse(accountCodeStructure.Rows[6]["AccountLength".ToUpperInvariant()].ToString());
      }
   }
   
   [ReportAttribute]  
   public int AccountLength8
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 8)
            return 0;
         return int.Parse(accountCodeStructure.Rows[7]["AccountLength".ToUpperInvariant()].ToString());
      }
   }
   
   [ReportAttribute]  
   public int AccountLength9
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 9)
            return 0;
         return int.Parse(accountCodeStructure.Rows[8]["AccountLength".ToUpperInvariant()].ToString());
      }
   }
   
   /// <summary>
   /// AccountName1 to AccountName9 follow the same pattern with the level description and return an
   /// empty string for levels past the last row.
   /// </summary>
   [ReportAttribute]  
   public string AccountName1
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 1)
            return string.Empty;
         return accountCodeStructure.Rows[0]["AccountDescription".ToUpperInvariant()].ToString();
      }
   }
   
   [ReportAttribute]  
   public string AccountName2
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 2)
            return string.Empty;
         return accountCodeStructure.Rows[1]["AccountDescription".ToUpperInvariant()].ToString();
      }
   }
   
   [ReportAttribute]  
   public string AccountName3
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 3)
            return string.Empty;
         return accountCodeStructure.Rows[2]["AccountDescription".ToUpperInvariant()].ToString();
      }
   }
   
   [ReportAttribute]  
   public string AccountName4
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 4)
            return string.Empty;
         return accountCodeStructure.Rows[3]["AccountDescription".ToUpperInvariant()].ToString(); 
      }
   }
   
   [ReportAttribute]  
   public string AccountName5
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 5)
            return string.Empty;
         return accountCodeStructure.Rows[4]["AccountDescription".ToUpperInvariant()].ToString(); 
      }
   }
   
   [ReportAttribute]  
   public string AccountName6
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 6)
            return string.Empty;
         return accountCodeStructure.Rows[5]["AccountDescription".ToUpperInvariant()].ToString(); 
      }
   }
   
   [ReportAttribute]  
   public string AccountName7
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 7)
            return string.Empty;
         return accountCodeStructure.Rows[6]["AccountDescription".ToUpperInvariant()].ToString(); 
      }
   }
   
   [ReportAttribute]  
   public string AccountName8
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 8)
            return string.Empty;
         return accountCodeStructure.Rows[7]["AccountDescription".ToUpperInvariant()].ToString();
      }
   }
   
   [ReportAttribute]  
   public string AccountName9
   {
      get 
      {
         if (accountCodeStructure.Rows.Count < 9)
            return string.Empty;
         return accountCodeStructure.Rows[8]["AccountDescription".ToUpperInvariant()].ToString();
      }
   }
}
