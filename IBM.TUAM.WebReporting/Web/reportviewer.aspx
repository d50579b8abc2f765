<%@ Page Language="C#" Inherits="_ReportViewer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <div>
            <h1><asp:Label ID="ReportName" runat="server" /></h1>
            <asp:HyperLink ID="PublishLink" runat="server" />
            <asp:HyperLink ID="ReturnLink" runat="server" />
            <asp:HyperLink ID="HelpLink" runat="server" Target="_blank" />
        </div>
        <asp:BulletedList ID="ErrorList" runat="server" Visible="false">
            <asp:ListItem />
        </asp:BulletedList>
        <asp:PlaceHolder ID="viewerContainer" runat="server" />
    </form>
</body>
</html>
