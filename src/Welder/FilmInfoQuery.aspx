<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FilmInfoQuery.aspx.cs" Inherits="FineUIPro.Web.Welder.FilmInfoQuery" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>拍片信息查询</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="拍片信息" ShowHeader="false" ShowBorder="true" DataKeyNames="JOT_ID" DataIDField="JOT_ID"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpUnit" Label="单位" LabelWidth="50px" Width="250px" runat="server" />
                                <f:DatePicker ID="txtStartDate" Label="焊接日期" LabelWidth="80px" Width="200px" runat="server" />
                                <f:DatePicker ID="txtEndDate" Label="至" LabelWidth="30px" Width="150px" runat="server" />
                                <f:Button ID="BtnQuery" Text="查询" Icon="SystemSearch" OnClick="BtnQuery_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnExport" Text="导出" Icon="FolderUp" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnExport_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="150px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="100px" />
                        <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" HeaderText="焊接日期" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="CellWelderCode" DataField="CellWelderCode" HeaderText="盖面焊工" Width="100px" />
                        <f:RenderField ColumnID="FloorWelderCode" DataField="FloorWelderCode" HeaderText="打底焊工" Width="100px" />
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="单位" Width="150px" />
                        <f:RenderField ColumnID="CH_TrustCode" DataField="CH_TrustCode" HeaderText="委托单号" Width="120px" />
                        <f:RenderField ColumnID="ShootDate" DataField="ShootDate" HeaderText="拍片日期" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="底片号" Width="80px" />
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="缺陷性质" Width="100px" />
                        <f:RenderField ColumnID="DefectResult" DataField="DefectResult" HeaderText="结论级别" Width="80px" />
                        <f:RenderField ColumnID="IsPass" DataField="IsPass" HeaderText="检测结果" ExpandUnusedSpace="true" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
