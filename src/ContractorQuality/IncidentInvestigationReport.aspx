<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="IncidentInvestigationReport.aspx.cs" Inherits="FineUIPro.Web.ContractorQuality.IncidentInvestigationReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>质量事件报告</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="质量事件报告" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="PunishmentId" DataIDField="PunishmentId"
                    AllowSorting="true" SortField="PunishDate" SortDirection="DESC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtFoNo" Label="FO No." LabelWidth="60px" Width="200px" runat="server" />
                                <f:TextBox ID="txtOriginal_WC" Label="Original WC" LabelWidth="90px" Width="220px" runat="server" />
                                <f:DropDownList ID="drpSeType" Label="类型" LabelWidth="50px" Width="200px" runat="server">
                                    <f:ListItem Text="全部" Value="0" />
                                    <f:ListItem Text="Contract" Value="1" />
                                    <f:ListItem Text="PVT" Value="2" />
                                </f:DropDownList>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSearch" Text="查询" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                                <f:Button ID="btnExport" Text="导出" Icon="PageExcel" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnExport_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="FO_NO" DataField="FO_NO" SortField="FO_NO" HeaderText="FO No." Width="110px" />
                        <f:RenderField ColumnID="Contractor" DataField="Contractor" SortField="Contractor" HeaderText="承包商" Width="150px" />
                        <f:RenderField ColumnID="SeType" DataField="SeType" HeaderText="类型" Width="80px" />
                        <f:RenderField ColumnID="PunishDate" DataField="PunishDate" SortField="PunishDate" HeaderText="发现日期" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="Location" DataField="Location" HeaderText="位置" Width="120px" />
                        <f:RenderField ColumnID="Description" DataField="Description" HeaderText="质量事件描述" Width="250px" />
                        <f:RenderField ColumnID="Violation_InspectorName" DataField="Violation_InspectorName" HeaderText="发起人" Width="100px" />
                        <f:RenderField ColumnID="Main_CoordinatorName" DataField="Main_CoordinatorName" HeaderText="Main Coordinator" Width="120px" />
                        <f:RenderField ColumnID="States" DataField="States" HeaderText="流程" Width="60px" ExpandUnusedSpace="true" />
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
        <asp:Label ID="lblNumber" runat="server" Visible="false" />
    </form>
</body>
</html>
