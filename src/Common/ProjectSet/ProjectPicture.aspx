<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProjectPicture.aspx.cs" Inherits="FineUIPro.Web.common.ProjectSet.ProjectPicture" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Project Picture</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="项目图片" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="ProjectPictureId" DataIDField="ProjectPictureId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowSorting="true" SortField="ProjectPictureCode" SortDirection="ASC" OnSort="Grid1_Sort"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="ProjectPictureCode" DataField="ProjectPictureCode" SortField="ProjectPictureCode" HeaderText="编号" Width="120px" />
                        <f:RenderField ColumnID="ProjectPictureName" DataField="ProjectPictureName" HeaderText="名称" Width="200px" />
                        <f:RenderField ColumnID="CreateDate" DataField="CreateDate" HeaderText="日期" Width="110px" Renderer="Date" FieldType="Date" />
                        <f:TemplateField ColumnID="IsShow" HeaderText="首页显示" Width="90px">
                            <ItemTemplate>
                                <asp:Label ID="lbIsShow" runat="server" Text='<%# ConvertIsShow(Eval("IsShow")) %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:ImageField ColumnID="AttachUrl" DataImageUrlField="AttachUrl" HeaderText="图片" ImageWidth="60px" ImageHeight="40px" Width="90px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" ExpandUnusedSpace="true" />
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
        <f:Window ID="Window1" Title="项目图片" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="700px" Height="480px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" Icon="Pencil" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" ConfirmText="确定删除选中的图片？" OnClick="btnMenuDelete_Click" runat="server" />
                <f:MenuButton ID="btnView" Text="查看" Icon="Find" OnClick="btnView_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
