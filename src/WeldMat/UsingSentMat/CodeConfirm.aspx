<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CodeConfirm.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingSentMat.CodeConfirm" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>CodeConfirm</title>
</head>
<body>
    <form id="form1" runat="server">
            <asp:Label ID="lbcode" Label="lbcode" runat="server" />
            <asp:TextBox ID="txtCode" Label="编号" runat="server" />
            <asp:Button ID="btnConfirm" Text="确认" OnClick="btnConfirm_Click" runat="server" />
    </form>
</body>
</html>
