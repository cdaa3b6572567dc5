<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wrong.aspx.cs" Inherits="FineUIPro.Web.Wrong" %>

<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>操作错误</title>
    <style type="text/css">
        body { background: #eef2f6; font-family: "Microsoft YaHei", sans-serif; font-size: 14px; }
        .box { width: 420px; margin: 100px auto 0; background: #fff; border: 1px solid #ccd; padding: 24px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <div class="box">
            <p><asp:Label ID="lblMessage" runat="server" /></p>
            <p><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/Login.aspx" Target="_top" Text="返回登录页" /></p>
        </div>
    </form>
</body>
</html>
