<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldReportItemEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.ConstructionManagement.WeldReportItemEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>选择焊缝</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Grid1" runat="server" />
        <f:Grid ID="Grid1" runat="server" Title="焊缝" ShowHeader="false" DataKeyNames="WeldingId" DataIDField="WeldingId"
            EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" OnSort="Grid1_Sort">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:DropDownList ID="drpCellWelder" runat="server" Label="盖面焊工" EnableMultiSelect="true" AutoPostBack="true" OnSelectedIndexChanged="drpCellWelder_OnSelectedIndexChanged" />
                        <f:DropDownList ID="drpFloorWelder" runat="server" Label="打底焊工" EnableMultiSelect="true" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnAdd" Text="添加" Icon="Add" runat="server" OnClick="btnAdd_Click" />
                        <f:Button ID="btnAccept" Text="确定" Icon="Accept" runat="server" OnClick="btnAccept_Click" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" Width="120px" />
                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="160px" />
                <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="焊接方法" Width="120px" />
                <f:RenderField ColumnID="WeldDailyReportNo" DataField="WeldDailyReportNo" HeaderText="日报编号" Width="160px" />
                <f:RenderField ColumnID="ConfirmationName" DataField="ConfirmationName" HeaderText="确认" Width="80px" />
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
