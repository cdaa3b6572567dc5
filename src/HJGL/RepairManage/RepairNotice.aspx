<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RepairNotice.aspx.cs" Inherits="FineUIPro.Web.HJGL.RepairManage.RepairNotice" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>返修通知单</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="RepairItemRecordId" DataIDField="RepairItemRecordId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="false" PageSize="15" AllowSorting="true" runat="server" OnRowCommand="Grid1_RowCommand">
                    <Columns>
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="FilmNum" Width="110px" />
                        <f:RenderField ColumnID="RepairMark" DataField="RepairMark" HeaderText="RepairMark" Width="110px" />
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="DefectNature" Width="110px" />
                        <f:LinkButtonField ColumnID="print" CommandName="print" Text="打印" HeaderText="打印" Width="80px" />
                        <f:LinkButtonField ColumnID="attchUrl" CommandName="attchUrl" Text="附件" HeaderText="附件" Width="80px" />
                    </Columns>
                </f:Grid>
                <f:Button ID="btnSave" Text="保存" runat="server" OnClick="btnSave_Click" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
            </Items>
        </f:Panel>
        <f:Toolbar ID="Toolbar1" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
        <f:Window ID="WindowAtt" Title="WindowAtt" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" />
    </form>
</body>
</html>
