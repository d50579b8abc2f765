<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="PublishedList" %>
<asp:Content ContentPlaceHolderID="PagePlaceHolder" runat="server">
    <h1><asp:Image ID="Image1" runat="server" ImageUrl="~/images/ReportLogo.jpg" AlternateText="" /> <asp:Label ID="HeadingLabel" runat="server" /></h1>
    <p>
        <asp:Label ID="InfoLabel" runat="server" />
        <asp:CheckBox ID="GlobalCheckBox" runat="server" AutoPostBack="true" />
        <asp:CheckBox ID="GroupCheckBox" runat="server" AutoPostBack="true" />
        <asp:CheckBox ID="UserCheckBox" runat="server" AutoPostBack="true" />
        <asp:CheckBox ID="AccountCheckBox" runat="server" AutoPostBack="true" />
    </p>
    <asp:Label ID="MessageLabel" runat="server" Visible="false" />
    <asp:TreeView ID="ReportTreeView" runat="server" ShowLines="true" />
</asp:Content>
