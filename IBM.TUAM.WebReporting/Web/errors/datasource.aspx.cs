/*
 * Shows a datasource error by reading the exception stored in the request's Context.Error and
 * filling the header and error labels with localized messages for a missing or an invalid
 * datasource.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.SessionState;

using IBM.TUAM.Common;
using IBM.TUAM.Messages;
using IBM.TUAM.Exceptions;

public partial class errors_datasource : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Any other exception type, or no error at all, leaves both labels untouched.
        if (this.Context.Error is DataSourceNotFoundException)
        {
            DataSourceNotFoundException dsne = this.Context.Error as DataSourceNotFoundException;

            //datasource missing error
            this.HeaderLabel.Text = string.Empty;
            // Only the message names the missing datasource; the header is cleared.
            this.ErrorLabel.Text = string.Format(DataAccessMessages.DATASOURCE_DOES_NOT_EXIST_ERROR,
                dsne.DatasourceName);
        }
        else if (this.Context.Error is DataSourceInvalidException)
        {
            DataSourceInvalidException dsie = this.Context.Error as DataSourceInvalidException;

            //invalid datasource error
            this.HeaderLabel.Text = string.Format(WebLabels.InvalidDatasource,
                                    dsie.DatasourceName);
            this.ErrorLabel.Text = DataAccessMessages.DATASOURCE_ACCESS_ERROR;
        }
    }
}
