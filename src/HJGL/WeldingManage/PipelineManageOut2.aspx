<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipelineManageOut2.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.PipelineManageOut2" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PipelineManageOut2</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
