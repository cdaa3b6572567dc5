<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OperationError.aspx.cs" Inherits="FineUIPro.Web.OperationError" %>

<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>操作错误</title>
    <style type="text/css">
        body { background: #eef2f6; font-family: "Microsoft YaHei", sans-serif; font-size: 14px; }
        table { margin: 100px auto 0; background: #fff; border: 1px solid #ccd; padding: 20px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <table id="LeftTable" runat="server">
            <tr>
                <td>
                    <asp:Image ID="Image1" runat="server" Visible="false" />
                </td>
                <td id="LeftTDTable" runat="server">
                    <p>操作出现错误，错误信息已记录。</p>
                    <p>请稍后重试，或与系统管理员联系。</p>
                    <p><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/Login.aspx" Target="_top" Text="返回登录页" /></p>
                </td>
            </tr>
        </table>
    </form>
</body>
</html>
