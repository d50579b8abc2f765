<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_RateCode" %>
<table>
  <tr>
    <td><asp:Label ID="RateCodeLabel" runat="server" /></td>
    <td><asp:DropDownList ID="RateCodeList" runat="server" />
      <asp:RequiredFieldValidator ID="RateCodeListRequired" runat="server" ControlToValidate="RateCodeList" Display="Dynamic" Text="*" /></td>
  </tr>
</table>
