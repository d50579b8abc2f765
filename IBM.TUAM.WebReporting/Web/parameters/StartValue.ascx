<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_StartValue" %>
<table>
  <tr>
    <td><asp:Label ID="StartLabel" runat="server" /></td>
    <td><asp:TextBox ID="StartValueTextBox" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="EndLabel" runat="server" /></td>
    <td><asp:TextBox ID="EndValueTextBox" runat="server" /></td>
  </tr>
</table>
