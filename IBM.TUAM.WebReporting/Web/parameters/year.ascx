<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_year" %>
<table>
  <tr>
    <td>Year</td>
    <td><asp:DropDownList ID="YearList" runat="server" />
      <asp:CustomValidator ID="CustomValidator" runat="server" ControlToValidate="YearList" Display="Dynamic" Text="*" OnServerValidate="CustomValidator_ServerValidate" /></td>
  </tr>
</table>
