<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EMaterialRegist.aspx.cs" Inherits="FineUIPro.Web.HJGL.MaterialManage.EMaterialRegist" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>EMaterialRegist</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="EMaterialRegistId" DataIDField="EMaterialRegistId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="EMaterialRegistId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnRowDoubleClick="Grid1_RowDoubleClick" EnableRowDoubleClickEvent="true" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnNew" Text="新增" OnClick="btnNew_Click" runat="server" />
                        <f:Button ID="btnEdit" Text="编辑" runat="server" />
                        <f:Button ID="btnDelete" Text="删除" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="EMaterialRegistId" DataField="EMaterialRegistId" SortField="EMaterialRegistId" HeaderText="EMaterialRegistId" Width="110px" Hidden="true" />
                <f:RenderField ColumnID="EMaterialRegistCode" DataField="EMaterialRegistCode" SortField="EMaterialRegistCode" HeaderText="EMaterialRegistCode" Width="110px" />
                <f:RenderField ColumnID="EMaterialRegistDate" DataField="EMaterialRegistDate" SortField="EMaterialRegistDate" HeaderText="EMaterialRegistDate" Width="110px" />
                <f:RenderField ColumnID="DeliveryMan" DataField="DeliveryMan" SortField="DeliveryMan" HeaderText="DeliveryMan" Width="110px" />
                <f:RenderField ColumnID="UnitName" DataField="UnitName" SortField="UnitName" HeaderText="UnitName" Width="110px" />
                <f:RenderField ColumnID="CompileDate" DataField="CompileDate" SortField="CompileDate" HeaderText="CompileDate" Width="110px" />
                <f:RenderField ColumnID="CompileManName" DataField="CompileManName" SortField="CompileManName" HeaderText="CompileManName" Width="110px" />
                <f:RenderField ColumnID="ProjectId" DataField="ProjectId" SortField="ProjectId" HeaderText="ProjectId" Width="110px" Hidden="true" />
                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" SortField="ProjectName" HeaderText="ProjectName" Width="110px" />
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
        <f:Toolbar ID="Toolbar1" runat="server">
            <Items>
                <f:TextBox ID="txtEMaterialRegistCode" Label="编号" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                <f:DatePicker ID="txtStartTime" Label="开始日期" runat="server" />
                <f:DatePicker ID="txtEndTime" Label="结束日期" runat="server" />
            </Items>
        </f:Toolbar>
        <f:Window ID="WindowEdit" Title="编辑" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
