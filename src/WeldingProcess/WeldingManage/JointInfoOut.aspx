<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JointInfoOut.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingManage.JointInfoOut" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>JointInfoOut</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
