<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairNotice.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.RepairNotice" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>RepairNotice</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="RepairItemRecordId" DataIDField="RepairItemRecordId" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnRowCommand="Grid1_RowCommand" runat="server">
                    <Columns>
                    </Columns>
                </f:Grid>
                <f:Button ID="btnSave" Text="btnSave" OnClick="btnSave_Click" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
        <f:Window ID="WindowAtt" Title="WindowAtt" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
    </form>
</body>
</html>
