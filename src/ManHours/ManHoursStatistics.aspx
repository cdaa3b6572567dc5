<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManHoursStatistics.aspx.cs" Inherits="FineUIPro.Web.ManHours.ManHoursStatistics" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ManHours statistics</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelLeftRegion" runat="server" Title="Department" ShowHeader="true" ShowBorder="true" Width="260px" MarginRight="5px">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtUserName" EmptyText="Name" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvUser" ShowHeader="false" ShowBorder="false" OnNodeCommand="tvUser_NodeCommand" runat="server" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" runat="server" ShowHeader="false" ShowBorder="false" BoxFlex="1">
                    <Items>
                        <f:Panel ID="Panel2" runat="server" Title="Projects" ShowHeader="true" ShowBorder="true">
                            <Items>
                        <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="false" DataKeyNames="EProjectId" DataIDField="EProjectId"
                            EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect" EnableSummary="true" SummaryPosition="Bottom"
                            AllowPaging="true" PageSize="10" OnPageIndexChange="Grid1_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" HeaderText="Job No" Width="110px" />
                                <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" HeaderText="Job Title" Width="220px" />
                                <f:RenderField ColumnID="ManHours" DataField="ManHours" HeaderText="Plan" Width="90px" />
                                <f:RenderField ColumnID="Hours" DataField="Hours" HeaderText="Actual" Width="90px" />
                            </Columns>
                        </f:Grid>
                            </Items>
                        </f:Panel>
                        <f:Panel ID="Panel3" runat="server" Title="Months" ShowHeader="true" ShowBorder="true">
                            <Items>
                        <f:Grid ID="Grid2" runat="server" ShowHeader="false" ShowBorder="false" DataKeyNames="Months" EnableSummary="true" SummaryPosition="Bottom" AllowPaging="true" PageSize="12" OnPageIndexChange="Grid2_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="Months" DataField="Months" HeaderText="Month" Width="90px" />
                                <f:RenderField ColumnID="TaskPlan" DataField="TaskPlan" HeaderText="Plan" Width="90px" />
                                <f:RenderField ColumnID="TaskActual" DataField="TaskActual" HeaderText="Actual" Width="90px" />
                                <f:RenderField ColumnID="NoPlanned" DataField="NoPlanned" HeaderText="Not planned" Width="90px" />
                            </Columns>
                        </f:Grid>
                            </Items>
                        </f:Panel>
                        <f:ContentPanel ID="ContentPanel1" runat="server" ShowHeader="false" ShowBorder="false">
                            <asp:HiddenField ID="hidjson" runat="server" />
                            <asp:HiddenField ID="ActualManHour" runat="server" />
                            <asp:HiddenField ID="hidchildJson" runat="server" />
                            <asp:HiddenField ID="hidTree1Node" runat="server" />
                        </f:ContentPanel>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
