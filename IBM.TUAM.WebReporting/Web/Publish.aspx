<%@ Page Language="C#" Inherits="ASP.Publish" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Publish</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1><asp:Image ID="Image1" runat="server" ImageUrl="~/images/ReportLogo.jpg" AlternateText="" /> <asp:Label ID="HeadingLabel" runat="server" /></h1>
        <asp:ValidationSummary ID="ValidationSummary" runat="server" />
        <asp:CustomValidator ID="CustomValidator" runat="server" Display="None" OnServerValidate="CustomValidator_ServerValidate" />
        <table>
            <tr>
                <td><asp:Label ID="ReportNameLabel" runat="server" AssociatedControlID="ReportFileText" /></td>
                <td><asp:TextBox ID="ReportFileText" runat="server" />
                    <asp:RequiredFieldValidator ID="ReportFileValidator" runat="server" ControlToValidate="ReportFileText" Display="Dynamic" Text="*" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="FormatLabel" runat="server" AssociatedControlID="FileFormatDropdown" /></td>
                <td><asp:DropDownList ID="FileFormatDropdown" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="LocationLabel" runat="server" AssociatedControlID="LocationDropdown" /></td>
                <td><asp:DropDownList ID="LocationDropdown" runat="server" AutoPostBack="true" CausesValidation="false"
                        OnSelectedIndexChanged="LocationDropdown_SelectedIndexChanged" /></td>
            </tr>
            <tr id="locationRow" runat="server" visible="false">
                <td><asp:Label ID="LocationNameLabel" runat="server" AssociatedControlID="DDListLocation" /></td>
                <td><asp:DropDownList ID="DDListLocation" runat="server" Enabled="false" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="ReportingPeriodLabel" runat="server" AssociatedControlID="DDListReportPeriod" /></td>
                <td><asp:DropDownList ID="DDListReportPeriod" runat="server" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="ReplaceLabel" runat="server" AssociatedControlID="ChkReplaceReport" /></td>
                <td><asp:CheckBox ID="ChkReplaceReport" runat="server" /></td>
            </tr>
        </table>
        <p>
            <asp:Button ID="SubmitButton" runat="server" OnClick="SubmitButton_Click" />
            <asp:Button ID="CancelButton" runat="server" OnClick="CancelButton_Click" CausesValidation="false" />
            <asp:Button ID="HelpButton" runat="server" CausesValidation="false" UseSubmitBehavior="false" />
        </p>
    </form>
</body>
</html>
