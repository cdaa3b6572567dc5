<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsingMatCheck.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingSentMat.UsingMatCheck" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>UsingMatCheck</title>
</head>
<body>
    <form id="form1" runat="server">
            <asp:Label ID="txtName" Label="名称" runat="server" />
            <asp:Label ID="txtStoreMan" Label="保管员" runat="server" />
            <asp:Label ID="txtWeldName" Label="焊材名称" runat="server" />
            <asp:Label ID="txtWeldSpec" Label="规格" runat="server" />
            <asp:Label ID="lbAmount" Label="数量" runat="server" />
            <asp:Label ID="txtAmount" Label="数量" runat="server" />
            <asp:Label ID="lbDatetime" Label="时间" runat="server" />
            <asp:Label ID="txtDatetime" Label="时间" runat="server" />
            <asp:Label ID="txtWarrantybook" Label="质保书编号" runat="server" />
            <asp:Label ID="txtNumber" Label="自编号" runat="server" />
            <asp:Label ID="lbRetrunTop" Label="lbRetrunTop" runat="server" />
            <asp:Label ID="txtRetrunTop" Label="txtRetrunTop" runat="server" />
            <asp:Button ID="btnWelder" Text="焊工确认" OnClick="btnWelder_Click" runat="server" />
            <asp:Button ID="btnPrinter" Text="打印" OnClick="btnPrinter_Click" runat="server" />
    </form>
</body>
</html>
