<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="Report_" %>
<asp:Content ContentPlaceHolderID="PagePlaceHolder" runat="server">
    <h1><asp:Label ID="ReportName" runat="server" /></h1>
    <p><asp:Label ID="ParameterPromptLabel" runat="server" /></p>
    <asp:ValidationSummary ID="ValidationSummary" runat="server" />
    <asp:CustomValidator ID="CustomValidator" runat="server" Display="None" OnServerValidate="CustomValidator_ServerValidate" />
    <asp:PlaceHolder ID="ParameterPanel" runat="server" />
    <p>
        <asp:Button ID="SubmitButton" runat="server" OnClick="SubmitButton_Click" />
        <asp:Button ID="CancelButton" runat="server" OnClick="CancelButton_Click" CausesValidation="false" />
    </p>
</asp:Content>
