<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ManHours.aspx.cs" Inherits="FineUIPro.Web.ManHours.ManHours" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ManHours information</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Panel ID="panelLeftRegion" runat="server" Title="Personnel" ShowHeader="true" ShowBorder="true" Width="260px" MarginRight="5px">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtUserName" EmptyText="Name" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvUser" ShowHeader="false" ShowBorder="false" EnableCollapse="true" OnNodeCommand="tvUser_NodeCommand" runat="server" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" runat="server" ShowHeader="false" ShowBorder="false" BoxFlex="1">
                    <Items>
                        <f:HiddenField ID="hidpersonnel" runat="server" />
                        <f:Grid ID="Grid1" runat="server" Title="ManHours information" ShowHeader="true" ShowBorder="true"
                            DataKeyNames="ManHoursPlanId" DataIDField="ManHoursPlanId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                            OnRowDoubleClick="Grid1_RowDoubleClick" AllowSorting="true" OnSort="Grid1_Sort"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid1_PageIndexChange" EnableRowClickEvent="false">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                    <Items>
                                        <f:TextBox ID="txtJobNo" EmptyText="Job No" Width="140px" runat="server" />
                                        <f:DropDownList ID="drpJobType" Width="150px" AutoPostBack="true" OnSelectedIndexChanged="drpJobType_SelectedIndexChanged" runat="server" />
                                        <f:DropDownList ID="drpJobStatus" Width="150px" AutoPostBack="true" OnSelectedIndexChanged="drpJobStatus_SelectedIndexChanged" runat="server" />
                                        <f:RadioButtonList ID="rblAutoPostBack" Width="200px" AutoPostBack="true" OnSelectedIndexChanged="rblAutoPostBack_SelectedIndexChanged" runat="server">
                                            <f:RadioItem Text="Open" Value="1" Selected="true" />
                                            <f:RadioItem Text="All" Value="0" />
                                        </f:RadioButtonList>
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnAddOther" Text="Other plan" Icon="Add" Hidden="true" OnClick="btnAddOther_Click" runat="server" />
                                        <f:Button ID="btnNew" Text="Staffing plan" Icon="Calendar" OnClick="btnNew_Click" runat="server" />
                                        <f:Button ID="btnEdit" Text="Time sheet" Icon="Clock" OnClick="btnEdit_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Job No" Width="110px" />
                                <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" HeaderText="Job Title" Width="200px" />
                                <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" HeaderText="Job Type" Width="100px" />
                                <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" HeaderText="Job Status" Width="100px" />
                                <f:RenderField ColumnID="Discipline" DataField="Discipline" HeaderText="Discipline" Width="120px" />
                                <f:RenderField ColumnID="Roles" DataField="Roles" HeaderText="Roles" Width="90px" />
                                <f:RenderField ColumnID="EngineerName" DataField="EngineerName" HeaderText="Engineer" Width="100px" />
                                <f:RenderField ColumnID="Account" DataField="Account" HeaderText="Account" Width="150px" />
                                <f:RenderField ColumnID="ManHours" DataField="ManHours" HeaderText="ManHours" Width="80px" />
                                <f:RenderField ColumnID="PlanHours" DataField="PlanHours" HeaderText="Staffing plan" Width="90px" />
                                <f:RenderField ColumnID="ActualHours" DataField="ActualHours" HeaderText="Actual" Width="80px" />
                                <f:RenderField ColumnID="AccountDisabled" DataField="AccountDisabled" HeaderText="Account Disabled" Width="90px" />
                            </Columns>
                            <PageItems>
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
                                <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                                    <f:ListItem Text="10" Value="10" />
                                    <f:ListItem Text="20" Value="20" Selected="true" />
                                    <f:ListItem Text="50" Value="50" />
                                </f:DropDownList>
                            </PageItems>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Staffing plan" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent"
            OnClose="Window1_Close" CloseAction="HidePostBack" runat="server" IsModal="true" Width="1200px" Height="560px" />
        <f:Window ID="Window2" Title="Time sheet" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent"
            runat="server" IsModal="true" Width="1100px" Height="560px" />
        <f:Window ID="Window3" Title="Account Disabled" Hidden="true" EnableIFrame="true" Target="Parent"
            OnClose="Window3_Close" CloseAction="HidePostBack" runat="server" IsModal="true" Width="600px" Height="400px" />
        <f:Window ID="Window4" Title="ManHours" Hidden="true" EnableIFrame="true" Target="Parent"
            runat="server" IsModal="true" Width="900px" Height="500px" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Account Disabled" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="MenuAdd" Text="Add ManHours" Icon="Add" Hidden="true" EnablePostBack="true" OnClick="btnMenuAdd_Click" runat="server" />
                <f:MenuButton ID="btnMenuDel" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDel_Click" runat="server" />
            </Items>
        </f:Menu>
        <asp:Label ID="Label1" runat="server" />
    </form>
</body>
</html>
