/*
 * Sets the home page title and a login status line, which names the current user when
 * authenticated and shows a generic label otherwise.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using IBM.TUAM.Web.UI;
using IBM.TUAM.Messages;
using IBM.TUAM.Web;
using System.Data.SqlClient;

public partial class Default_ : IBM.TUAM.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Page.Title = WebLabels.DefaultTitle;


        IBM.TUAM.Web.User user = Page.User as IBM.TUAM.Web.User;
        if (user.IsAuthenticated)
        {
            // The format receives the user's full name as its first argument and the login name as
            // its second.
            StatusLabel.Text = String.Format(WebLabels.LoginStatusLabelAuth, user.FullName, user.Name);
        }
        else
        {
            StatusLabel.Text = WebLabels.LoginStatusLabel;
        }
    }
}
