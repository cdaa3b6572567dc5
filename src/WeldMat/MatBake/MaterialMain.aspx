<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialMain.aspx.cs" Inherits="FineUIPro.Web.WeldMat.MatBake.MaterialMain" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>MaterialMain</title>
</head>
<body>
    <form id="form1" runat="server">

    </form>
</body>
</html>
