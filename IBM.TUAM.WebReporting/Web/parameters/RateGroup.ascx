<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_RateGroup" %>
<table>
  <tr>
    <td><asp:Label ID="RateGroupLabel" runat="server" /></td>
    <td><asp:DropDownList ID="RateGroupList" runat="server" /></td>
  </tr>
</table>
