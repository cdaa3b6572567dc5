<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UpdatePassword.aspx.cs" Inherits="FineUIPro.Web.common.SysManage.UpdatePassword" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>修改密码</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="修改密码" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="UserId" DataIDField="UserId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="UserName" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" OnFilterChange="Grid1_FilterChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:Button ID="btnEdit" Text="修改密码" Icon="Key" OnClick="btnEdit_Click" runat="server" />
                                <f:Button ID="btnRefresh" Text="重置密码" Icon="ArrowRefresh" ConfirmText="确定把选中用户的密码重置为初始密码？" OnClick="btnRefresh_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="UserCode" DataField="UserCode" SortField="UserCode" HeaderText="编号" Width="80px" />
                        <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="姓名" Width="140px" />
                        <f:RenderField ColumnID="Account" DataField="Account" SortField="Account" HeaderText="账号" Width="140px" />
                        <f:RenderField ColumnID="RoleName" DataField="RoleName" HeaderText="角色" Width="140px" />
                        <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="单位" ExpandUnusedSpace="true" />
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
        <f:Window ID="Window1" Title="修改密码" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="500px" Height="320px">
        </f:Window>
    </form>
</body>
</html>
