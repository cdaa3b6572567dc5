<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingProcedureIn.aspx.cs" Inherits="FineUIPro.Web.HJGLServer.WeldingManage.WeldingProcedureIn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WeldingProcedureIn</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server">
            <Items>
                <f:FileUpload ID="FileExcel" Label="Excel文件" runat="server" />
                <f:Button ID="imgbtnImport" Text="导入" OnClick="imgbtnImport_Click" runat="server" />
            </Items>
        </f:Toolbar>
    </form>
</body>
</html>
