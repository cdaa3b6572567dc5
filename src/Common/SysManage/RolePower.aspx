<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RolePower.aspx.cs" Inherits="FineUIPro.Web.common.SysManage.RolePower" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>角色菜单授权</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="RegionPanel1" runat="server" />
        <f:RegionPanel ID="RegionPanel1" ShowBorder="false" runat="server">
            <Regions>
                <f:Region ID="Region3" RegionPosition="Top" ShowHeader="false" ShowBorder="false" runat="server">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:Label ID="lbRoleName" runat="server" />
                                <f:Label ID="lbSystemName" runat="server" />
                                <f:HiddenField ID="lbRoleId" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="提交" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                                <f:Button ID="btnCancel" Text="取消" Icon="ArrowUndo" OnClick="btnCancel_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                </f:Region>
                <f:Region ID="Region1" RegionPosition="Left" Title="角色" Width="220px" ShowHeader="true" runat="server">
                    <Items>
                        <f:Tree ID="tvRole" ShowHeader="false" ShowBorder="false" OnNodeCommand="tvRole_NodeCommand" runat="server" />
                    </Items>
                </f:Region>
                <f:Region ID="Region4" RegionPosition="Left" Title="系统" Width="220px" ShowHeader="true" runat="server">
                    <Items>
                        <f:Tree ID="tvSystem" ShowHeader="false" ShowBorder="false" OnNodeCommand="tvSystem_NodeCommand" runat="server" />
                    </Items>
                </f:Region>
                <f:Region ID="Region2" RegionPosition="Center" Title="菜单与按钮" ShowHeader="true" runat="server">
                    <Items>
                        <f:Tree ID="tvMenu" ShowHeader="false" ShowBorder="false" EnableCheckBox="true" OnNodeCheck="tvMenu_NodeCheck" runat="server" />
                    </Items>
                </f:Region>
            </Regions>
        </f:RegionPanel>
    </form>
</body>
</html>
