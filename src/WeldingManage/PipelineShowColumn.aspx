<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PipelineShowColumn.aspx.cs" Inherits="FineUIPro.Web.WeldingManage.PipelineShowColumn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>显示列</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px">
            <Items>
                <f:CheckBox ID="ckAll" Text="全选" AutoPostBack="true" OnCheckedChanged="ckAll_CheckedChanged" runat="server" />
                <f:Label ID="Label1" Text="选择管线列表显示的列：" runat="server" />
                <f:CheckBoxList ID="cblColumn" ColumnNumber="3" DataTextField="Text" DataValueField="Value" runat="server" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
