<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PunchEditorIn.aspx.cs" Inherits="FineUIPro.Web.EditorManage.PunchEditorIn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>Punch Editor</title>
</head>
<body>
<form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" OnCustomEvent="PageManager1_CustomEvent" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnImport" runat="server" Text="Import" OnClick="btnImport_Click" />
                        <f:Button ID="btnDownLoad" runat="server" Text="Down Load" OnClick="btnDownLoad_Click" />
                        <f:FileUpload ID="fuAttachUrl" runat="server" Label="File" ButtonText="Browse" ButtonOnly="false" />
                        <f:HiddenField ID="hdFileName" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Panel>
</form>
</body>
</html>
