<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_Ident1" %>
<asp:PlaceHolder ID="NoIdentifierPlaceHolder" runat="server" Visible="false">
  <asp:Label ID="NoIdentifiersLabel" runat="server" />
</asp:PlaceHolder>
<asp:PlaceHolder ID="IdentifierPlaceHolder" runat="server">
<table>
  <tr>
    <td><asp:Label ID="IdentifierLabel1" runat="server" /></td>
    <td><asp:DropDownList ID="Ident1List" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="IdentifierLabel2" runat="server" /></td>
    <td><asp:DropDownList ID="Ident2List" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="IdentifierLabel3" runat="server" /></td>
    <td><asp:DropDownList ID="Ident3List" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="IdentifierLabel4" runat="server" /></td>
    <td><asp:DropDownList ID="Ident4List" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="IdentifierLabel5" runat="server" /></td>
    <td><asp:DropDownList ID="Ident5List" runat="server" /></td>
  </tr>
</table>
</asp:PlaceHolder>
