<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectWelder.aspx.cs" Inherits="FineUIPro.Web.common.ProjectSet.SelectWelder" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>选择焊工</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Grid1" runat="server" />
        <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true"
            DataKeyNames="WED_ID" DataIDField="WED_ID" EnableCheckBoxSelect="true" EnableMultiSelect="true"
            AllowSorting="true" SortField="WED_Code" SortDirection="ASC" OnSort="Grid1_Sort">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:TextBox ID="txtWeldCode" Label="焊工号" LabelWidth="60px" Width="180px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                        <f:TextBox ID="txtWeldName" Label="姓名" LabelWidth="50px" Width="170px" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                        <f:Button ID="btnSearch" Text="查询" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnEdit" Text="提交" Icon="SystemSave" OnClick="btnEdit_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RowNumberField />
                <f:RenderField ColumnID="WED_Code" DataField="WED_Code" SortField="WED_Code" HeaderText="焊工号" Width="140px" />
                <f:RenderField ColumnID="WED_Name" DataField="WED_Name" HeaderText="姓名" ExpandUnusedSpace="true" />
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
