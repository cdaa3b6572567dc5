<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProjectUnit.aspx.cs" Inherits="FineUIPro.Web.common.ProjectSet.ProjectUnit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>项目单位</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Region">
            <Items>
                <f:Panel ID="panelLeftRegion" RegionPosition="Left" Title="项目" Width="260px" ShowHeader="true" ShowBorder="true" Layout="Fit" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="drpProjectId" Label="项目" LabelWidth="50px" AutoPostBack="true" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Tree ID="tvProject" ShowHeader="false" ShowBorder="false" OnNodeCommand="tvProject_NodeCommand" runat="server" />
                    </Items>
                </f:Panel>
                <f:Panel ID="panelCenterRegion" RegionPosition="Center" ShowHeader="false" ShowBorder="false" Layout="Fit" runat="server">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" Title="项目单位" ShowHeader="true" ShowBorder="true"
                            DataKeyNames="ProjectUnitId" DataIDField="ProjectUnitId"
                            AllowSorting="true" SortField="UnitCode" SortDirection="ASC" OnSort="Grid1_Sort"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                            EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" AllowFilters="true" OnFilterChange="Grid1_FilterChange">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                    <Items>
                                        <f:ToolbarText ID="ToolbarText2" Text="双击一行编辑单位的组织机构和班组" runat="server" />
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnSelectUnit" Text="选择单位" Icon="Add" OnClick="btnSelectUnit_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="UnitCode" DataField="UnitCode" SortField="UnitCode" HeaderText="单位代码" Width="120px" EnableFilter="true" />
                                <f:RenderField ColumnID="UnitName" DataField="UnitName" SortField="UnitName" HeaderText="单位名称" ExpandUnusedSpace="true" EnableFilter="true" />
                                <f:RenderField ColumnID="UnitType" DataField="UnitType" HeaderText="单位类型" Width="90px" />
                                <f:RenderField ColumnID="InTime" DataField="InTime" HeaderText="进场日期" Width="110px" Renderer="Date" FieldType="Date" />
                                <f:RenderField ColumnID="OutTime" DataField="OutTime" HeaderText="出场日期" Width="110px" Renderer="Date" FieldType="Date" />
                            </Columns>
                            <PageItems>
                                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                                <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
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
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="选择单位" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="800px" Height="500px">
        </f:Window>
        <f:Window ID="Window2" Title="组织机构" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true"
            CloseAction="Hide" Width="1000px" Height="600px">
        </f:Window>
    </form>
</body>
</html>
