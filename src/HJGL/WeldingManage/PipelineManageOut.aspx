<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipelineManageOut.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.PipelineManageOut" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PipelineManageOut</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
