<%@ Page Language="C#" %>
<%-- Its code-behind (File/index.aspx.cs) stays out of the build: see README "Left out of the build". --%>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title></title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
