/*
 * Shows the invoice number stored in the user's profile on the first load, exposes the text box as
 * a report parameter, and writes the submitted text back to the profile on every postback.
 */
using System;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASP;
using IBM.TUAM.Messages;
using IBM.TUAM.Reporting;
using IBM.TUAM.Web;

public class parameters_InvoiceNumber : ReportParameterControl
{
    protected Label Label1;
    protected TextBox InvoiceNumberTextBox;
    protected RegularExpressionValidator RegularExpressionValidator1;

    protected DefaultProfile Profile { get { return (DefaultProfile)this.Context.Profile; } }
    protected global_asax ApplicationInstance { get { return (global_asax)this.Context.ApplicationInstance; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            InvoiceNumberTextBox.Text = Page.User.Profile.InvoiceNumber;
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        if (Page.IsPostBack)
        {
            // Page_Unload runs after postback data is loaded, so the value saved is the one the
            // user submitted.
            Page.User.Profile.InvoiceNumber = InvoiceNumber;
        }
    }

    [ReportAttribute]
    public string InvoiceNumber
    {
        get
        {
            // Returned exactly as typed, without trimming.
            return InvoiceNumberTextBox.Text;
        }
    }
}
