<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_DateStart" %>
<%@ Register TagPrefix="tuam" TagName="DatePopup" Src="~/parameters/DatePopup.ascx" %>
<table>
  <tr>
    <td><asp:Label ID="DateRangeLabel" runat="server" /></td>
    <td>
      <asp:DropDownList ID="RangeDropdown" runat="server">
        <asp:ListItem Value="TODAY" Text="Today" />
        <asp:ListItem Value="YESTERDAY" Text="Yesterday" />
        <asp:ListItem Value="CURWEEK" Text="Current week" />
        <asp:ListItem Value="PREWEEK" Text="Previous week" />
        <asp:ListItem Value="CURMONTH" Text="Current month" />
        <asp:ListItem Value="PREMONTH" Text="Previous month" />
        <asp:ListItem Value="CURPERIOD" Text="Current period" />
        <asp:ListItem Value="PREPERIOD" Text="Previous period" />
        <asp:ListItem Value="CURYEAR" Text="Current year" />
        <asp:ListItem Value="PREYEAR" Text="Previous year" />
        <asp:ListItem Value="FISCALYEAR" Text="Current fiscal year" />
        <asp:ListItem Value="FISCALYEAR2DATE" Text="Fiscal year to date" />
        <asp:ListItem Value="PREFISCALYEAR" Text="Previous fiscal year" />
        <asp:ListItem Value="PREFISCALYEAR2DATE" Text="Previous fiscal year to date" />
        <asp:ListItem Value="ALL" Text="All dates" />
        <asp:ListItem Value="Custom" Text="Custom" Selected="True" />
      </asp:DropDownList>
      <asp:CustomValidator ID="CustomValidator" runat="server" Display="Dynamic" OnServerValidate="CustomValidator_ServerValidate" />
    </td>
  </tr>
  <tr>
    <td><asp:Label ID="FromLabel" runat="server" /></td>
    <td><tuam:DatePopup ID="DatePopupStart" runat="server" /></td>
  </tr>
  <tr>
    <td><asp:Label ID="ToLabel" runat="server" /></td>
    <td><tuam:DatePopup ID="DatePopupEnd" runat="server" /></td>
  </tr>
</table>
