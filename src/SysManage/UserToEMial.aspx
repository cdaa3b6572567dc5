<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserToEMial.aspx.cs" Inherits="FineUIPro.Web.SysManage.UserToEMial" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Set up evaluation users information</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="Evaluation users" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="UserToEmailId" DataIDField="UserToEmailId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="UserName" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:Button ID="btnSelect" Text="Select users" Icon="UserAdd" Hidden="true" OnClick="btnSelect_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="Delete" Icon="Delete" ConfirmText="Delete the selected rows?" OnClick="btnDelete_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="UserName" DataField="UserName" SortField="UserName" HeaderText="User" Width="140px" />
                        <f:RenderField ColumnID="RoleName" DataField="RoleName" HeaderText="Role" Width="140px" />
                        <f:RenderField ColumnID="DepartName" DataField="DepartName" HeaderText="Department" Width="140px" />
                        <f:RenderField ColumnID="Email" DataField="Email" HeaderText="E-mail" ExpandUnusedSpace="true" />
                        <f:CheckBoxField ColumnID="IsLeader" DataField="IsLeader" RenderAsStaticField="true" HeaderText="Leader" Width="70px" />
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
        <f:Window ID="Window1" Title="Select users" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="800px" Height="500px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuDelete" Text="Delete" Icon="Delete" ConfirmText="Delete the selected rows?" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
