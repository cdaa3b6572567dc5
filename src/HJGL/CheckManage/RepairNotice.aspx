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
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="100px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="片号" Width="80px" />
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="缺陷性质" Width="200px" />
                        <f:LinkButtonField ColumnID="attchUrl" HeaderText="附件" Text="附件" CommandName="attchUrl" Width="60px" />
                        <f:LinkButtonField ColumnID="print" HeaderText="打印" Text="打印" CommandName="print" Width="60px" />
                    </Columns>
                </f:Grid>
                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
        <f:Window ID="WindowAtt" Title="WindowAtt" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
    </form>
</body>
</html>
