<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectUser.aspx.cs" Inherits="FineUIPro.Web.common.ProjectSet.SelectUser" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>选择用户</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Grid1" runat="server" />
        <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true"
            DataKeyNames="UserId" DataIDField="UserId" EnableCheckBoxSelect="true" EnableMultiSelect="true">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:DropDownList ID="drpRole" Label="项目角色" LabelWidth="80px" Width="260px" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RowNumberField />
                <f:RenderField ColumnID="UserCode" DataField="UserCode" HeaderText="编号" Width="80px" />
                <f:RenderField ColumnID="UserName" DataField="UserName" HeaderText="姓名" Width="140px" />
                <f:RenderField ColumnID="Account" DataField="Account" HeaderText="账号" Width="120px" />
                <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="单位" ExpandUnusedSpace="true" />
                <f:RenderField ColumnID="RoleName" DataField="RoleName" HeaderText="角色" Width="140px" />
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
