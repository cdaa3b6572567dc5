<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CheckManageIn.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.CheckManage.CheckManageIn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>CheckManageIn</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" OnCustomEvent="PageManager1_CustomEvent" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Button ID="btnAudit" runat="server" Text="Audit" OnClick="btnAudit_Click" />
                <f:Button ID="btnImport" runat="server" Text="Import" OnClick="btnImport_Click" />
                <f:Button ID="btnDownLoad" runat="server" Text="DownLoad" OnClick="btnDownLoad_Click" />
                <f:FileUpload ID="fuAttachUrl" runat="server" />
                <f:HiddenField ID="hdFileName" runat="server" />
                <f:HiddenField ID="hdCheckResult" runat="server" />
                <f:Button ID="btnOut" runat="server" Text="Out" OnClick="btnOut_Click" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" OnClose="Window1_Close" />
        <f:Window ID="Window2" runat="server" Hidden="true" IsModal="true" Target="Parent" EnableIFrame="true" Width="900px" Height="600px" OnClose="Window2_Close" />
    </form>
</body>
</html>
