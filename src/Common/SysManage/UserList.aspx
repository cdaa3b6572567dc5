<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserList.aspx.cs" Inherits="FineUIPro.Web.common.SysManage.UserList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>用户信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="用户信息" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="UserId" DataIDField="UserId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="UserCode" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick"
                    OnRowCommand="Grid1_RowCommand" OnFilterChange="Grid1_FilterChange" OnPreRowDataBound="Grid1_PreRowDataBound">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:Button ID="btnNew" Text="新增" Icon="Add" EnablePostBack="false" runat="server" />
                                <f:Button ID="btnEdit" Text="编辑" Icon="Pencil" OnClick="btnEdit_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="删除" Icon="Delete" OnClick="btnDelete_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="编号" Width="80px" />
                        <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="姓名" Width="120px" />
                        <f:RenderField ColumnID="Account" DataField="Account" SortField="Account" HeaderText="账号" Width="120px" />
                        <f:RenderField ColumnID="UnitCode" DataField="UnitCode" HeaderText="单位代码" Width="90px" />
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" SortField="UnitName" HeaderText="单位" Width="180px" />
                        <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="部门" Width="120px" />
                        <f:RenderField ColumnID="RoleName" DataField="RoleName" SortField="RoleName" HeaderText="角色" Width="120px" />
                        <f:RenderField ColumnID="Phone" DataField="Phone" HeaderText="电话" Width="110px" />
                        <f:RenderField ColumnID="Email" DataField="Email" HeaderText="邮箱" ExpandUnusedSpace="true" />
                        <f:CheckBoxField ColumnID="IsPost" DataField="IsPost" RenderAsStaticField="true" HeaderText="在岗" Width="60px" />
                        <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Width="60px" Text="删除" CommandName="Delete" ConfirmText="确定删除当前用户？" />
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
        <f:Window ID="Window1" Title="编辑用户" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="800px" Height="520px">
        </f:Window>
    </form>
</body>
</html>
