<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LogOff.aspx.cs" Inherits="FineUIPro.Web.LogOff" %>

<!DOCTYPE html>
<html>
<head id="head1" runat="server">
    <meta charset="utf-8" />
    <meta http-equiv="refresh" content="3;url=Login.aspx" />
    <title>退出系统</title>
    <style type="text/css">
        body { background: #eef2f6; font-family: "Microsoft YaHei", sans-serif; font-size: 14px; }
        .box { width: 380px; margin: 100px auto 0; background: #fff; border: 1px solid #ccd; padding: 24px; text-align: center; }
    </style>
    <script type="text/javascript">
        if (window.top !== window.self) { window.top.location.href = window.location.href; }
    </script>
</head>
<body>
    <form id="Form1" runat="server">
        <div class="box">
            <p>您已安全退出系统。</p>
            <p><asp:HyperLink ID="HyperLink1" runat="server" Text="重新登录" /></p>
        </div>
    </form>
</body>
</html>
