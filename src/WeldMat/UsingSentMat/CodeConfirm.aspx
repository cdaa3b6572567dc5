<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CodeConfirm.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingSentMat.CodeConfirm" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>验证码确认</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <div style="padding: 20px;">
            <asp:Label ID="lbcode" runat="server" />
            <asp:TextBox ID="txtCode" runat="server" />
            <asp:Button ID="btnConfirm" runat="server" Text="确认" OnClick="btnConfirm_Click" />
        </div>
    </form>
</body>
</html>
