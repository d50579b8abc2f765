/*
 * Lets the user pick a start and end account code for a report, either from two dropdowns filled
 * with the user's client accounts or by typing a custom code. LoadData builds both lists on the
 * first request. Page_Init also subscribes to profile item changes, so a change to the invoice
 * level rebuilds both lists. On postback, Page_Unload writes the chosen codes back to the user
 * profile with their padding stripped, and a later LoadData uses those stored values to reselect
 * items. Small client scripts keep each text box and its list in step.
 */
using System;
using System.Data;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;

using ASP;
using IBM.TUAM.Common;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;
using IBM.TUAM.Web;

public class parameters_AccountCodeStart : ReportParameterControl
{
    protected Label Label1;
    protected TextBox AccountStartText;
    protected DropDownList AccountStartList;
    protected Label Label2;
    protected TextBox AccountEndText;
    protected DropDownList AccountEndList;

    /// <summary>
    /// Padding character for end codes; AccountCodeEnd and the Highest item pad with it, and
    /// Page_Unload strips it before saving. minChar (a space) plays the same role for start codes.
    /// </summary>
    private char maxChar = ConfigurationSettings.Current.LastSortedSequenceCharacter;
    private char minChar = ' ';

    protected DefaultProfile Profile { get { return (DefaultProfile)this.Context.Profile; } }
    protected global_asax ApplicationInstance { get { return (global_asax)this.Context.ApplicationInstance; } }

