<%@ Page Language="C#" Inherits="ASP.ReportDownload" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <title>Report download</title>
</head>
<body>
</body>
</html>
