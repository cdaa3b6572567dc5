<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="InStorage.aspx.cs" Inherits="FineUIPro.Web.HJGL.Match.InStorage" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>InStorage</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="InStorageId" DataIDField="InStorageId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="InStorageId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:TextBox ID="txtInStorageCode" Label="进料单号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtUnitName" Label="单位" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnNew" Text="新增" OnClick="btnNew_Click" runat="server" />
                        <f:Button ID="btnOut" Text="导出" OnClick="btnOut_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="InStorageId" DataField="InStorageId" SortField="InStorageId" HeaderText="InStorageId" Width="110px" Hidden="true" />
                <f:RenderField ColumnID="InStorageCode" DataField="InStorageCode" SortField="InStorageCode" HeaderText="InStorageCode" Width="110px" />
                <f:RenderField ColumnID="InTime" DataField="InTime" SortField="InTime" HeaderText="InTime" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                <f:RenderField ColumnID="UnitName" DataField="UnitName" SortField="UnitName" HeaderText="UnitName" Width="110px" />
                <f:RenderField ColumnID="StateName" DataField="StateName" SortField="StateName" HeaderText="StateName" Width="110px" />
                <f:TemplateField ColumnID="tflblNumber" HeaderText="lblNumber" Width="100px">
                    <ItemTemplate>
                        <asp:Label ID="lblNumber" runat="server" />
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
        <f:Window ID="Window1" Title="编辑" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" OnClose="Window1_Close" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
