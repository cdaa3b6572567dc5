<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CompleteDateEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.TestPackageManage.CompleteDateEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>CompleteDateEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:DatePicker ID="txtAskCompleteDate" Label="要求完成日期" runat="server" />
                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
            </Items>
        </f:Panel>

    </form>
</body>
</html>
