<%@ Page Language="C#" MasterPageFile="~/site.master" Inherits="Default_" %>
<asp:Content ContentPlaceHolderID="PagePlaceHolder" runat="server">
    <p><asp:Label ID="StatusLabel" runat="server" /></p>
</asp:Content>
