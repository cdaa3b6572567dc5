<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectPlan.aspx.cs" Inherits="FineUIPro.Web.ManHours.SelectPlan" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Select plan</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelCenterRegion" runat="server" ShowHeader="false" ShowBorder="false">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="ManHoursPlanId" DataIDField="ManHoursPlanId"
                            EnableCheckBoxSelect="true" EnableMultiSelect="true">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar4" Position="Top" runat="server">
                                    <Items>
                                        <f:TextBox ID="txtJobNo" Label="Job No" AutoPostBack="true" OnTextChanged="drpJobNo_SelectedIndexChanged" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" HeaderText="Job No" Width="110px" />
                                <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" HeaderText="Job Title" Width="220px" />
                                <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" HeaderText="Job Status" Width="110px" />
                                <f:RenderField ColumnID="Discipline" DataField="Discipline" HeaderText="Discipline" Width="120px" />
                                <f:RenderField ColumnID="Roles" DataField="Roles" HeaderText="Roles" Width="90px" />
                                <f:RenderField ColumnID="Account" DataField="Account" HeaderText="Account" Width="150px" />
                                <f:RenderField ColumnID="EngineerName" DataField="EngineerName" HeaderText="Engineer" Width="100px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Bottom" runat="server">
                    <Items>
                        <f:ToolbarFill runat="server" />
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Panel>
        <asp:Label ID="Label1" runat="server" />
    </form>
</body>
</html>
