<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManHoursPlanEditNew.aspx.cs" Inherits="FineUIPro.Web.ManHours.ManHoursPlanEditNew" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Staffing plan</title>
    <style>.totalRed { color: red; }</style>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" AllowCellEditing="true" ClicksToEdit="1"
                    DataKeyNames="ManHoursPlanId" DataIDField="ManHoursPlanId" OnRowDataBound="Grid1_RowDataBound">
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
                </f:Grid>
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Bottom" runat="server">
                    <Items>
                        <f:HiddenField ID="hidCurMonthManHour" runat="server" />
                        <f:ToolbarFill runat="server" />
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" Hidden="true" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Panel>
    </form>
</body>
</html>
