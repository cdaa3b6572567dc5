<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsingMatCheck.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingSentMat.UsingMatCheck" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>UsingMatCheck</title>
</head>
<body>
    <form id="form1" runat="server">
            <asp:Label ID="txtName" Label="txtName" runat="server" />
            <asp:Label ID="txtStoreMan" Label="txtStoreMan" runat="server" />
            <asp:Label ID="txtWeldName" Label="txtWeldName" runat="server" />
            <asp:Label ID="txtWeldSpec" Label="txtWeldSpec" runat="server" />
            <asp:Label ID="lbAmount" Label="lbAmount" runat="server" />
            <asp:Label ID="txtAmount" Label="txtAmount" runat="server" />
            <asp:Label ID="lbDatetime" Label="lbDatetime" runat="server" />
            <asp:Label ID="txtDatetime" Label="txtDatetime" runat="server" />
            <asp:Label ID="txtWarrantybook" Label="txtWarrantybook" runat="server" />
            <asp:Label ID="txtNumber" Label="txtNumber" runat="server" />
            <asp:Label ID="lbRetrunTop" Label="lbRetrunTop" runat="server" />
            <asp:Label ID="txtRetrunTop" Label="txtRetrunTop" runat="server" />
            <asp:Button ID="btnWelder" Text="btnWelder" OnClick="btnWelder_Click" runat="server" />
            <asp:Button ID="btnPrinter" Text="btnPrinter" OnClick="btnPrinter_Click" runat="server" />
    </form>
</body>
</html>
