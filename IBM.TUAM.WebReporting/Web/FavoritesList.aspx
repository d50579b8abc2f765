<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="FavoritesList" %>
<asp:Content ContentPlaceHolderID="PagePlaceHolder" runat="server">
    <h1><asp:Image ID="Image1" runat="server" ImageUrl="~/images/ReportLogo.jpg" AlternateText="" /> <asp:Label ID="HeadingLabel" runat="server" /></h1>
    <p><asp:Label ID="InfoLabel" runat="server" /></p>
    <asp:TreeView ID="FavoritesTreeView" runat="server" ShowCheckBoxes="Leaf" ShowLines="true" />
    <p>
        <asp:Button ID="SubmitButton" runat="server" OnClick="SubmitButton_Click" />
        <asp:Button ID="CancelButton" runat="server" OnClick="CancelButton_Click" CausesValidation="false" />
    </p>
</asp:Content>
