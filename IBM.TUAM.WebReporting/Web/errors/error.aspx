<%@ Page Language="C#" Inherits="errors_error" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>TUAM Web Reporting</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1><asp:Label ID="HeadingLabel" runat="server" /></h1>
        <p><asp:Label ID="MessageLabel" runat="server" /></p>
        <p><asp:HyperLink ID="HyperLink" runat="server" /></p>
        <p><asp:Label ID="EnterServerLabel" runat="server" /></p>
        <table id="PasswordTable" runat="server">
            <tr>
                <td><asp:Label ID="ServerURLLabel" runat="server" /></td>
                <td><asp:TextBox ID="ServerURLTextBox" runat="server" Columns="40" />
                    <asp:RequiredFieldValidator ID="ServerURLRequiredValidator" runat="server" ControlToValidate="ServerURLTextBox" Display="Dynamic" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="AdminUserIdLabel" runat="server" /></td>
                <td><asp:TextBox ID="AdminUserIdTextBox" runat="server" />
                    <asp:RequiredFieldValidator ID="AdminUserIdRequiredValidator" runat="server" ControlToValidate="AdminUserIdTextBox" Display="Dynamic" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="PasswordLabel" runat="server" /></td>
                <td><asp:TextBox ID="PasswordTextBox" runat="server" TextMode="Password" />
                    <asp:RequiredFieldValidator ID="PasswordRequiredValidator" runat="server" ControlToValidate="PasswordTextBox" Display="Dynamic" /></td>
            </tr>
            <tr>
                <td></td>
                <td><asp:Button ID="LoginButton" runat="server" OnClick="LoginButton_ServerClick" CausesValidation="false" />
                    <asp:CustomValidator ID="AdminLoginValidator" runat="server" ControlToValidate="ServerURLTextBox" OnServerValidate="AdminLoginValidator_ServerValidate" Display="Dynamic" /></td>
            </tr>
        </table>
    </form>
</body>
</html>
