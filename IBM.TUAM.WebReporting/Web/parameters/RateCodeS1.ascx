<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_RateCodeS1" %>
<table>
  <tr>
    <td><asp:Label ID="RateCodeLabel1" runat="server" /></td>
    <td><asp:DropDownList ID="RateCode1List" runat="server" />
      <asp:RequiredFieldValidator ID="RateCodeListRequired" runat="server" ControlToValidate="RateCode1List" Display="Dynamic" Text="*" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="RateCodeLabel2" runat="server" /></td>
    <td><asp:DropDownList ID="RateCode2List" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="RateCodeLabel3" runat="server" /></td>
    <td><asp:DropDownList ID="RateCode3List" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="RateCodeLabel4" runat="server" /></td>
    <td><asp:DropDownList ID="RateCode4List" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="RateCodeLabel5" runat="server" /></td>
    <td><asp:DropDownList ID="RateCode5List" runat="server" /></td>
  </tr>
</table>
