<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RolesReport.aspx.cs" Inherits="FineUIPro.Web.Report.RolesReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Roles Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="TabStrip1" runat="server" />
        <f:TabStrip ID="TabStrip1" runat="server" ShowBorder="true" ActiveTabIndex="0" AutoPostBack="true" OnTabIndexChanged="TabStrip1_TabIndexChanged">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:TextBox ID="txtJobNo" EmptyText="Job No" Width="150px" runat="server" />
                        <f:TextBox ID="txtProjectManger" EmptyText="Project Manager" Width="150px" runat="server" />
                        <f:Button ID="btnSearch" Text="Search" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnExport" Text="Export" Icon="FolderUp" Hidden="true" OnClick="btnExport_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Tabs>
                <f:Tab ID="Tab1" Title="Overview" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid1_Sort"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Job No" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" SortField="ProjectControl_JobType" HeaderText="Job Type" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" SortField="ProjectControl_JobTitle" HeaderText="Job Title" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" SortField="ProjectControl_JobStatus" HeaderText="Job Status" Width="120px" />
                                <f:RenderField ColumnID="ProjectManager" DataField="ProjectManager" SortField="ProjectManager" HeaderText="Project Manager" Width="120px" />
                                <f:RenderField ColumnID="PM_General_Priority" DataField="PM_General_Priority" SortField="PM_General_Priority" HeaderText="Priority" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab2" Title="Process/Piping" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid2" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid2_Sort"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid2_PageIndexChange">
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Job No" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" SortField="ProjectControl_JobType" HeaderText="Job Type" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" SortField="ProjectControl_JobTitle" HeaderText="Job Title" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" SortField="ProjectControl_JobStatus" HeaderText="Job Status" Width="120px" />
                                <f:RenderField ColumnID="ProjectManager" DataField="ProjectManager" SortField="ProjectManager" HeaderText="Project Manager" Width="120px" />
                                <f:RenderField ColumnID="PM_General_Priority" DataField="PM_General_Priority" SortField="PM_General_Priority" HeaderText="Priority" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab3" Title="Civil/Architecture" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid3" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid3_Sort"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid3_PageIndexChange">
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Job No" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" SortField="ProjectControl_JobType" HeaderText="Job Type" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" SortField="ProjectControl_JobTitle" HeaderText="Job Title" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" SortField="ProjectControl_JobStatus" HeaderText="Job Status" Width="120px" />
                                <f:RenderField ColumnID="ProjectManager" DataField="ProjectManager" SortField="ProjectManager" HeaderText="Project Manager" Width="120px" />
                                <f:RenderField ColumnID="PM_General_Priority" DataField="PM_General_Priority" SortField="PM_General_Priority" HeaderText="Priority" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab4" Title="Electrical/Instrument" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid4" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid4_Sort"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid4_PageIndexChange">
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Job No" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" SortField="ProjectControl_JobType" HeaderText="Job Type" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" SortField="ProjectControl_JobTitle" HeaderText="Job Title" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" SortField="ProjectControl_JobStatus" HeaderText="Job Status" Width="120px" />
                                <f:RenderField ColumnID="ProjectManager" DataField="ProjectManager" SortField="ProjectManager" HeaderText="Project Manager" Width="120px" />
                                <f:RenderField ColumnID="PM_General_Priority" DataField="PM_General_Priority" SortField="PM_General_Priority" HeaderText="Priority" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab5" Title="Others" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid5" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid5_Sort"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid5_PageIndexChange">
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="ProjectControl_JobNo" DataField="ProjectControl_JobNo" SortField="ProjectControl_JobNo" HeaderText="Job No" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobType" DataField="ProjectControl_JobType" SortField="ProjectControl_JobType" HeaderText="Job Type" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobTitle" DataField="ProjectControl_JobTitle" SortField="ProjectControl_JobTitle" HeaderText="Job Title" Width="120px" />
                                <f:RenderField ColumnID="ProjectControl_JobStatus" DataField="ProjectControl_JobStatus" SortField="ProjectControl_JobStatus" HeaderText="Job Status" Width="120px" />
                                <f:RenderField ColumnID="ProjectManager" DataField="ProjectManager" SortField="ProjectManager" HeaderText="Project Manager" Width="120px" />
                                <f:RenderField ColumnID="PM_General_Priority" DataField="PM_General_Priority" SortField="PM_General_Priority" HeaderText="Priority" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
            </Tabs>
        </f:TabStrip>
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
