/*
 * Handles sign-in and an optional password change through three tables on one page, only one of
 * which is visible at a time. Server validation runs before each button's click handler:
 * LoginValidator_ServerValidate attempts the logon and ChangePasswordValidator_ServerValidate
 * performs the change. The handlers therefore only check Page.IsValid and then switch tables or
 * redirect. The redirect target captured at login is kept in view state for the later Cancel and
 * Continue postbacks.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Net;
using IBM.TUAM.Common;
using IBM.TUAM.Messages;

public class Login_ : IBM.TUAM.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected Label HeadingLabel;
    protected Image Image1;
    protected ValidationSummary ValidationSummary;
    protected Label UserIdLabel;
    protected TextBox UserIdTextBox;
    protected RequiredFieldValidator UserIdRequiredValidator;
    protected Label PasswordLabel;
    protected TextBox PasswordTextBox;
    protected RequiredFieldValidator PasswordRequiredValidator;
    protected CustomValidator LoginValidator;
    protected CheckBox ChangePasswordCheckBox;
    protected HtmlTableRow ChangePasswordRow;
    protected Button LoginButton;
    protected HtmlTable PasswordTable;
    protected Label NewPasswordLabel;
    protected TextBox NewPassword;
    protected RequiredFieldValidator NewPasswordRequired;
    protected Label ConfirmNewPasswordLabel;
    protected TextBox ConfirmNewPassword;
    protected RequiredFieldValidator ConfirmNewPasswordRequired;
    protected CompareValidator NewPasswordCompare;
    protected CustomValidator ChangePasswordValidator;
    protected Button ChangePasswordButton;
    protected Button CancelButton;
    protected HtmlTable ChangePasswordTable;
    protected Label ChangeCompleteLabel;
    protected Button ContinueButton;
    protected HtmlTable ChangeCompleteTable;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            LoginButton.Text = WebLabels.Login;
            CancelButton.Text = WebLabels.CANCEL;
            ContinueButton.Text = WebLabels.Continue;
            ChangePasswordButton.Text = WebLabels.ChangePassword;
            HeadingLabel.Text = WebLabels.Login;
            UserIdLabel.Text = WebLabels.UserId;
            PasswordLabel.Text = WebLabels.Password;
            NewPasswordLabel.Text = WebLabels.NewPassword;
            ConfirmNewPasswordLabel.Text = WebLabels.ConfirmNewPassword;
            ChangeCompleteLabel.Text = WebLabels.PasswordChangeComplete;
            ChangePasswordCheckBox.Text = WebLabels.ChangePassword;
            UserIdRequiredValidator.Text = WebLabels.Required;
            UserIdRequiredValidator.ErrorMessage = WebLabels.UserIdRequired;
            PasswordRequiredValidator.Text = WebLabels.Required;
            PasswordRequiredValidator.ErrorMessage = WebLabels.PasswordRequired;
            NewPasswordRequired.Text = WebLabels.Required;
            NewPasswordRequired.ErrorMessage = WebLabels.NewPasswordRequired;
            ConfirmNewPasswordRequired.Text = WebLabels.Required;
            ConfirmNewPasswordRequired.ErrorMessage = WebLabels.ConfirmNewPasswordRequired;
            NewPasswordCompare.ErrorMessage = WebLabels.NewPasswordCompare;
            UserIdTextBox.ToolTip = WebLabels.UserId;
            PasswordTextBox.ToolTip = WebLabels.Password;
            NewPassword.ToolTip = WebLabels.Password;
            ConfirmNewPassword.ToolTip = WebLabels.ConfirmNewPassword;
            // The change-password option is offered only when password changes are allowed and
            // LDAP sign-in is off.
            ChangePasswordRow.Visible = base.ConfigSettings.WebAllowPasswordChange;
            ChangePasswordRow.Visible &= !base.ConfigSettings.UseLDAPinWWR;
        }
        // Runs on every request. Click handlers run after Page_Load and can overwrite the title
        // and focus set here.
        Page.Title = PasswordTable.Visible ? WebLabels.Login : WebLabels.ChangePassword;
        Page.SetFocus(UserIdTextBox);
    }

    protected void LoginButton_ServerClick(object sender, System.EventArgs e)
    {
        // IsValid includes LoginValidator, so reaching this branch means the logon already
        // succeeded.
        if (Page.IsValid)
        {
            if (ChangePasswordCheckBox.Checked)
            {
                // Stored because the Cancel and Continue postbacks redirect to this URL.
                ViewState["RedirectUrl"] = User.RedirectUrl;
                PasswordTable.Visible = false;
                ChangePasswordTable.Visible = true;
                Page.Title = HeadingLabel.Text = WebLabels.ChangePassword;
                Page.SetFocus(NewPassword);
            }
            else
            {
                Response.Redirect(User.RedirectUrl);
            }
        }
        else
        {
            Page.Title = WebLabels.FormValidationErrors;
        }
    }

    protected void ChangePasswordButton_Click(object sender, System.EventArgs e)
    {
        if (Page.IsValid)
        {
            ChangePasswordTable.Visible = false;
            ChangeCompleteTable.Visible = true;
            Page.SetFocus(ContinueButton);
        }
        else
        {
            Page.Title = WebLabels.FormValidationErrors;
        }
    }

    protected void CancelButton_Click(object sender, System.EventArgs e)
    {
        // Relies on the value stored by LoginButton_ServerClick; if it is absent, ToString on null
        // throws.
        Response.Redirect(ViewState["RedirectUrl"].ToString());
    }

    protected void ContinueButton_Click(object sender, System.EventArgs e)
    {
        Response.Redirect(ViewState["RedirectUrl"].ToString());
    }

    /// <summary>
    /// The error message is set whether or not the logon succeeds, because the validator displays
    /// it only when IsValid is false.
    /// </summary>
    protected void LoginValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        try
        {
            IBM.TUAM.Web.User u = IBM.TUAM.Web.User.Logon(UserIdTextBox.Text, PasswordTextBox.Text);

            if (ConfigurationSettings.Current.UseLDAPinWWR)
            {
                // Under LDAP, a user must also have an OK status from the logon, not just the
                // authenticated flag.
                args.IsValid = u.IsAuthenticated && u.HttpStatusCode == HttpStatusCode.OK;
            }
            else
            {
                args.IsValid = u.IsAuthenticated;
            }

            // Each recognised status selects its own message; any other status leaves the message
            // unchanged.
            if (ConfigurationSettings.Current.UseLDAPinWWR)
            {
                if (u.HttpStatusCode == HttpStatusCode.Unauthorized)
                {
                    LoginValidator.ErrorMessage = WebLabels.LoginError;
                }

                if (u.HttpStatusCode == HttpStatusCode.Forbidden)
                {
                    LoginValidator.ErrorMessage = string.Format(WebLabels.LoginAuthError, UserIdTextBox.Text);
                }

                if (u.HttpStatusCode == HttpStatusCode.Unused)
                {
                    LoginValidator.ErrorMessage = WebLabels.ServerError;
                }
            }
            else
            {
                LoginValidator.ErrorMessage = WebLabels.LoginError;
            }
        }
        catch (Exception ex)
        {
            // Any exception counts as a failed logon, shows a generic message and writes the full
            // exception text to the trace.
            args.IsValid = false;
            LoginValidator.ErrorMessage = WebLabels.LoginException;
            IBM.TUAM.Common.Trace.Write(this.GetType(), "LoginValidator_ServerValidate", ex.ToString());
        }
    }

    protected void ChangePasswordValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        try
        {
            string result = null;
            
            // Because && short-circuits, ChangePassword runs only when both entries match.
            // Otherwise result is still null when it is copied into the message.
            args.IsValid = NewPassword.Text.Equals(ConfirmNewPassword.Text) && User.ChangePassword(NewPassword.Text, out result);

            if (!args.IsValid)
            {
                ChangePasswordValidator.ErrorMessage = result;
            }
        }
        catch (Exception ex)
        {
            args.IsValid = false;
            ChangePasswordValidator.ErrorMessage = WebLabels.ChangePasswordException;

            // Logs the inner exception's message when there is one, and otherwise the exception's
            // own message.
            Trace.Write("Error", (ex.InnerException != null) ? ex.InnerException.Message : ex.Message, ex);
        }
    }
}