    protected void Page_Init(object sender, EventArgs e)
    {
        // Subscribed in Init so the handler is attached before any later stage of the request can
        // change a profile item.
        this.Page.User.Profile.ItemChanged += new UserProfile.ItemChangedHandler(Profile_ItemChanged);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Labels and list items are set only on the first request; on postback the lists keep
        // their items and selection from view state.
        if (!Page.IsPostBack)
        {
            Label1.Text = WebLabels.AccountCodeStartLabel;
            Label2.Text = WebLabels.AccountCodeEndLabel;
            AccountStartList.Attributes["title"] = WebLabels.AccountCodeStartLabel;
            AccountEndList.Attributes["title"] = WebLabels.AccountCodeEndLabel;

            LoadData();
        }

        // OnClientTextChanged selects the last option of a list, which LoadData always makes the
        // Custom entry. OnClientTextBlur does this only when the box holds text.
        // OnClientListChanged clears the text box when any option other than the last one is
        // picked.
        string script = @"
function OnClientTextChanged(clientId)
{
    var clientItem = document.getElementById(clientId);
    clientItem.selectedIndex = clientItem.options.length-1;
}
function OnClientTextBlur(srcId, clientId)
{
    var srcItem = document.getElementById(srcId);
    if (srcItem.value.length > 0)
        OnClientTextChanged(clientId)
}
function OnClientListChanged(srcId, textId)
{
    var srcItem = document.getElementById(srcId);
    if (srcItem.selectedIndex != srcItem.options.length-1)
    {
        var textItem = document.getElementById(textId);
        textItem.value = '';
    }
}
";

        // Registered under one type and key, so several instances of this control on a page emit
        // the block only once.
        Page.ClientScript.RegisterClientScriptBlock(GetType(), "OnClientSelect", script, true);

        string attribute = string.Format("OnClientTextChanged('{0}')", AccountStartList.ClientID);
        AccountStartText.Attributes.Add("onchange", attribute);
        attribute = string.Format("OnClientTextBlur('{0}','{1}')", AccountStartText.ClientID, AccountStartList.ClientID);
        AccountStartText.Attributes.Add("onblur", attribute);
        attribute = string.Format("OnClientListChanged('{0}','{1}')", AccountStartList.ClientID, AccountStartText.ClientID);
        AccountStartList.Attributes.Add("onchange", attribute);

        attribute = string.Format("OnClientTextChanged('{0}')", AccountEndList.ClientID);
        AccountEndText.Attributes.Add("onchange", attribute);
        attribute = string.Format("OnClientTextBlur('{0}','{1}')", AccountEndText.ClientID, AccountEndList.ClientID);
        AccountEndText.Attributes.Add("onblur", attribute);
        attribute = string.Format("OnClientListChanged('{0}','{1}')", AccountEndList.ClientID, AccountEndText.ClientID);
        AccountEndList.Attributes.Add("onchange", attribute);
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            // Stores codes without their padding, e.g. a start of "12  " is saved as "12", and an
            // end of "12" followed by maxChar padding is saved as "12".
            Page.User.Profile.AccountCodeStart = RemoveTrailingCharaters(AccountCodeStart, minChar);
            Page.User.Profile.AccountCodeEnd = RemoveTrailingCharaters(AccountCodeEnd, maxChar);
        }
    }

    private void Profile_ItemChanged(string key)
    {
        if (key.Equals("INVOICELEVEL", StringComparison.InvariantCultureIgnoreCase))
        {
            LoadData();
        }
    }

    /// <summary>
    /// Scans back from the last character to the first one that differs from match and cuts the
    /// string just after it. Example: ("12  ", ' '): i=3 and i=2 are spaces, i=1 is '2', so the
    /// result is "12". A string made only of match gives "", and an empty string comes back
    /// unchanged.
    /// </summary>
    private string RemoveTrailingCharaters(string value, char match)
    {
        char[] chars = value.ToCharArray();
        for (int i = chars.Length - 1; i > -1; i--)
        {
            if (chars[i] != match)
            {
                value = value.Substring(0, i + 1);
                break;
            }
            else if (i == 0)
            {
                value = "";
            }
        }
        return value;
    }

    /// <summary>
    /// Rebuilds both lists and restores their selection. If the lists already hold items (a rebuild
    /// after an invoice-level change), the current selections are kept; otherwise the values stored
    /// in the profile are used.
    /// </summary>
    private void LoadData()
    {
        string accountCodeStart = Page.User.Profile.AccountCodeStart;
        string accountCodeEnd = Page.User.Profile.AccountCodeEnd;

        int length = Page.User.Profile.AccountLength;

        if (AccountStartList.Items.Count > 0)
        {
            accountCodeStart = AccountStartList.SelectedValue;
            AccountStartList.Items.Clear();
        }

        if (AccountEndList.Items.Count > 0)
        {
            accountCodeEnd = AccountEndList.SelectedValue;
            AccountEndList.Items.Clear();
        }

        // len is the longest code the lists will show. It defaults to the full AccountLength, and
        // uses the AccountLength column of the structure row at the configured selection level
        // (1-based, hence the -1) when the table has that many rows.
        DataTable dataTable = DataCollection.SelectAccountCodeStructure(Page.User.Profile.AccountCodeStructure, Page.User.Name);
        int len = length;
        if (dataTable.Rows.Count >= ConfigSettings.AccountParameterSelectionLevel)
        {
            len = Convert.ToInt32(dataTable.Rows[ConfigSettings.AccountParameterSelectionLevel - 1]["AccountLength".ToUpperInvariant()]);
        }

        // add the bounding choices for sorting purposes
        AccountStartList.Items.Add(new ListItem(WebLabels.LowestAccount, string.Empty.PadRight(Page.User.Profile.AccountLength, minChar)));

        // Clients are fetched at full account length; the loop below filters them down to len.
        DataTable dt = DataCollection.GetClientListForUser(Page.User.Name, length);
        foreach (DataRow row in dt.Rows)
        {
            ListItem item = new ListItem();
            // The shown text is either the bare code or "code - name", depending on configuration;
            // the value is always the trimmed code.
            item.Text = (ConfigSettings.WebAccountCodeListNoName) ? row["AccountCode"].ToString() : string.Format("{0} - {1}", row["AccountCode".ToUpperInvariant()].ToString().Trim(), row["AccountName".ToUpperInvariant()]);
            item.Value = row["AccountCode"].ToString().Trim();

            // With len 4, "12345" is dropped. "12" is kept unless ClientDropdownExactLen is set,
            // in which case only 4-character codes appear.
            if (item.Value.Length <= len)
            {
                if ((!ConfigSettings.ClientDropdownExactLen) || (item.Value.Length == len))
                {
                    AccountStartList.Items.Add(item);
                    // The end list gets its own ListItem, so selecting an entry in one list does
                    // not mark it selected in the other.
                    AccountEndList.Items.Add(new ListItem(item.Text, item.Value));
                }
            }
        }

        // Custom is added last in both lists because the client script selects the last option.
        // Built from text only, its value equals the label, which is why the properties compare
        // SelectedValue with WebLabels.Custom.
        AccountStartList.Items.Add(new ListItem(WebLabels.Custom));
        // Highest is one character longer than any account code and padded with maxChar. Because
        // it sits second to last, Count - 2 selects it.
        AccountEndList.Items.Add(new ListItem(WebLabels.HighestAccount, string.Empty.PadRight(Page.User.Profile.AccountLength + 1, maxChar)));
        AccountEndList.Items.Add(new ListItem(WebLabels.Custom));

        // A start that trims to nothing (no value, or the all-space Lowest bound) selects index 0,
        // Lowest. Otherwise an exact value match is selected, or else Custom with the code in the
        // text box.
        string trimmedValue = RemoveTrailingCharaters(accountCodeStart, minChar);
        if (!string.IsNullOrEmpty(trimmedValue))
        {
            ListItem customItem = AccountStartList.Items.FindByValue(WebLabels.Custom);
            ListItem foundItem = AccountStartList.Items.FindByValue(accountCodeStart);
            if (foundItem != null)
            {
                AccountStartList.SelectedIndex = AccountStartList.Items.IndexOf(foundItem);
            }
            else if (customItem != null)
            {
                AccountStartList.SelectedIndex = AccountStartList.Items.IndexOf(customItem);
                AccountStartText.Text = accountCodeStart;
            }
            else
            {
                AccountStartList.SelectedIndex = 0;
                AccountStartText.Text = "";
            }
        }
        else
        {
            AccountStartList.SelectedIndex = 0;
            AccountStartText.Text = "";
        }

        // The end is restored the same way, trimming maxChar instead. A stored "AB" matches the
        // list item whose value is "AB", and an empty value falls back to Highest at Count - 2.
        trimmedValue = RemoveTrailingCharaters(accountCodeEnd, maxChar);
        if (!string.IsNullOrEmpty(trimmedValue))
        {
            ListItem customItem = AccountEndList.Items.FindByValue(WebLabels.Custom);
            ListItem foundItem = AccountEndList.Items.FindByValue(accountCodeEnd);
            if (foundItem != null)
            {
                AccountEndList.SelectedIndex = AccountEndList.Items.IndexOf(foundItem);
            }
            else
            {
                if (customItem != null)
                {
                    AccountEndList.SelectedIndex = AccountEndList.Items.IndexOf(customItem);
                    AccountEndText.Text = accountCodeEnd;
                }
                else
                {
                    AccountEndList.SelectedIndex = AccountEndList.Items.Count - 2;
                    AccountEndText.Text = "";
                }
            }
        }
        else
        {
            AccountEndList.SelectedIndex = AccountEndList.Items.Count - 2;
            AccountEndText.Text = "";
        }
    }

    /// <summary>
    /// Gives readable text "start - end". It uses the typed text when Custom is chosen and the box
    /// is non-empty, and otherwise the selected item's display text.
    /// </summary>
    [ReportAttribute]
    public string ACRangeDisplay
    {
        get
        {
            string startValue;
            if (AccountStartText.Text.Length > 0 && AccountStartList.SelectedValue.Equals(WebLabels.Custom))
            {
                startValue = AccountStartText.Text;
            }
            else
            {
                startValue = AccountStartList.SelectedItem.Text;
            }

            string endValue;
            if (AccountEndText.Text.Length > 0 && AccountEndList.SelectedValue.Equals(WebLabels.Custom))
            {
                endValue = AccountEndText.Text;
            }
            else
            {
                endValue = AccountEndList.SelectedItem.Text;
            }

            return string.Format("{0} - {1}", startValue, endValue);
        }
    }

    /// <summary>
    /// Returns the typed code when Custom is chosen with text, the list value for any other item
    /// (AccountLength spaces for Lowest), and "" for Custom with an empty box.
    /// </summary>
    [ReportAttribute]
    public string AccountCodeStart
    {
        get
        {
            if (AccountStartText.Text.Length > 0 && AccountStartList.SelectedValue.Equals(WebLabels.Custom))
                return AccountStartText.Text;
            else if (!AccountStartList.SelectedValue.Equals(WebLabels.Custom))
                return AccountStartList.SelectedValue;
            else
                return "";
        }
    }

    /// <summary>
    /// Same choice as AccountCodeEnd's start counterpart, but padded with maxChar to AccountLength
    /// + 1. Example: with AccountLength 6, "AB" becomes "AB" plus five maxChar. A longer value is
    /// returned unchanged.
    /// </summary>
    [ReportAttribute]
    public string AccountCodeEnd
    {
        get
        {
            if (AccountEndText.Text.Length > 0 && AccountEndList.SelectedValue.Equals(WebLabels.Custom))
                return AccountEndText.Text.PadRight(Page.User.Profile.AccountLength + 1, maxChar);
            else if (!AccountEndList.SelectedValue.Equals(WebLabels.Custom))
                return AccountEndList.SelectedValue.PadRight(Page.User.Profile.AccountLength + 1, maxChar);
            else
                return "";
        }
    }
}
