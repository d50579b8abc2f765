<%@ Control Language="C#" AutoEventWireup="true" Inherits="parameters_DetailLoadTracking" %>
<table>
  <tr>
    <td>Load tracking</td>
    <td><asp:DropDownList ID="DetailLoadTrackingList" runat="server" /></td>
  </tr>
</table>
