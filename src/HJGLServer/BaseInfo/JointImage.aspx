<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="JointImage.aspx.cs" Inherits="FineUIPro.Web.HJGLServer.BaseInfo.JointImage" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>焊接接头简图</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="焊接接头简图" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="JointImageId" DataIDField="JointImageId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" SortField="JointImageName" SortDirection="ASC" OnSort="Grid1_Sort" OnFilterChange="Grid1_FilterChange"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtJointImageName" Label="名称" LabelWidth="60px" Width="240px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="新增" Icon="Add" OnClick="btnNew_Click" runat="server" />

                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="55px">
                            <ItemTemplate>
                                <asp:Label ID="lblNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="JointImageName" DataField="JointImageName" SortField="JointImageName" HeaderText="简图名称" Width="220px" />
                        <f:TemplateField ColumnID="AttachUrl" HeaderText="简图" Width="90px">
                            <ItemTemplate>
                                <f:LinkButton ID="UploadAttach" Text="查看" OnClick="btnAttachUrl_Click" runat="server" />
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:TemplateField ColumnID="Item" HeaderText="焊接参数" Width="90px">
                            <ItemTemplate>
                                <asp:LinkButton ID="lbtnItem" Text="明细" OnClick="lbtnItem_Click" runat="server"></asp:LinkButton>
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
        <f:Window ID="Window1" Title="焊接接头简图" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" CloseAction="HidePostBack" IsModal="true"
            Width="700px" Height="360px">
        </f:Window>
        <f:Window ID="Window2" Title="简图附件" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true"
            Width="700px" Height="500px">
        </f:Window>
        <f:Window ID="Window3" Title="焊接接头简图明细" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true"
            Width="1000px" Height="560px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" Icon="Pencil" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" Icon="Delete" ConfirmText="确定删除选中的记录？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
