<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TimeSheetSummary.aspx.cs" Inherits="FineUIPro.Web.Report.TimeSheetSummary" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Time Sheet Summary</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:DatePicker ID="txtMonth" DateFormatString="yyyyMM" EmptyText="Month" Width="130px" AutoPostBack="true" OnTextChanged="txtMonth_TextChanged" runat="server" />
                        <f:DropDownList ID="drpWorkCenter" Label="WorkCenter" LabelWidth="90px" Width="240px" AutoPostBack="true" OnSelectedIndexChanged="DropDownList_SelectedIndexChanged" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnExport" Text="Export" Icon="FolderUp" Hidden="true" OnClick="btnExport_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid1_Sort" EnableSummary="true" SummaryPosition="Bottom"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                        <f:RenderField ColumnID="WorkCenter" DataField="WorkCenter" SortField="WorkCenter" HeaderText="Work Center" Width="120px" />
                        <f:RenderField ColumnID="ManHoursDate" DataField="ManHoursDate" SortField="ManHoursDate" HeaderText="Month" Width="120px" />
                        <f:RenderField ColumnID="TargetHours" DataField="TargetHours" SortField="TargetHours" HeaderText="Target" Width="120px" />
                        <f:RenderField ColumnID="GrandHours" DataField="GrandHours" SortField="GrandHours" HeaderText="Total" Width="120px" />
                        <f:RenderField ColumnID="NormalWorkHours" DataField="NormalWorkHours" SortField="NormalWorkHours" HeaderText="Normal Work" Width="120px" />
                        <f:RenderField ColumnID="OverTimeHours" DataField="OverTimeHours" SortField="OverTimeHours" HeaderText="Over Time" Width="120px" />
                        <f:RenderField ColumnID="TripHours" DataField="TripHours" SortField="TripHours" HeaderText="Trip" Width="120px" />
                        <f:RenderField ColumnID="TrainingHours" DataField="TrainingHours" SortField="TrainingHours" HeaderText="Training" Width="120px" />
                        <f:RenderField ColumnID="LeaveHours" DataField="LeaveHours" SortField="LeaveHours" HeaderText="Leave" Width="120px" />
                        <f:RenderField ColumnID="SickLeaveHours" DataField="SickLeaveHours" SortField="SickLeaveHours" HeaderText="Sick Leave" Width="120px" />
                        <f:RenderField ColumnID="OtherHours" DataField="OtherHours" SortField="OtherHours" HeaderText="Other" Width="120px" />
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
