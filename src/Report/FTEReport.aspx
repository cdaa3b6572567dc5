<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FTEReport.aspx.cs" Inherits="FineUIPro.Web.Report.FTEReport" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>FTE Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="TabStrip1" runat="server" />
        <f:TabStrip ID="TabStrip1" runat="server" ShowBorder="true" ActiveTabIndex="0" AutoPostBack="true" OnTabIndexChanged="TabStrip1_TabIndexChanged">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnExport" Text="Export" Icon="FolderUp" Hidden="true" OnClick="btnExport_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Tabs>
                <f:Tab ID="Tab1" Title="CTE Overall FTE" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid1_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="DepartName" DataField="DepartName" SortField="DepartName" HeaderText="Department" Width="120px" />
                                <f:RenderField ColumnID="StaffNum" DataField="StaffNum" SortField="StaffNum" HeaderText="Staff" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab2" Title="FTE 2" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid2" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid2_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid2_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab3" Title="FTE 3" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid3" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid3_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid3_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab4" Title="FTE 4" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid4" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid4_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid4_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab5" Title="FTE 5" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid5" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid5_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid5_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab6" Title="FTE 6" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid6" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid6_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid6_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab7" Title="FTE 7" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid7" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid7_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid7_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab8" Title="FTE 8" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid8" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid8_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid8_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab9" Title="FTE 9" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid9" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid9_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid9_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab10" Title="FTE 10" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid10" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid10_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid10_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab11" Title="FTE 11" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid11" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid11_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid11_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab12" Title="FTE 12" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid12" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid12_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid12_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab13" Title="FTE 13" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid13" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid13_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid13_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab14" Title="FTE 14" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid14" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid14_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid14_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
                <f:Tab ID="Tab15" Title="FTE 15" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid15" runat="server" ShowHeader="false" ShowBorder="true" BoxFlex="1" EnableColumnLines="true" AllowSorting="true" OnSort="Grid15_Sort" OnRowDataBound="Grid_RowDataBound"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid15_PageIndexChange">
                            <Columns>
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="Name" Width="120px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Tab>
            </Tabs>
        </f:TabStrip>
    </form>
</body>
</html>
