<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_AccountCodeStructure" %>
<table>
  <tr id="AccountCodeStructureRow" runat="server">
    <td><asp:Label ID="AccountCodeStructureLabel" runat="server" /></td>
    <td><asp:DropDownList ID="AccountCodeStructureList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="AccountCodeStructureList_SelectedIndexChanged" /></td>
  </tr>
</table>
