<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_TransactionType" %>
<table>
  <tr>
    <td><asp:Label ID="TransTypeLabel" runat="server" /></td>
    <td><asp:DropDownList ID="TransactionTypeList" runat="server" /></td>
  </tr>
</table>
