<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CancelTrust.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.TrustManage.CancelTrust" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>CancelTrust</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:CheckBox ID="ckbCancelTrust" runat="server" Label="CancelTrust" />
                <f:TextBox ID="txtCancelReason" runat="server" Label="CancelReason" />
                <f:TextBox ID="txtRemark" runat="server" Label="Remark" />
                <f:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <f:Button ID="btnClose" runat="server" Text="Close" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
