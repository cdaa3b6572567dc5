<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentationStatusMC.aspx.cs" Inherits="FineUIPro.Web.Report.DocumentationStatusMC" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Documentation Status</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:DropDownList ID="drpJobStatus" Label="JobStatus" LabelWidth="90px" Width="240px" AutoPostBack="true" OnSelectedIndexChanged="DropDownList_SelectedIndexChanged" runat="server" />
                        <f:TextBox ID="txtJobNo" EmptyText="Job No" Width="150px" runat="server" />
                        <f:DatePicker ID="txtJobReveiveDate" DateFormatString="yyyy-MM-dd" EmptyText="JobReveiveDate" Width="130px" runat="server" />
                        <f:Button ID="btnSearch" Text="Search" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnExport" Text="Export" Icon="FolderUp" Hidden="true" OnClick="btnExport_Click" runat="server" />
                        <f:Button ID="btnExportIFC" Text="Export IFC" Icon="FolderUp" Hidden="true" OnClick="btnExportIFC_Click" runat="server" />
                        <f:Button ID="btnExportIFC_KPI" Text="Export IFC KPI" Icon="FolderUp" Hidden="true" OnClick="btnExportIFC_KPI_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid1_Sort" AllowFilters="true" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Job No" Width="120px" />
                        <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" SortField="ProjectControl_JobType" HeaderText="Job Type" Width="120px" />
                        <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" SortField="ProjectControl_JobTitle" HeaderText="Job Title" Width="120px" />
                        <f:RenderField ColumnID="ProjectControl_TDCManager" DataField="ProjectControl_TDCManager" SortField="ProjectControl_TDCManager" HeaderText="TDC Manager" Width="120px" />
                        <f:RenderField ColumnID="Phase" DataField="Phase" SortField="Phase" HeaderText="Phase" Width="120px" />
                        <f:RenderField ColumnID="MC" DataField="MC" SortField="MC" HeaderText="MC" Width="120px" />
                        <f:RenderField ColumnID="ALLS" DataField="ALLS" SortField="ALLS" HeaderText="All" Width="120px" />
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
        <f:Window ID="WindowExport" Title="Export" Hidden="true" IsModal="true" Width="400px" Height="200px" runat="server">
            <Items>
                <f:ContentPanel ID="ContentPanel3" ShowHeader="false" runat="server">
                    <asp:ScriptManager ID="ScriptManager2" runat="server" />
                </f:ContentPanel>
            </Items>
        </f:Window>
    </form>
    <script>
        // The export runs on a server thread; these poll the page's web methods for their progress.
        function pageMethod(name, data, done) {
            var x = new XMLHttpRequest();
            x.open('POST', window.location.pathname + '/' + name, true);
            x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
            x.onload = function () { if (x.status == 200) { done(JSON.parse(x.responseText).d); } };
            x.send(JSON.stringify(data));
        }
        function showProcessBar() {
            var timer = setInterval(function () {
                pageMethod('getUrl', {}, function (url) {
                    if (url) { clearInterval(timer); window.location.href = '../' + encodeURI(url.replace(/\\/g, '/')); }
                });
            }, 1000);
        }
    </script>
</body>
</html>
