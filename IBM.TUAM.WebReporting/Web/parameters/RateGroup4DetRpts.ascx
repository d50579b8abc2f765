<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_RateGroup4DetRpts" %>
<table>
  <tr>
    <td><asp:Label ID="RateGroupLabel" runat="server" /></td>
    <td><asp:DropDownList ID="RateGroupList" runat="server" OnSelectedIndexChanged="RateGroupList_SelectedIndexChanged" />
      <asp:RequiredFieldValidator ID="RateGroupListRequired" runat="server" ControlToValidate="RateGroupList" Display="Dynamic" Text="*" /></td>
  </tr>
  <tr id="IdentifierRow" runat="server" visible="false">
    <td><asp:Label ID="IdentifierLabel" runat="server" /></td>
    <td><asp:DropDownList ID="IdentifierList" runat="server" />
      <asp:RequiredFieldValidator ID="IdentifierListRequired" runat="server" ControlToValidate="IdentifierList" Display="Dynamic" Text="*" /></td>
  </tr>
</table>
