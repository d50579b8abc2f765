<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_InvoiceNumber" %>
<table>
  <tr>
    <td><asp:Label ID="Label1" runat="server" Text="Invoice number" /></td>
    <td><asp:TextBox ID="InvoiceNumberTextBox" runat="server" />
      <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="InvoiceNumberTextBox" ValidationExpression="\d+" Display="Dynamic" Text="*" ErrorMessage="The invoice number must be a whole number." /></td>
  </tr>
</table>
