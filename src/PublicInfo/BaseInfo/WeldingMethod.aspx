<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingMethod.aspx.cs" Inherits="FineUIPro.Web.PublicInfo.BaseInfo.WeldingMethod" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊接方法</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="焊接方法" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="WeldingMethodId" DataIDField="WeldingMethodId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="WeldingMethodCode" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtWeldingMethodCode" runat="server" Label="方法代号" EmptyText="按方法代号查询" LabelAlign="Right" Width="240px" LabelWidth="90px" />
                                <f:TextBox ID="txtWeldingMethodName" runat="server" Label="方法名称" EmptyText="按方法名称查询" LabelAlign="Right" Width="240px" LabelWidth="90px" />
                                <f:Button ID="btnQuery" Text="查询" Icon="SystemSearch" OnClick="btnQuery_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="WeldingMethodCode" DataField="WeldingMethodCode" SortField="WeldingMethodCode" HeaderText="焊接方法代号" Width="150px" />
                        <f:RenderField ColumnID="WeldingMethodName" DataField="WeldingMethodName" SortField="WeldingMethodName" HeaderText="焊接方法名称" Width="200px" />
                        <f:TemplateField ID="tfConsumablesType" ColumnID="ConsumablesType" HeaderText="焊材类型" Width="150px">
                            <ItemTemplate>
                                <asp:Label ID="lblConsumablesType" runat="server" Text='<%# ConvertConsumablesType(Eval("ConsumablesType")) %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="备注" ExpandUnusedSpace="true" />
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
        <f:Window ID="Window1" Title="焊接方法" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="600px" Height="360px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" Icon="Pencil" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" ConfirmText="确定删除选中的记录吗？" OnClick="btnMenuDelete_Click" runat="server" />
                <f:MenuButton ID="btnView" Text="查看" Icon="Find" OnClick="btnView_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
