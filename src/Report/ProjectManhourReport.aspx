<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProjectManhourReport.aspx.cs" Inherits="FineUIPro.Web.Report.ProjectManhourReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Project Manhour Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:DropDownList ID="drpJobStatus" Label="JobStatus" LabelWidth="90px" Width="240px" EnableMultiSelect="true" runat="server" />
                        <f:TextBox ID="txtJobNo" EmptyText="Job No" Width="150px" runat="server" />
                        <f:TextBox ID="txtAccount" EmptyText="Account" Width="150px" runat="server" />
                        <f:DropDownList ID="drpName" Label="Name" LabelWidth="90px" Width="240px" EnableMultiSelect="true" runat="server" />
                        <f:Button ID="btnSearch" Text="Search" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnExport" Text="Export" Icon="FolderUp" Hidden="true" OnClick="btnExport_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid1_Sort" AllowFilters="true" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Job No" Width="120px" />
                        <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" SortField="ProjectControl_JobType" HeaderText="Job Type" Width="120px" />
                        <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" SortField="ProjectControl_JobTitle" HeaderText="Job Title" Width="120px" />
                        <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" SortField="ProjectControl_JobStatus" HeaderText="Job Status" Width="120px" />
                        <f:RenderField ColumnID="PM_General_Priority" DataField="PM_General_Priority" SortField="PM_General_Priority" HeaderText="Priority" Width="120px" />
                        <f:RenderField ColumnID="ProjectControl_LeadByName" DataField="ProjectControl_LeadByName" SortField="ProjectControl_LeadByName" HeaderText="Lead By" Width="120px" />
                        <f:RenderField ColumnID="Phase" DataField="Phase" SortField="Phase" HeaderText="Phase" Width="120px" />
                        <f:RenderField ColumnID="Account" DataField="Account" SortField="Account" HeaderText="Account" Width="120px" />
                        <f:RenderField ColumnID="AccountDisabled" DataField="AccountDisabled" SortField="AccountDisabled" HeaderText="Account Disabled" Width="120px" />
                        <f:RenderField ColumnID="EngineerName" DataField="EngineerName" SortField="EngineerName" HeaderText="Engineer" Width="120px" />
                        <f:RenderField ColumnID="Roles" DataField="Roles" SortField="Roles" HeaderText="Roles" Width="120px" />
                        <f:RenderField ColumnID="ManHours" DataField="ManHours" SortField="ManHours" HeaderText="Man Hours" Width="120px" />
                        <f:RenderField ColumnID="PlanHoursSum" DataField="PlanHoursSum" SortField="PlanHoursSum" HeaderText="Planned Months" Width="120px" />
                        <f:RenderField ColumnID="ActualSum" DataField="ActualSum" SortField="ActualSum" HeaderText="Actual" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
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
