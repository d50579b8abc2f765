<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_AccountCodeStart" %>
<table>
  <tr>
    <td><asp:Label ID="Label1" runat="server" /></td>
    <td><asp:DropDownList ID="AccountStartList" runat="server" /></td>
    <td><asp:TextBox ID="AccountStartText" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="Label2" runat="server" /></td>
    <td><asp:DropDownList ID="AccountEndList" runat="server" /></td>
    <td><asp:TextBox ID="AccountEndText" runat="server" /></td>
  </tr>
</table>
