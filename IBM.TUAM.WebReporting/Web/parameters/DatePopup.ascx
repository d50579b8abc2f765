<%@ Control Language="C#" AutoEventWireup="true" Inherits="ASP.DatePopup" %>
<asp:TextBox ID="DateTextBox" runat="server" Columns="12" />
<asp:LinkButton ID="PopupButton" runat="server" Text="..." ToolTip="Choose a date" CausesValidation="false" OnClick="PopupButton_Click" />
<asp:CustomValidator ID="DateValidator" runat="server" ControlToValidate="DateTextBox" ValidateEmptyText="true" Display="Dynamic" Text="*" ErrorMessage="Invalid date" OnServerValidate="DateValidator_ServerValidate" />
<asp:Calendar ID="DateCalendar" runat="server" Visible="false" OnSelectionChanged="DateCalendar_SelectionChanged" OnVisibleMonthChanged="DateCalendar_VisibleMonthChanged" />
