<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_DateDrilldown" %>
<asp:CheckBox ID="DateDrillDownCheckBox" runat="server" Text="Drill down by date" />
