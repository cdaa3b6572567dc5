<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Main.aspx.cs" Inherits="FineUIPro.Web.common.Main" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>首页</title>
</head>
<body>
    <form id="form1" runat="server">
        <div style="padding: 20px; font-size: 16px;">欢迎使用施工管理信息系统。</div>
    </form>
</body>
</html>
