<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipingClass.aspx.cs" Inherits="FineUIPro.Web.PublicInfo.BaseInfo.PipingClass" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>管道等级</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="管道等级" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="PipingClassId" DataIDField="PipingClassId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="PipingClassCode" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick" OnRowCommand="Grid1_RowCommand">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtPipingClassCode" runat="server" Label="等级代号" EmptyText="按等级代号查询" LabelAlign="Right" Width="240px" LabelWidth="90px" />
                                <f:TextBox ID="txtPipingClassName" runat="server" Label="等级名称" EmptyText="按等级名称查询" LabelAlign="Right" Width="240px" LabelWidth="90px" />
                                <f:Button ID="btnQuery" Text="查询" Icon="SystemSearch" OnClick="btnQuery_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="PipingClassCode" DataField="PipingClassCode" SortField="PipingClassCode" HeaderText="管道等级代号" Width="150px" />
                        <f:RenderField ColumnID="PipingClassName" DataField="PipingClassName" SortField="PipingClassName" HeaderText="管道等级名称" Width="200px" />
                        <f:RenderField ColumnID="PNO" DataField="PNO" SortField="PNO" HeaderText="PNO" Width="100px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="备注" ExpandUnusedSpace="true" />
                        <f:LinkButtonField ID="btnConditionalSettings" ColumnID="ConditionalSettings" HeaderText="条件设置" Text="条件设置" CommandName="ConditionalSettings" Width="100px" />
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
        <f:Window ID="Window1" Title="管道等级" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="600px" Height="360px">
        </f:Window>
        <f:Window ID="Window2" Title="条件设置" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" Width="1000px" Height="560px">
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
