<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="Login_" %>
<asp:Content ContentPlaceHolderID="PagePlaceHolder" runat="server">
    <h1><asp:Image ID="Image1" runat="server" ImageUrl="~/images/ReportLogo.jpg" AlternateText="" /> <asp:Label ID="HeadingLabel" runat="server" /></h1>
    <asp:ValidationSummary ID="ValidationSummary" runat="server" ValidationGroup="Login" />
    <table id="PasswordTable" runat="server">
        <tr>
            <td><asp:Label ID="UserIdLabel" runat="server" /></td>
            <td><asp:TextBox ID="UserIdTextBox" runat="server" />
                <asp:RequiredFieldValidator ID="UserIdRequiredValidator" runat="server" ControlToValidate="UserIdTextBox" ValidationGroup="Login" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="PasswordLabel" runat="server" /></td>
            <td><asp:TextBox ID="PasswordTextBox" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="PasswordRequiredValidator" runat="server" ControlToValidate="PasswordTextBox" ValidationGroup="Login" Display="Dynamic" /></td>
        </tr>
        <tr id="ChangePasswordRow" runat="server">
            <td></td>
            <td><asp:CheckBox ID="ChangePasswordCheckBox" runat="server" /></td>
        </tr>
        <tr>
            <td></td>
            <td><asp:Button ID="LoginButton" runat="server" OnClick="LoginButton_ServerClick" ValidationGroup="Login" />
                <asp:CustomValidator ID="LoginValidator" runat="server" ControlToValidate="PasswordTextBox" OnServerValidate="LoginValidator_ServerValidate" ValidationGroup="Login" Display="Dynamic" /></td>
        </tr>
    </table>
    <table id="ChangePasswordTable" runat="server" visible="false">
        <tr>
            <td><asp:Label ID="NewPasswordLabel" runat="server" /></td>
            <td><asp:TextBox ID="NewPassword" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="NewPasswordRequired" runat="server" ControlToValidate="NewPassword" ValidationGroup="ChangePassword" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="ConfirmNewPasswordLabel" runat="server" /></td>
            <td><asp:TextBox ID="ConfirmNewPassword" runat="server" TextMode="Password" />
                <asp:RequiredFieldValidator ID="ConfirmNewPasswordRequired" runat="server" ControlToValidate="ConfirmNewPassword" ValidationGroup="ChangePassword" Display="Dynamic" />
                <asp:CompareValidator ID="NewPasswordCompare" runat="server" ControlToValidate="ConfirmNewPassword" ControlToCompare="NewPassword" ValidationGroup="ChangePassword" Display="Dynamic" /></td>
        </tr>
        <tr>
            <td></td>
            <td><asp:Button ID="ChangePasswordButton" runat="server" OnClick="ChangePasswordButton_Click" ValidationGroup="ChangePassword" />
                <asp:Button ID="CancelButton" runat="server" OnClick="CancelButton_Click" CausesValidation="false" />
                <asp:CustomValidator ID="ChangePasswordValidator" runat="server" ControlToValidate="NewPassword" OnServerValidate="ChangePasswordValidator_ServerValidate" ValidationGroup="ChangePassword" Display="Dynamic" /></td>
        </tr>
    </table>
    <table id="ChangeCompleteTable" runat="server" visible="false">
        <tr>
            <td><asp:Label ID="ChangeCompleteLabel" runat="server" /></td>
        </tr>
        <tr>
            <td><asp:Button ID="ContinueButton" runat="server" OnClick="ContinueButton_Click" CausesValidation="false" /></td>
        </tr>
    </table>
</asp:Content>
