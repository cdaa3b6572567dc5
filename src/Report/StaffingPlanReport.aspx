<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StaffingPlanReport.aspx.cs" Inherits="FineUIPro.Web.Report.StaffingPlanReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Staffing Plan Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:DropDownList ID="ddlDeptList" Label="Department" LabelWidth="90px" Width="260px" runat="server" />
                        <f:DatePicker ID="txtStartData" DateFormatString="yyyy-MM" EmptyText="Start month" Width="120px" runat="server" />
                        <f:DatePicker ID="txtEndData" DateFormatString="yyyy-MM" EmptyText="End month" Width="120px" runat="server" />
                        <f:HiddenField ID="hidpersonnel" runat="server" />
                        <f:Button ID="btnSearch" Text="Search" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnExport" Text="Export" Icon="FolderUp" Hidden="true" OnClick="btnExport_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true"
                    DataKeyNames="ManHoursPlanId" DataIDField="ManHoursPlanId" AllowSorting="true" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Columns>
                        <f:RenderField ColumnID="ManHoursPlanId" DataField="ManHoursPlanId" Hidden="true" />
                        <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" HeaderText="Job No" Width="100px" />
                        <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" HeaderText="Job Title" Width="180px" />
                        <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" HeaderText="Job Type" Width="90px" />
                        <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" HeaderText="Job Status" Width="90px" />
                        <f:RenderField ColumnID="Discipline" DataField="Discipline" HeaderText="Discipline" Width="110px" />
                        <f:RenderField ColumnID="Roles" DataField="Roles" HeaderText="Roles" Width="80px" />
                        <f:RenderField ColumnID="Account" DataField="Account" HeaderText="Account" Width="130px" />
                        <f:RenderField ColumnID="EngineerName" DataField="EngineerName" Hidden="true" />
                        <f:RenderField ColumnID="ResourcePlanId" DataField="ResourcePlanId" Hidden="true" />
                        <f:RenderField ColumnID="EProjectId" DataField="EProjectId" Hidden="true" />
                        <f:RenderField ColumnID="DisciplineId" DataField="DisciplineId" Hidden="true" />
                        <f:RenderField ColumnID="EngineerId" DataField="EngineerId" Hidden="true" />
                        <f:RenderField ColumnID="AccountDisabled" DataField="AccountDisabled" Hidden="true" />
                        <f:RenderField ColumnID="IsClose" DataField="IsClose" Hidden="true" />
                        <f:RenderField ColumnID="IsCalculated" DataField="IsCalculated" Hidden="true" />
                        <f:RenderField ColumnID="ManHours" DataField="ManHours" HeaderText="ManHours" Width="80px" />
                        <f:RenderField ColumnID="ActualHours" DataField="ActualHours" HeaderText="Actual" Width="70px" />
                        <f:RenderField ColumnID="TotalHours" DataField="TotalHours" HeaderText="Total" Width="70px" />
                        <f:RenderField ColumnID="Realization" DataField="Realization" HeaderText="Realization" Width="80px" />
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
