<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectUserToEMail.aspx.cs" Inherits="FineUIPro.Web.SysManage.SelectUserToEMail" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Select users</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
            <Items>
                <f:Panel ID="panelCenterRegion" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit">
                    <Items>
                        <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true"
                            DataKeyNames="UserId" DataIDField="UserId" EnableCheckBoxSelect="true" EnableMultiSelect="true">
                            <Toolbars>
                                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                                    <Items>
                                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                                    </Items>
                                </f:Toolbar>
                            </Toolbars>
                            <Columns>
                                <f:RowNumberField />
                                <f:RenderField ColumnID="UserName" DataField="UserName" HeaderText="User" Width="140px" />
                                <f:RenderField ColumnID="RoleName" DataField="RoleName" HeaderText="Role" Width="140px" />
                                <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="Department" Width="140px" />
                                <f:RenderField ColumnID="Email" DataField="Email" HeaderText="E-mail" ExpandUnusedSpace="true" />
                                <f:CheckBoxField ColumnID="IsLeader" HeaderText="Leader" Width="70px" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
