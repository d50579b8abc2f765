/*
 * Edits a free-text start and end value kept in the user profile. Start is never empty: it is a
 * single space when nothing is typed. End is padded with the configured last sort character to one
 * past the start's length, and Page_Unload removes that padding before storing.
 */
using System;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASP;
using IBM.TUAM.Common;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;
using IBM.TUAM.Web;

public class parameters_StartValue : ReportParameterControl
{
    protected Label StartLabel;
    protected TextBox StartValueTextBox;
    protected Label EndLabel;
    protected TextBox EndValueTextBox;

    private char maxChar = ConfigurationSettings.Current.LastSortedSequenceCharacter;

    protected DefaultProfile Profile { get { return (DefaultProfile)this.Context.Profile; } }
    protected global_asax ApplicationInstance { get { return (global_asax)this.Context.ApplicationInstance; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            StartLabel.Text = WebLabels.StartValueLabel;
            EndLabel.Text = WebLabels.EndValueLabel;

            StartValue = Page.User.Profile.StartValue;
            EndValue = Page.User.Profile.EndValue;
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            // Only trailing spaces are trimmed from start, but every occurrence of maxChar is
            // removed from end, not only trailing ones.
            Page.User.Profile.StartValue = StartValue.TrimEnd();
            Page.User.Profile.EndValue = EndValue.Replace(maxChar.ToString(), string.Empty);
        }
    }

    [ReportAttribute]
    public string StartValue
    {
        // PadRight(1, ' ') turns "" into " " and leaves longer text as it is.
        get { return StartValueTextBox.Text.PadRight(1, ' '); }
        set { StartValueTextBox.Text = value; }
    }

    [ReportAttribute]
    public string EndValue
    {
        get
        {
            // Example: start "AB" and end "C" give "C" plus two maxChar (length 3); an end already
            // that long is unchanged.
            return EndValueTextBox.Text.PadRight(this.StartValue.Length + 1, maxChar);
        }
        set { EndValueTextBox.Text = value; }
    }
}
