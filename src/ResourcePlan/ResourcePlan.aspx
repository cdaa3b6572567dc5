<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ResourcePlan.aspx.cs" Inherits="FineUIPro.Web.ResourcePlan.ResourcePlan" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Resource Plan</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="Projects" ShowHeader="true" ShowBorder="true" MarginBottom="5px"
                    DataKeyNames="EProjectId" DataIDField="EProjectId" EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect"
                    AllowSorting="true" OnSort="Grid1_Sort" AllowFilters="true" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpJobType" Width="150px" AutoPostBack="true" OnSelectedIndexChanged="drpJobType_SelectedIndexChanged" runat="server" />
                                <f:DropDownList ID="drpJobStatus" Width="150px" runat="server" />
                                <f:TextBox ID="txtJobNO" EmptyText="Job No" Width="140px" runat="server" />
                                <f:Button ID="btnSearch" Text="Search" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="New" Icon="Add" Hidden="true" OnClick="btnNew_Click" runat="server" />
                                <f:Button ID="btnEdit" Text="Edit" Icon="Pencil" Hidden="true" OnClick="btnEdit_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Job No" Width="110px" />
                        <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" HeaderText="Job Type" Width="110px" />
                        <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" HeaderText="Job Status" Width="110px" />
                        <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" HeaderText="Job Title" Width="220px" />
                        <f:RenderField ColumnID="ProjectControl_BUCode" DataField="ProjectControl_BUCode" HeaderText="BU Code" Width="90px" />
                        <f:RenderField ColumnID="PM_General_Priority" DataField="PM_General_Priority" HeaderText="Priority" Width="90px" />
                        <f:RenderField ColumnID="PM_General_Category" DataField="PM_General_Category" HeaderText="Category" Width="90px" />
                        <f:RenderField ColumnID="ProjectControl_LeadByName" DataField="ProjectControl_LeadByName" HeaderText="Lead By" Width="100px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" Selected="true" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
                <f:DropDownList ID="DropDowsnList1" Hidden="true" runat="server" />
                <f:DropDownList ID="DropDownList1" Hidden="true" runat="server" />
                <f:DropDownList ID="DropDownList2" Hidden="true" runat="server" />
                <f:DropDownList ID="DropDownList3" Hidden="true" runat="server" />
                <f:DropDownList ID="DropDownList4" Hidden="true" runat="server" />
                <f:DropDownList ID="DropDownList5" Hidden="true" runat="server" />
                <f:DropDownList ID="DropDownList6" Hidden="true" runat="server" />
                <f:DropDownList ID="DropDownList7" Hidden="true" runat="server" />
                <f:Grid ID="Grid2" runat="server" Title="Resource plans" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="ResourcePlanId,EProjectId" DataIDField="ResourcePlanId" EnableRowDoubleClickEvent="false"
                    OnRowDoubleClick="Grid2_RowDoubleClick" OnRowCommand="Grid2_RowCommand">
                    <Columns>
                        <f:RenderField ColumnID="WO" DataField="WO" HeaderText="WO" Width="120px" />
                        <f:RenderField ColumnID="ProjectControl_JobNo2" DataField="ProjectControl_JobNo" HeaderText="Job No" Width="110px" />
                        <f:RenderField ColumnID="ProjectControl_JobTitle2" DataField="ProjectControl_JobTitle" HeaderText="Job Title" Width="220px" />
                        <f:RenderField ColumnID="ProjectControl_JobStatus2" DataField="ProjectControl_JobStatus" HeaderText="Job Status" Width="110px" />
                        <f:LinkButtonField ColumnID="close" HeaderText="Account" Text="Disable" CommandName="close" ConfirmText="Disable the man-hour accounts of this resource plan?" Width="90px" />
                    </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Resource Plan" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent"
            OnClose="Window1_Close" CloseAction="HidePostBack" runat="server" IsModal="true" Width="1300px" Height="640px" />
        <f:Window ID="Window2" Title="Resource Plan" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="1000px" Height="560px" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Edit" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuView" Text="View" Icon="Find" EnablePostBack="true" OnClick="btnMenuView_Click" runat="server" />
            </Items>
        </f:Menu>
        <asp:Label ID="Label1" runat="server" />
        <asp:Label ID="Label2" runat="server" />
    </form>
</body>
</html>
