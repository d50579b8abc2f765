<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_VarDateStart" %>
<table>
  <tr>
    <td><asp:Label ID="YearLabel" runat="server" /></td>
    <td><asp:DropDownList ID="YearList" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="PeriodLabel" runat="server" /></td>
    <td><asp:DropDownList ID="MonthList" runat="server" />
      <asp:CustomValidator ID="CustomValidator" runat="server" ControlToValidate="MonthList" Display="Dynamic" Text="*" OnServerValidate="CustomValidator_ServerValidate" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="CompareLabel" runat="server" /></td>
    <td><asp:DropDownList ID="CompareList" runat="server" /></td>
  </tr>
</table>
