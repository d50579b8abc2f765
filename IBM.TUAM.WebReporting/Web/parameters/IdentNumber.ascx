<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_IdentNumber" %>
<table>
  <tr>
    <td><asp:Label ID="IdentifierLabel" runat="server" /></td>
    <td><asp:DropDownList ID="IdentifierList" runat="server" />
      <asp:RequiredFieldValidator ID="IdentifierListRequired" runat="server" ControlToValidate="IdentifierList" Display="Dynamic" Text="*" /></td>
  </tr>
</table>
