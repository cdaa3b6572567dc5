<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PunchEditor.aspx.cs" Inherits="FineUIPro.Web.EditorManage.PunchEditor" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>Punch Editor</title>
</head>
<body>
<form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="EProjectId" DataIDField="EProjectId" EnableRowSelectEvent="true" OnRowSelect="Grid1_RowSelect" AllowFilters="true" OnFilterChange="Grid1_FilterChange" AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort" EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpJobType" runat="server" Label="Job Type" AutoPostBack="true" OnSelectedIndexChanged="drpJobType_SelectedIndexChanged" />
                                <f:DropDownList ID="drpJobStatus" runat="server" Label="Job Status" />
                                <f:TextBox ID="txtJobNO" runat="server" Label="Job NO" />
                                <f:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnEdit" runat="server" Text="Edit" Hidden="true" OnClick="btnEdit_Click" />
                                <f:Button ID="btnImport" runat="server" Text="Import" Hidden="true" OnClick="btnImport_Click" />
                                <f:Button ID="btnExportAll" runat="server" Text="Export All" OnClick="btnExportAll_Click" />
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
                        <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Project Control Job No" Width="120px" />
                        <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" SortField="ProjectControl_JobType" HeaderText="Project Control Job Type" Width="120px" />
                        <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" SortField="ProjectControl_JobStatus" HeaderText="Project Control Job Status" Width="120px" />
                        <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" SortField="ProjectControl_JobTitle" HeaderText="Project Control Job Title" Width="120px" />
                        <f:RenderField ColumnID="ProjectControl_BUCode" DataField="ProjectControl_BUCode" SortField="ProjectControl_BUCode" HeaderText="Project Control BUCode" Width="120px" />
                        <f:RenderField ColumnID="PM_General_Priority" DataField="PM_General_Priority" SortField="PM_General_Priority" HeaderText="PM General Priority" Width="120px" />
                        <f:RenderField ColumnID="PM_General_Category" DataField="PM_General_Category" SortField="PM_General_Category" HeaderText="PM General Category" Width="120px" />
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
                <f:Grid ID="Grid2" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="PunchId" DataIDField="PunchId" AllowPaging="true" IsDatabasePaging="true" PageSize="20" OnPageIndexChange="Grid2_PageIndexChange" AllowSorting="true" OnSort="Grid2_Sort" OnRowDataBound="Grid2_RowDataBound">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:Label ID="lbNoFinish" runat="server" Label="Overdue" />
                                <f:Label ID="lbOnFinish" runat="server" Label="In Progress" />
                                <f:Label ID="lbFinished" runat="server" Label="Finished" />
                                <f:Button ID="btnAccept" runat="server" Text="Accept" OnClick="btnAccept_Click" />
                                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                                <f:TextBox ID="txtJobNos" runat="server" Label="Job Nos" />
                                <f:DropDownList ID="drpState" runat="server" Label="State">
                                    <f:ListItem Text="All" Value="0" Selected="true" />
                                    <f:ListItem Text="Open" Value="1" />
                                    <f:ListItem Text="Closed" Value="2" />
                                </f:DropDownList>
                                <f:Button ID="btnFind" runat="server" Text="Find" OnClick="btnFind_Click" />
                                <f:Button ID="btnExport" runat="server" Text="Export" Hidden="true" OnClick="btnExport_Click" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Project Control Job No" Width="120px" />
                        <f:RenderField ColumnID="TagNo" DataField="TagNo" SortField="TagNo" HeaderText="Tag No" Width="120px" />
                        <f:RenderField ColumnID="ClassName" DataField="ClassName" SortField="ClassName" HeaderText="Class Name" Width="120px" />
                        <f:RenderField ColumnID="DisciplineName" DataField="DisciplineName" SortField="DisciplineName" HeaderText="Discipline Name" Width="120px" />
                        <f:RenderField ColumnID="Area" DataField="Area" SortField="Area" HeaderText="Area" Width="120px" />
                        <f:RenderField ColumnID="Description" DataField="Description" SortField="Description" HeaderText="Description" Width="120px" />
                        <f:RenderField ColumnID="ActionType" DataField="ActionType" SortField="ActionType" HeaderText="Action Type" Width="120px" />
                        <f:RenderField ColumnID="RespUnitPerson" DataField="RespUnitPerson" SortField="RespUnitPerson" HeaderText="Resp Unit Person" Width="120px" />
                        <f:RenderField ColumnID="BYC_Person" DataField="BYC_Person" SortField="BYC_Person" HeaderText="BYC Person" Width="120px" />
                        <f:RenderField ColumnID="InitiatedByName" DataField="InitiatedByName" SortField="InitiatedByName" HeaderText="Initiated By Name" Width="120px" />
                        <f:RenderField ColumnID="ResiedByName" DataField="ResiedByName" SortField="ResiedByName" HeaderText="Resied By Name" Width="120px" />
                        <f:RenderField ColumnID="PlanedFinishDate" DataField="PlanedFinishDate" SortField="PlanedFinishDate" HeaderText="Planed Finish Date" Width="120px" />
                        <f:RenderField ColumnID="CTECheckerName" DataField="CTECheckerName" SortField="CTECheckerName" HeaderText="CTEChecker Name" Width="120px" />
                        <f:RenderField ColumnID="CTECheckDate" DataField="CTECheckDate" SortField="CTECheckDate" HeaderText="CTECheck Date" Width="120px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="120px" />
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
        <f:Window ID="Window1" runat="server" Title="Punch Editor" Hidden="true" EnableIFrame="true" EnableMaximize="true" IsModal="true" Width="1000px" Height="560px" CloseAction="HidePostBack" OnClose="Window1_Close" />
        <f:Window ID="Window2" runat="server" Title="Punch Editor" Hidden="true" EnableIFrame="true" EnableMaximize="true" IsModal="true" Width="1000px" Height="560px" />
        <f:Window ID="Window3" runat="server" Title="Punch Editor" Hidden="true" EnableIFrame="true" EnableMaximize="true" IsModal="true" Width="1000px" Height="560px" />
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
