<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SelectUnit.aspx.cs" Inherits="FineUIPro.Web.common.ProjectSet.SelectUnit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>选择单位</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Grid1" runat="server" />
        <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true"
            DataKeyNames="UnitId" DataIDField="UnitId" EnableCheckBoxSelect="true" EnableMultiSelect="true">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                    <Items>
                        <f:DropDownList ID="drpUnitType" Label="单位类型" LabelWidth="80px" Width="240px" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="关闭" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Columns>
                <f:RowNumberField />
                <f:RenderField ColumnID="UnitCode" DataField="UnitCode" HeaderText="单位代码" Width="140px" />
                <f:RenderField ColumnID="UnitName" DataField="UnitName" HeaderText="单位名称" ExpandUnusedSpace="true" />
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
