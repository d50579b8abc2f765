<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="ReportList" %>
<asp:Content ContentPlaceHolderID="PagePlaceHolder" runat="server">
    <h1><asp:Image ID="Image1" runat="server" ImageUrl="~/images/ReportLogo.jpg" AlternateText="" /> <asp:Label ID="HeadingLabel" runat="server" /></h1>
    <asp:Label ID="MessageLabel" runat="server" Visible="false" />
    <asp:TreeView ID="ReportTreeView" runat="server" ExpandDepth="0" ShowLines="true"
        OnSelectedNodeChanged="ReportTreeView_SelectedNodeChanged" />
</asp:Content>
