<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_InvoiceLevel" %>
<table>
  <tr>
    <td><asp:Label ID="AccountLevelLabel" runat="server" /></td>
    <td><asp:DropDownList ID="AccountLevelList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="AccountLevelList_SelectedIndexChanged" /></td>
  </tr>
</table>
