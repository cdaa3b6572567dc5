<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LessonsLearnedEditor.aspx.cs" Inherits="FineUIPro.Web.EditorManage.LessonsLearnedEditor" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>LessonsLearned Editor</title>
</head>
<body>
<form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="EProjectId" DataIDField="EProjectId" AllowFilters="true" OnFilterChange="Grid1_FilterChange" AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpJobType" runat="server" Label="Job Type" AutoPostBack="true" OnSelectedIndexChanged="drpJobType_SelectedIndexChanged" />
                                <f:DropDownList ID="drpJobStatus" runat="server" Label="Job Status" />
                                <f:TextBox ID="txtJobNO" runat="server" Label="Job NO" />
                                <f:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnEdit" runat="server" Text="Edit" Hidden="true" OnClick="btnEdit_Click" />
                                <f:Button ID="btnExportAll" runat="server" Text="Export All" Hidden="true" OnClick="btnExportAll_Click" />
                                <f:DropDownList ID="DropDownList1" runat="server" Hidden="true" />
                                <f:DropDownList ID="DropDownList2" runat="server" Hidden="true" />
                                <f:DropDownList ID="DropDownList3" runat="server" Hidden="true" />
                                <f:DropDownList ID="DropDownList4" runat="server" Hidden="true" />
                                <f:DropDownList ID="DropDownList5" runat="server" Hidden="true" />
                                <f:DropDownList ID="DropDownList6" runat="server" Hidden="true" />
                                <f:DropDownList ID="DropDownList7" runat="server" Hidden="true" />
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
                <f:Grid ID="Grid2" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="LessonsLearnedId" DataIDField="LessonsLearnedId" AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid2_PageIndexChange" AllowSorting="true" OnSort="Grid2_Sort">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                <f:Button ID="btnImport" runat="server" Text="Import" Hidden="true" OnClick="btnImport_Click" />
                                <f:Button ID="btnExport" runat="server" Text="Export" Hidden="true" OnClick="btnExport_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="Id" DataField="Id" SortField="Id" HeaderText="Id" Width="120px" />
                        <f:RenderField ColumnID="JobNo" DataField="JobNo" SortField="JobNo" HeaderText="Job No" Width="120px" />
                        <f:RenderField ColumnID="PostBy" DataField="PostBy" SortField="PostBy" HeaderText="Post By" Width="120px" />
                        <f:RenderField ColumnID="EntryDate" DataField="EntryDate" SortField="EntryDate" HeaderText="Entry Date" Width="120px" />
                        <f:RenderField ColumnID="AppliedDiscip" DataField="AppliedDiscip" SortField="AppliedDiscip" HeaderText="Applied Discip" Width="120px" />
                        <f:RenderField ColumnID="Stage" DataField="Stage" SortField="Stage" HeaderText="Stage" Width="120px" />
                        <f:RenderField ColumnID="Keyword" DataField="Keyword" SortField="Keyword" HeaderText="Keyword" Width="120px" />
                        <f:RenderField ColumnID="Description" DataField="Description" SortField="Description" HeaderText="Description" Width="120px" />
                        <f:RenderField ColumnID="RootCause" DataField="RootCause" SortField="RootCause" HeaderText="Root Cause" Width="120px" />
                        <f:RenderField ColumnID="LessonLearned" DataField="LessonLearned" SortField="LessonLearned" HeaderText="Lesson Learned" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator2" runat="server" />
                        <f:ToolbarText ID="ToolbarText2" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPageSize2" runat="server" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize2_SelectedIndexChanged">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" Selected="true" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" runat="server" Title="LessonsLearned Editor" Hidden="true" EnableIFrame="true" EnableMaximize="true" IsModal="true" Width="1000px" Height="560px" CloseAction="HidePostBack" OnClose="Window1_Close" />
        <f:Window ID="Window2" runat="server" Title="LessonsLearned Editor" Hidden="true" EnableIFrame="true" EnableMaximize="true" IsModal="true" Width="1000px" Height="560px" />
        <f:Window ID="Window3" runat="server" Title="LessonsLearned Editor" Hidden="true" EnableIFrame="true" EnableMaximize="true" IsModal="true" Width="1000px" Height="560px" />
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
