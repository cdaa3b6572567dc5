<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsingPlanImport.aspx.cs" Inherits="FineUIPro.Web.WeldMat.UsingPlan.UsingPlanImport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>UsingPlanImport</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" OnCustomEvent="PageManager1_CustomEvent" runat="server" />
            <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px" >
                <Toolbars>
                    <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                        <Items>
                            <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                            <f:Button ID="btnImport" Text="导入" OnClick="btnImport_Click" runat="server" />
                            <f:Button ID="btnDownLoad" Text="下载模板" OnClick="btnDownLoad_Click" runat="server" />
                            <f:FileUpload ID="fuAttachUrl" Label="Excel文件" runat="server" />
                            <f:HiddenField ID="hdFileName" runat="server" />
                        </Items>
                    </f:Toolbar>
                </Toolbars>
            </f:Panel>
    </form>
</body>
</html>
