<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Email_SendTemplate_List.aspx.cs" Inherits="FineUIPro.Web.Email_Send.Email_SendTemplate_List" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Project control editor information</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="Project control editor information" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="EmailId" DataIDField="EmailId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="EmailParamsID" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowContextMenu="true" ContextMenuID="Menu1">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnAdd" Text="Add" Icon="Add" Hidden="true" OnClick="btnAdd_Click" runat="server" />
                                <f:Button ID="btnEdit" Text="Edit" Icon="Pencil" Hidden="true" OnClick="btnEdit_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="Delete" Icon="Delete" Hidden="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnDelete_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="EmailParamsID" DataField="EmailParamsID" SortField="EmailParamsID" HeaderText="Parameter ID" Width="140px" />
                        <f:RenderField ColumnID="EmailTitle" DataField="EmailTitle" SortField="EmailTitle" HeaderText="Template name" Width="250px" />
                        <f:RenderField ColumnID="EailTiaoJian" DataField="EailTiaoJian" HeaderText="Condition" Width="200px" />
                        <f:RenderField ColumnID="EmailUserYN" DataField="EmailUserYN" HeaderText="Receivers (0 none, 1 users, 2 roles)" Width="120px" />
                        <f:RenderField ColumnID="CreateName" DataField="CreateName" HeaderText="Created by" Width="110px" />
                        <f:RenderField ColumnID="CreateTime" DataField="CreateTime" HeaderText="Created" Width="150px" ExpandUnusedSpace="true" />
                    </Columns>
                    <PageItems>
                        <f:DropDownList ID="DropDownList4" Hidden="true" runat="server" />
                        <f:DatePicker ID="DatePicker2" Hidden="true" runat="server" />
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" Selected="true" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
        <asp:Label ID="Label1" runat="server" Visible="false" />
        <f:Window ID="Window1" Title="Mail template" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="900px" Height="600px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Edit" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
