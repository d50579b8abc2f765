/*
 * Shows one report parameter as a date popup, yes/no drop-down, single- or multi-value list, or
 * text box, chosen on the first request from the parameter's data type and valid values. Page_Load
 * makes exactly one of the four controls visible, fills it, marks declared defaults and then
 * applies the value saved in the user's profile. Values, Value and StringValue each dispatch on
 * which control is visible, and Page_Unload stores StringValue under the parameter's name on each
 * postback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;
using System.Globalization;

/// <summary>
/// Code behind class for Report Parameter User Control
/// </summary>
public partial class parameters_ParameterControl : ReportParameterControlDefault
{
  #region Properties

  public string Prompt {
    get { return this.ParameterLabel.Text; }
    set { this.ParameterLabel.Text = value; }
  }

  /// <summary>
  /// Returns the selected values of the visible control: every selected list box item, or a single
  /// element from the date popup, drop-down or text box. With no control visible the array is
  /// empty.
  /// </summary>
  public string[] Values
  {
    get
    {
      List<string> values = new List<string>();
      if (ParameterListBox.Visible)
      {
        foreach (ListItem item in ParameterListBox.Items)
        {
          if (item.Selected)
          {
            values.Add(item.Value);
          }
        }
      }
      else if (ParameterDatePopup.Visible)
      {
        values.Add(ParameterDatePopup.Date.ToString());
      }
      else if (ParameterDropDown.Visible)
      {
        values.Add(ParameterDropDown.SelectedValue);
      }
      else if (ParameterTextBox.Visible)
      {
        values.Add(ParameterTextBox.Text);
      }
      return values.ToArray();
    }
    set
    {
      // An unparseable date leaves the popup's current date unchanged.
      if (ParameterDatePopup.Visible)
      {
        DateTime date = DateTime.Today;
        if (DateTime.TryParse(value[0], out date))
        {
          ParameterDatePopup.Date = date;
        }
      }
      else if (ParameterListBox.Visible)
      {
        // The selection is cleared before matching, so the given values replace any earlier or
        // default selection, and values not in the list are dropped.
        ParameterListBox.ClearSelection();
        foreach (String val in value)
        {
          ListItem li = ParameterListBox.Items.FindByValue(val);
          if (li != null)
          {
            li.Selected = true;
          }
        }
      }
      else if (ParameterDropDown.Visible)
      {
        ParameterDropDown.ClearSelection();
        ListItem li = ParameterDropDown.Items.FindByValue(value[0]);
        if (li != null)
        {
          li.Selected = true;
        }
      }
      else if (ParameterTextBox.Visible)
      {
        // Numeric parameters accept only text that parses as their type: for Int32, "12a" fails
        // int.TryParse and the box keeps its previous text.
        if (ParameterInfo.DataType.Equals(TypeCode.Double))
        {
          double doubleValue = 0;
          if (double.TryParse(value[0], out doubleValue))
          {
            ParameterTextBox.Text = value[0];
          }
        }
        else if (ParameterInfo.DataType.Equals(TypeCode.Int32))
        {
          int intValue = 0;
          if (int.TryParse(value[0], out intValue))
          {
            ParameterTextBox.Text = value[0];
          }
        }
        else
        {
          ParameterTextBox.Text = value[0];
        }
      }
    }
  }

  /// <summary>
  /// Returns a single string; for a multi-value list box this is only the first selected value, and
  /// the setter wraps its argument in a one-element array for Values.
  /// </summary>
  public string Value
  {
    get
    {
      if (ParameterDatePopup.Visible)
      {
        return ParameterDatePopup.Date.ToString();
      }
      else if (ParameterDropDown.Visible)
      {
        return ParameterDropDown.SelectedValue;
      }
      else if (ParameterTextBox.Visible)
      {
        return ParameterTextBox.Text;
      }
      else if (ParameterListBox.Visible)
      {
        return ParameterListBox.SelectedValue;
      }
      return String.Empty;
    }
    set { this.Values = new string[] { value }; }
  }

  /// <summary>
  /// Builds the profile form of the current value: dates as invariant year-month-day joined by
  /// hyphens, and list box selections de-duplicated and comma-joined, so selecting values A and B
  /// gives "A,B". Unlike Value, the date format here does not depend on the current culture.
  /// </summary>
  private string StringValue()
  {
    if (ParameterDatePopup.Visible)
    {
      return ParameterDatePopup.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }
    else if (ParameterDropDown.Visible)
    {
      return ParameterDropDown.SelectedValue;
    }
    else if (ParameterListBox.Visible)
    {
      List<string> items = new List<string>();
      foreach (ListItem item in ParameterListBox.Items)
      {
        if (item.Selected && !items.Contains(item.Value))
        {
          items.Add(item.Value);
        }
      }
      return String.Join(",", items.ToArray());
    }
    else if (ParameterTextBox.Visible)
    {
      return ParameterTextBox.Text;
    }
    return String.Empty;
  }

  #endregion

  #region UI Event Handlers

  protected void Page_Load(object sender, EventArgs e)
  {
    if (!this.Page.IsPostBack && this.ParameterInfo != null)
    {
      if (this.ParameterInfo.DataType.Equals(TypeCode.DateTime))
      {
        ParameterDatePopup.Visible = true;
        ParameterTextBox.Visible = false;
        ParameterListBox.Visible = false;
        ParameterDropDown.Visible = false;
      }
      else if (this.ParameterInfo.DataType.Equals(TypeCode.Boolean))
      {
        ParameterDatePopup.Visible = false;
        ParameterTextBox.Visible = false;
        ParameterListBox.Visible = false;
        ParameterDropDown.Visible = true;
        ParameterDropDown.Items.Add(new ListItem(WebLabels.Yes, bool.TrueString));
        ParameterDropDown.Items.Add(new ListItem(WebLabels.No, bool.FalseString));
      }
      else if (this.ParameterInfo.ParamValidValues.Count > 0)
      {
        // Any other type with valid values becomes a list box when multi-valued and a drop-down
        // otherwise. Each item shows the dictionary key as its text and carries the dictionary
        // value's string form as its value.
        ParameterDatePopup.Visible = false;
        ParameterTextBox.Visible = false;

        ParameterListBox.Visible = this.ParameterInfo.MultiValue;
        ParameterDropDown.Visible = !this.ParameterInfo.MultiValue;

        if (this.ParameterInfo.MultiValue)
        {
          // Lists with more than 20 valid values get a fixed 10-row height.
          if (this.ParameterInfo.ParamValidValues.Count > 20)
          {
            ParameterListBox.Rows = 10;
          }

          foreach (string key in this.ParameterInfo.ParamValidValues.Keys)
          {
            ParameterListBox.Items.Add(new ListItem(key, this.ParameterInfo.ParamValidValues[key].ToString()));
          }
        }
        else
        {
          foreach (string key in this.ParameterInfo.ParamValidValues.Keys)
          {
            ParameterDropDown.Items.Add(new ListItem(key, this.ParameterInfo.ParamValidValues[key].ToString()));
          }
        }

        // Defaults are marked before the profile value is applied below, and the list and
        // drop-down setters clear the selection first, so a saved value replaces the defaults even
        // when it matches no item.
        if (this.ParameterInfo.HasDefault)
        {
          if (this.ParameterInfo.MultiValue)
          {
            foreach (string value in this.ParameterInfo.DefaultValues)
            {
              ListItem li = ParameterListBox.Items.FindByValue(value);
              if (li != null)
              {
                li.Selected = true;
              }
            }
          }
          else
          {
            ListItem li = ParameterDropDown.Items.FindByValue(this.ParameterInfo.Default);
            if (li != null)
            {
              li.Selected = true;
            }
          }
        }
      }
      else
      {
        ParameterDatePopup.Visible = false;
        ParameterTextBox.Visible = true;
        ParameterListBox.Visible = false;
        ParameterDropDown.Visible = false;
      }
      this.Prompt = this.ParameterInfo.Prompt;

      // Multi-value profile data is split on commas, the separator StringValue joins with.
      if (this.ParameterInfo.MultiValue)
      {
        string profileData = this.Page.User.Profile.GetItem(this.ParameterInfo.Name);
        this.Values = profileData.Split(new char[] { ',' });
      }
      else
      {
        this.Value = this.Page.User.Profile.GetItem(this.ParameterInfo.Name);
      }

    }
  }

  protected void Page_Unload(object sender, EventArgs e)
  {
    // Saving happens on postbacks only and uses the culture-independent StringValue form rather
    // than Value.
    if (this.Page.IsPostBack && this.ParameterInfo != null)
    {
      this.Page.User.Profile.SetItem(this.ParameterInfo.Name, StringValue());
    }
  }

  #endregion
}
