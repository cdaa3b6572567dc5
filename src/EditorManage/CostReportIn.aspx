<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CostReportIn.aspx.cs" Inherits="FineUIPro.Web.EditorManage.CostReportIn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Import cost reports</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" OnCustomEvent="PageManager1_CustomEvent" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px">
            <Items>
                <f:FileUpload ID="fuAttachUrl" Label="Excel file" LabelWidth="90px" Width="400px" runat="server" />
                <f:HiddenField ID="hdFileName" runat="server" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnImport" Text="Import" Icon="PageExcel" OnClick="btnImport_Click" runat="server" />
                        <f:Button ID="btnDownLoad" Text="Template" Icon="PageExcel" OnClick="btnDownLoad_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Panel>
    </form>
</body>
</html>
