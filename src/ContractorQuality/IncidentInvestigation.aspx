<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="IncidentInvestigation.aspx.cs" Inherits="FineUIPro.Web.ContractorQuality.IncidentInvestigation" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>承包商质量事件调查</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="承包商质量事件调查" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="PunishmentId" DataIDField="PunishmentId" EnableCheckBoxSelect="true"
                    AllowSorting="true" SortField="CreateDate" SortDirection="DESC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowContextMenu="true" ContextMenuID="Menu1">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:HiddenField ID="hdID" runat="server" />
                                <f:RadioButtonList ID="rblState" Width="320px" AutoPostBack="true" OnSelectedIndexChanged="rblState_SelectedIndexChanged" runat="server">
                                    <f:RadioItem Text="全部" Value="0" Selected="true" />
                                    <f:RadioItem Text="待办" Value="1" />
                                    <f:RadioItem Text="已办" Value="2" />
                                    <f:RadioItem Text="我发起的" Value="3" />
                                </f:RadioButtonList>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新增" Icon="Add" Hidden="true" runat="server" />
                                <f:Button ID="btnEdit" Text="编辑" Icon="Pencil" OnClick="btnEdit_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="删除" Icon="Delete" Hidden="true" OnClick="btnDelete_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="PunishDate" DataField="PunishDate" SortField="PunishDate" HeaderText="发现日期" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="Description" DataField="Description" HeaderText="质量事件描述" Width="300px" />
                        <f:RenderField ColumnID="CreateName" DataField="CreateName" SortField="CreateName" HeaderText="发起人" Width="110px" />
                        <f:RenderField ColumnID="CreateDate" DataField="CreateDate" SortField="CreateDate" HeaderText="发起日期" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:TemplateField ColumnID="Audit" HeaderText="当前办理人" Width="130px">
                            <ItemTemplate>
                                <asp:Label ID="lbAudit" runat="server" Text='<%# ConvertAudit(Eval("PunishmentId")) %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:TemplateField ColumnID="State" HeaderText="状态" Width="90px">
                            <ItemTemplate>
                                <asp:Label ID="lbState" runat="server" Text='<%# ConvertState(Eval("PunishmentId")) %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="States" DataField="States" HeaderText="流程" Width="60px" ExpandUnusedSpace="true" />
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
        <asp:Label ID="lblNumber" runat="server" Visible="false" />
        <asp:Label ID="Label1" runat="server" Visible="false" />
        <asp:Label ID="Label2" runat="server" Visible="false" />
        <f:Window ID="Window1" Title="承包商质量事件" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="1000px" Height="600px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" Icon="Pencil" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="确定删除选中的记录？" OnClick="btnMenuDelete_Click" runat="server" />
                <f:MenuButton ID="btnMenuView" Text="查看" Icon="Zoom" EnablePostBack="true" OnClick="btnMenuView_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
