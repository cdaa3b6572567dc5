<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PermitEditor.aspx.cs" Inherits="FineUIPro.Web.EditorManage.PermitEditor" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>Permit Editor</title>
</head>
<body>
<form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="EProjectId" DataIDField="EProjectId" AllowFilters="true" OnFilterChange="Grid1_FilterChange" AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpJobType" runat="server" Label="Job Type" AutoPostBack="true" OnSelectedIndexChanged="drpJobType_SelectedIndexChanged" />
                                <f:DropDownList ID="drpJobStatus" runat="server" Label="Job Status" />
                                <f:TextBox ID="txtJobNO" runat="server" Label="Job NO" />
                                <f:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnEdit" runat="server" Text="Edit" Hidden="true" OnClick="btnEdit_Click" />
                                <f:DropDownList ID="DropDownList7" runat="server" Hidden="true" />
                                <f:DropDownList ID="DropDownList1" runat="server" Hidden="true" />
                                <f:DropDownList ID="DropDownList2" runat="server" Hidden="true" />
                                <f:DropDownList ID="DropDownList3" runat="server" Hidden="true" />
                                <f:DropDownList ID="DropDownList4" runat="server" Hidden="true" />
                                <f:DropDownList ID="DropDownList5" runat="server" Hidden="true" />
                                <f:DropDownList ID="DropDownList6" runat="server" Hidden="true" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Project Control Job No" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" SortField="ProjectControl_JobType" HeaderText="Project Control Job Type" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" SortField="ProjectControl_JobStatus" HeaderText="Project Control Job Status" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" SortField="ProjectControl_JobTitle" HeaderText="Project Control Job Title" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="ProjectControl_BUCode" DataField="ProjectControl_BUCode" SortField="ProjectControl_BUCode" HeaderText="Project Control BUCode" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="PM_General_Priority" DataField="PM_General_Priority" SortField="PM_General_Priority" HeaderText="PM General Priority" Width="120px" EnableFilter="true" />
                        <f:RenderField ColumnID="PM_General_Category" DataField="PM_General_Category" SortField="PM_General_Category" HeaderText="PM General Category" Width="120px" EnableFilter="true" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPageSize" runat="server" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" Selected="true" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Title="Permit Editor" Hidden="true" EnableIFrame="true" EnableMaximize="true" IsModal="true" Width="1000px" Height="560px" CloseAction="HidePostBack" OnClose="Window1_Close" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" runat="server" Text="Edit" EnablePostBack="true" Hidden="true" OnClick="btnMenuEdit_Click" />
                <f:MenuButton ID="btnMenuView" runat="server" Text="View" EnablePostBack="true" OnClick="btnMenuView_Click" />
            </Items>
        </f:Menu>
        <asp:Label ID="Label1" runat="server" />
</form>
</body>
</html>
