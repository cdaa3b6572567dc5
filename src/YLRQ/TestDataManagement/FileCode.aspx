<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../../HJGL/CheckManage/FileCode.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.FileCode" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>FileCode</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:TextBox ID="txtCode" Label="文件编号" runat="server" />
            </Items>
        </f:Panel>

    </form>
</body>
</html>
