<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_AllIdent1" %>
<table>
  <tr>
    <td><asp:Label ID="IdentifierLabel1" runat="server" /></td>
    <td><asp:DropDownList ID="AllIdent1List" runat="server" />
      <asp:RequiredFieldValidator ID="AllIdent1ListRequired" runat="server" ControlToValidate="AllIdent1List" Display="Dynamic" Text="*" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="IdentifierLabel2" runat="server" /></td>
    <td><asp:DropDownList ID="AllIdent2List" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="IdentifierLabel3" runat="server" /></td>
    <td><asp:DropDownList ID="AllIdent3List" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="IdentifierLabel4" runat="server" /></td>
    <td><asp:DropDownList ID="AllIdent4List" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="IdentifierLabel5" runat="server" /></td>
    <td><asp:DropDownList ID="AllIdent5List" runat="server" /></td>
  </tr>
</table>
