<%@ Page Language="C#" Inherits="errors_datasource" %>
<!DOCTYPE html>
<html>
<head>
    <title>TUAM Web Reporting</title>
</head>
<body>
    <h1><asp:Label ID="HeaderLabel" runat="server" /></h1>
    <p><asp:Label ID="ErrorLabel" runat="server" /></p>
</body>
</html>
