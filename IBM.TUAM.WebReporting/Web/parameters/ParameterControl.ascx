<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_ParameterControl" %>
<%@ Register TagPrefix="tuam" TagName="DatePopup" Src="~/parameters/DatePopup.ascx" %>
<table>
  <tr>
    <td><asp:Label ID="ParameterLabel" runat="server" /></td>
    <td>
      <asp:TextBox ID="ParameterTextBox" runat="server" />
      <asp:DropDownList ID="ParameterDropDown" runat="server" />
      <asp:ListBox ID="ParameterListBox" runat="server" SelectionMode="Multiple" />
      <tuam:DatePopup ID="ParameterDatePopup" runat="server" />
    </td>
  </tr>
</table>
