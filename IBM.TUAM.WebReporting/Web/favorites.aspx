<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="FavoritesDisplay" %>
<asp:Content ContentPlaceHolderID="PagePlaceHolder" runat="server">
    <h1><asp:Label ID="HeadingLabel" runat="server" /></h1>
    <asp:TreeView ID="FavoritesTreeView" runat="server" ShowLines="true" />
</asp:Content>
