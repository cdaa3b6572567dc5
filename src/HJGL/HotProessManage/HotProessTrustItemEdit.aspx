<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HotProessTrustItemEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.HotProessManage.HotProessTrustItemEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>选择焊口</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar1" runat="server">
                    <Items>
                        <f:TextBox ID="txtIsoNo" Label="管线号" AutoPostBack="true" OnTextChanged="TextBox_TextChanged" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnAccept" Text="确定" OnClick="btnAccept_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="RowId" DataIDField="RowId" EnableCheckBoxSelect="true" EnableMultiSelect="true" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="160px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="120px" />
                        <f:RenderField ColumnID="ProessTypes" DataField="ProessTypes" HeaderText="热处理类型" Width="240px" />
                    </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
