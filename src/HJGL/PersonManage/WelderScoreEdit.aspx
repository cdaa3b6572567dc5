<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WelderScoreEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.PersonManage.WelderScoreEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>WelderScoreEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="WelderScoreId" DataIDField="WelderScoreId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="WelderScoreId" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" OnFilterChange="Grid1_FilterChange" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:Label ID="lbWelder" Label="焊工" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                        <f:TextBox ID="txtProjectS" Label="工程名称" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                        <f:TextBox ID="txtUnitS" Label="单位" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RenderField ColumnID="WelderScoreId" DataField="WelderScoreId" SortField="WelderScoreId" HeaderText="WelderScoreId" Width="110px" />
                <f:RenderField ColumnID="WED_Name" DataField="WED_Name" SortField="WED_Name" HeaderText="焊工姓名" Width="110px" />
                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" SortField="ProjectName" HeaderText="ProjectName" Width="110px" />
                <f:RenderField ColumnID="UnitName" DataField="UnitName" SortField="UnitName" HeaderText="UnitName" Width="110px" />
                <f:RenderField ColumnID="TotalJot" DataField="TotalJot" SortField="TotalJot" HeaderText="TotalJot" Width="110px" />
                <f:RenderField ColumnID="QualifiedJot" DataField="QualifiedJot" SortField="QualifiedJot" HeaderText="QualifiedJot" Width="110px" />
                <f:RenderField ColumnID="WeldRange" DataField="WeldRange" SortField="WeldRange" HeaderText="WeldRange" Width="110px" />
                <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="110px" />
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
        <f:SimpleForm ID="SimpleForm1" runat="server" />
        <f:HiddenField ID="hfFormID" runat="server" />
        <f:TextBox ID="txtProjectName" Label="工程名称" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
        <f:TextBox ID="txtUnitName" Label="单位" OnTextChanged="TextBox_TextChanged" AutoPostBack="true" runat="server" />
        <f:NumberBox ID="txtTotalJot" Label="焊口总数" runat="server" />
        <f:NumberBox ID="txtQualifiedJot" Label="合格焊口数" runat="server" />
        <f:TextArea ID="txtWeldRange" Label="焊接范围" runat="server" />
        <f:TextArea ID="txtRemark" Label="备注" runat="server" />
        <f:Toolbar ID="Toolbar1" runat="server">
            <Items>
                <f:Button ID="btnNew" Text="新增" runat="server" />
                <f:Button ID="btnDelete" Text="删除" OnClick="btnDelete_Click" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
            </Items>
        </f:Toolbar>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="编辑" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="删除" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
