<%@ Page Language="C#" Inherits="errors_reportviewer" %>
<!DOCTYPE html>
<html>
<head>
    <title>TUAM Web Reporting</title>
</head>
<body>
    <h1><asp:Label ID="NotFoundLabel" runat="server" /></h1>
    <p><asp:Label ID="ErrorLabel" runat="server" /></p>
    <p><asp:HyperLink ID="DownloadHyperLink" runat="server" NavigateUrl="http://www.microsoft.com/downloads/details.aspx?FamilyID=a941c6b2-64dd-4d03-9ca7-4017a0d164fd" /></p>
</body>
</html>
