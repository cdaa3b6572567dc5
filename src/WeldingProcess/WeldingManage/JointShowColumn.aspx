<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JointShowColumn.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingManage.JointShowColumn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>JointShowColumn</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <f:CheckBox ID="ckAll" runat="server" Label="全选" OnCheckedChanged="ckAll_CheckedChanged" AutoPostBack="true" />
                <f:Label ID="Label1" runat="server" />
                <f:CheckBoxList ID="cblColumn" runat="server" Label="lColumn" DataTextField="Text" DataValueField="Value" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
