/*
 * Edits a start and end transaction ID, loading them from the profile on first load and saving
 * them back on postbacks; TransIDEnd pads the end value with the configured last sort character.
 */
using System;
using System.Web.UI.WebControls;
using IBM.TUAM.Common;
using IBM.TUAM.Data;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;

public class parameters_TransIDStart : ReportParameterControl
{
   protected Label StartLabel;
   protected TextBox StartValueTextBox;
   protected Label EndLabel;
   protected TextBox EndValueTextBox;

   protected void Page_Load(Object sender, EventArgs e)
   {
      if (!Page.IsPostBack)
      {
         StartLabel.Text = WebLabels.TransIDStartLabel;
         EndLabel.Text = WebLabels.TransIDEndLabel;
         TransIDStart = Page.User.Profile.TransIDStart;
         TransIDEnd = Page.User.Profile.TransIDEnd;
      }
   }

   protected void Page_Unload(object sender, EventArgs e)
   {
      if (Page.IsPostBack)
      {
         Page.User.Profile.TransIDStart = TransIDStart;
         // Strips the padding, and any maxChar the user typed, so the profile keeps the end value
         // without it.
         Page.User.Profile.TransIDEnd = TransIDEnd.Replace(maxChar.ToString(), string.Empty);
      }
   }

   private char maxChar = ConfigurationSettings.Current.LastSortedSequenceCharacter;

   [ReportAttribute]
   public string TransIDStart
   {
      get 
      {
         return StartValueTextBox.Text;
      }
      set 
      {
         StartValueTextBox.Text = value;
      }
   }
        
   [ReportAttribute]
   public string TransIDEnd
   {
      get 
      {
         // Pads to one more than the start length, so start "AB" with end "C" gives C followed by
         // two maxChar; end values already that long are returned unchanged.
         return EndValueTextBox.Text.PadRight(TransIDStart.Length + 1, maxChar); 
      }
      set
      {
         EndValueTextBox.Text = value;
      }
   }
}
