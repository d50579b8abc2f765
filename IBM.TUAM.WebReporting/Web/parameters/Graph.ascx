<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_Graph" %>
<table>
  <tr>
    <td>Graph</td>
    <td>
      <asp:DropDownList ID="GraphList" runat="server">
        <asp:ListItem Value="Y" Text="Yes" />
        <asp:ListItem Value="N" Text="No" />
      </asp:DropDownList>
    </td>
  </tr>
</table>
