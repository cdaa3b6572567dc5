<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MaterialSet.aspx.cs" Inherits="FineUIPro.Web.HJGL.Match.MaterialSet" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>MaterialSet</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="MaterialId" DataIDField="MaterialId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="MaterialId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:TextBox ID="txtCode" Label="代码" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtName" Label="名称" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnNew" Text="新增" OnClick="btnNew_Click" runat="server" />
                        <f:Button ID="btnOut" Text="导出" OnClick="btnOut_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="MaterialId" DataField="MaterialId" SortField="MaterialId" HeaderText="MaterialId" Width="110px" Hidden="true" />
                <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" Width="110px" Hidden="true" />
                <f:RenderField ColumnID="Code" DataField="Code" SortField="Code" HeaderText="Code" Width="110px" />
                <f:RenderField ColumnID="Name" DataField="Name" SortField="Name" HeaderText="Name" Width="110px" />
                <f:RenderField ColumnID="Standard" DataField="Standard" SortField="Standard" HeaderText="Standard" Width="110px" />
                <f:RenderField ColumnID="UNIT" DataField="UNIT" SortField="UNIT" HeaderText="UNIT" Width="110px" />
                <f:RenderField ColumnID="SteelName" DataField="SteelName" SortField="SteelName" HeaderText="SteelName" Width="110px" />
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
