<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_YearPeriodStart" %>
<table>
  <tr>
    <td>Year</td>
    <td><asp:DropDownList ID="YearList" runat="server" /></td>
  </tr>
  <tr>
    <td>Period</td>
    <td><asp:DropDownList ID="PeriodList" runat="server" />
      <asp:CustomValidator ID="CustomValidator" runat="server" ControlToValidate="PeriodList" Display="Dynamic" Text="*" OnServerValidate="CustomValidator_ServerValidate" /></td>
  </tr>
</table>
