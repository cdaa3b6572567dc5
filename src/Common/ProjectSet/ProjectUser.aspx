<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProjectUser.aspx.cs" Inherits="FineUIPro.Web.common.ProjectSet.ProjectUser" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>项目用户</title>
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
                        <f:Grid ID="Grid1" runat="server" Title="项目用户" ShowHeader="true" ShowBorder="true"
                            DataKeyNames="ProjectUserId" DataIDField="ProjectUserId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                            AllowSorting="true" SortField="UserName" SortDirection="ASC" OnSort="Grid1_Sort"
                            AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                            AllowFilters="true" OnFilterChange="Grid1_FilterChange">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                    <Items>
                                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                        <f:Button ID="btnSelectUser" Text="选择用户" Icon="UserAdd" OnClick="btnSelectUser_Click" runat="server" />
                                        <f:Button ID="btnDelete" Text="删除" Icon="Delete" ConfirmText="确定删除选中的项目用户？" OnClick="btnDelete_Click" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="UserCode" DataField="UserCode" HeaderText="编号" Width="80px" />
                                <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="姓名" Width="140px" EnableFilter="true" />
                                <f:RenderField ColumnID="Account" DataField="Account" HeaderText="账号" Width="120px" />
                                <f:RenderField ColumnID="UnitName" DataField="UnitName" SortField="UnitName" HeaderText="单位" ExpandUnusedSpace="true" EnableFilter="true" />
                                <f:RenderField ColumnID="RoleName" DataField="RoleName" HeaderText="项目角色" Width="140px" />
                                <f:CheckBoxField ColumnID="IsPost" DataField="IsPost" RenderAsStaticField="true" HeaderText="在岗" Width="60px" />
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
        <f:Window ID="Window1" Title="选择用户" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="800px" Height="500px">
        </f:Window>
    </form>
</body>
</html>
