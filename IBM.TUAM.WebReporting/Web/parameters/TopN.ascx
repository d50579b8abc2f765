<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_TopN" %>
<table>
  <tr>
    <td>Top</td>
    <td><asp:TextBox ID="TextBoxTopN" runat="server" Text="10" Columns="3" MaxLength="2" /></td>
  </tr>
</table>
