<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="KeyQuantityEditor.aspx.cs" Inherits="FineUIPro.Web.EditorManage.KeyQuantityEditor" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Key Quantity Editor</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="Projects" ShowHeader="true" ShowBorder="true" MarginBottom="5px"
                    DataKeyNames="EProjectId" DataIDField="EProjectId" EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick"
                    AllowSorting="true" OnSort="Grid1_Sort" AllowFilters="true" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpJobType" Label="Job Type" Width="220px" LabelWidth="80px" AutoPostBack="true" OnSelectedIndexChanged="drpJobType_SelectedIndexChanged" runat="server" />
                                <f:DropDownList ID="drpJobStatus" Label="Job Status" Width="220px" LabelWidth="80px" runat="server" />
                                <f:TextBox ID="txtJobNO" EmptyText="Job No" Width="140px" runat="server" />
                                <f:Button ID="btnSearch" Text="Search" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnEdit" Text="Edit" Icon="Pencil" Hidden="true" OnClick="btnEdit_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Job No" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" SortField="ProjectControl_JobType" HeaderText="Job Type" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" SortField="ProjectControl_JobStatus" HeaderText="Job Status" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" SortField="ProjectControl_JobTitle" HeaderText="Job Title" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="ProjectControl_BUCode" DataField="ProjectControl_BUCode" SortField="ProjectControl_BUCode" HeaderText="BU Code" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="PM_General_Priority" DataField="PM_General_Priority" SortField="PM_General_Priority" HeaderText="Priority" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="PM_General_Category" DataField="PM_General_Category" SortField="PM_General_Category" HeaderText="Category" Width="120px" EnableFilter="true" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" Selected="true" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
                <f:DropDownList ID="DropDownList1" Hidden="true" runat="server" />
                <f:DropDownList ID="DropDownList2" Hidden="true" runat="server" />
                <f:DropDownList ID="DropDownList3" Hidden="true" runat="server" />
                <f:DropDownList ID="DropDownList4" Hidden="true" runat="server" />
                <f:DropDownList ID="DropDownList5" Hidden="true" runat="server" />
                <f:DropDownList ID="DropDownList6" Hidden="true" runat="server" />
                <f:DropDownList ID="DropDownList7" Hidden="true" runat="server" />
                <f:Grid ID="Grid2" runat="server" Title="Key quantities" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="KeyQuantityId" DataIDField="KeyQuantityId" AllowSorting="true" OnSort="Grid2_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid2_PageIndexChange">
                    <Columns>
                        <f:RenderField ColumnID="TypeName" DataField="TypeName" SortField="TypeName" HeaderText="Type" Width="120px" />
                        <f:RenderField ColumnID="Identifier" DataField="Identifier" SortField="Identifier" HeaderText="Identifier" Width="120px" />
                        <f:RenderField ColumnID="Descipline" DataField="Descipline" SortField="Descipline" HeaderText="Descipline" Width="120px" />
                        <f:RenderField ColumnID="QuantityDesctiption" DataField="QuantityDesctiption" SortField="QuantityDesctiption" HeaderText="Quantity Desctiption" Width="120px" />
                        <f:RenderField ColumnID="PlanMHRsUnit" DataField="PlanMHRsUnit" SortField="PlanMHRsUnit" HeaderText="Plan MHRs/Unit" Width="120px" />
                        <f:RenderField ColumnID="InputQuantity" DataField="InputQuantity" SortField="InputQuantity" HeaderText="Input Quantity" Width="120px" />
                        <f:RenderField ColumnID="PlanMHRs" DataField="PlanMHRs" SortField="PlanMHRs" HeaderText="Plan MHRs" Width="120px" />
                        <f:RenderField ColumnID="ActualMHRs" DataField="ActualMHRs" SortField="ActualMHRs" HeaderText="Actual MHRs" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator2" runat="server" />
                        <f:ToolbarText ID="ToolbarText2" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPageSize2" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize2_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" Selected="true" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Key Quantity Editor" Hidden="true" EnableIFrame="true" EnableMaximize="true" OnClose="Window1_Close" CloseAction="HidePostBack" runat="server" IsModal="true" Width="1100px" Height="600px" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Edit" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuView" Text="View" Icon="Find" EnablePostBack="true" OnClick="btnMenuView_Click" runat="server" />
            </Items>
        </f:Menu>
        <asp:Label ID="Label1" runat="server" />
    </form>
</body>
</html>
