<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProcedureImageList.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingManage.ProcedureImageList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ProcedureImageList</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:TextBox ID="txtImageContent" Label="图片说明" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:Button ID="btnNew" Text="新增" OnClick="btnNew_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="ImageId" DataIDField="ImageId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="ImageId" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="ImageId" DataField="ImageId" SortField="ImageId" HeaderText="ImageId" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="ImageContent" DataField="ImageContent" SortField="ImageContent" HeaderText="图片说明" Width="110px" />
                        <f:RenderField ColumnID="AttachUrl" DataField="AttachUrl" SortField="AttachUrl" HeaderText="附件" Width="110px" />
                        <f:RenderField ColumnID="WME_ID" DataField="WME_ID" SortField="WME_ID" HeaderText="WME_ID" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" SortField="Thickness" HeaderText="厚度" Width="110px" />
                        <f:RenderField ColumnID="JOTY_ID" DataField="JOTY_ID" SortField="JOTY_ID" HeaderText="JOTY_ID" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="JST_ID" DataField="JST_ID" SortField="JST_ID" HeaderText="JST_ID" Hidden="true" Width="110px" />
                        <f:RenderField ColumnID="WME_Name" DataField="WME_Name" SortField="WME_Name" HeaderText="焊接方法" Width="110px" />
                        <f:RenderField ColumnID="JOTY_Name" DataField="JOTY_Name" SortField="JOTY_Name" HeaderText="焊缝类型" Width="110px" />
                        <f:RenderField ColumnID="JST_Name" DataField="JST_Name" SortField="JST_Name" HeaderText="坡口类型" Width="110px" />
                        <f:TemplateField ColumnID="tflbtnUrl" HeaderText="lbtnUrl" Width="100px">
                            <ItemTemplate>
                                <asp:LinkButton ID="lbtnUrl" runat="server" />
                            </ItemTemplate>
                        </f:TemplateField>
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" Text="每页记录数：" runat="server" />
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
        <f:Window ID="WindowEdit" Title="WindowEdit" Hidden="true" EnableIFrame="true" EnableMaximize="true" Target="Parent" EnableResize="true" IsModal="true" Width="1000px" Height="620px" runat="server">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" ConfirmText="确定删除选中的记录？" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
