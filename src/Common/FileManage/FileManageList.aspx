<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FileManageList.aspx.cs" Inherits="FineUIPro.Web.common.FileManage.FileManageList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>文件管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="文件管理" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="FileId" DataIDField="FileId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="FileCode" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick"
                    OnRowCommand="Grid1_RowCommand" OnFilterChange="Grid1_FilterChange">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:DropDownList ID="DrpTemplateType" Label="新建类型" LabelWidth="70px" Width="220px" runat="server">
                                    <f:ListItem Text="- 请选择 -" Value="0" />
                                    <f:ListItem Text="Word 文档" Value="1" />
                                    <f:ListItem Text="Excel 表格" Value="2" />
                                </f:DropDownList>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新建" Icon="Add" OnClick="btnNew_Click" runat="server" />
                                <f:Button ID="btnEdit" Text="编辑" Icon="Pencil" OnClick="btnEdit_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="删除" Icon="Delete" OnClick="btnDelete_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="FileCode" DataField="FileCode" SortField="FileCode" HeaderText="文件编号" Width="120px" />
                        <f:RenderField ColumnID="FileName" DataField="FileName" HeaderText="文件名称" Width="220px" />
                        <f:RenderField ColumnID="FileType" DataField="FileType" HeaderText="类别" Width="120px" />
                        <f:TemplateField ColumnID="FileSize" HeaderText="大小" Width="90px">
                            <ItemTemplate>
                                <asp:Label ID="Label1" runat="server" Text='<%# ConvertSize(Eval("FileSize")) %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="FileCreate" DataField="FileCreate" HeaderText="创建人" Width="90px" />
                        <f:RenderField ColumnID="FileDate" DataField="FileDate" HeaderText="日期" Renderer="Date" RendererArgument="yyyy-MM-dd" ExpandUnusedSpace="true" />
                        <f:TemplateField ColumnID="Read" HeaderText="下载" Width="60px">
                            <ItemTemplate>
                                <asp:Label ID="Label2" runat="server" Text='<%# "<a href=\"../FileManager/Read.aspx?docid=" + Eval("FileId") + "\">下载</a>" %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:LinkButtonField ColumnID="Delete" HeaderText="删除" Width="60px" Text="删除" CommandName="Delete" ConfirmText="确定删除此文件？" />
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
                        <f:DropDownList ID="DropDownList2" Hidden="true" runat="server" />
                        <f:DropDownList ID="DropDowsnList1" Hidden="true" runat="server" />
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="编辑文档" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="1000px" Height="640px">
        </f:Window>
    </form>
</body>
</html>
