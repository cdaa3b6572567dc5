<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FCRReport.aspx.cs" Inherits="FineUIPro.Web.Report.FCRReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>FCR Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:TextBox ID="txtJobNo" EmptyText="Job No" Width="150px" runat="server" />
                        <f:Button ID="btnSearch" Text="Search" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnExport" Text="Export" Icon="FolderUp" Hidden="true" OnClick="btnExport_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid1_Sort" AllowFilters="true" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Job No" Width="120px" />
                        <f:RenderField ColumnID="FCRNo" DataField="FCRNo" SortField="FCRNo" HeaderText="FCR No" Width="120px" />
                        <f:RenderField ColumnID="DisciplineName" DataField="DisciplineName" SortField="DisciplineName" HeaderText="Discipline" Width="120px" />
                        <f:RenderField ColumnID="FCR_INITATOR" DataField="FCR_INITATOR" SortField="FCR_INITATOR" HeaderText="Initiator" Width="120px" />
                        <f:RenderField ColumnID="DATE_RECEIVE" DataField="DATE_RECEIVE" SortField="DATE_RECEIVE" HeaderText="Received" Width="120px" />
                        <f:RenderField ColumnID="DATE_ISSUE" DataField="DATE_ISSUE" SortField="DATE_ISSUE" HeaderText="Issued" Width="120px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="120px" />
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
