<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TimeSheetReportSelectColumn.aspx.cs" Inherits="FineUIPro.Web.Report.TimeSheetReportSelectColumn" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Select columns</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px">
            <Items>
                <f:CheckBox ID="ckAll" Text="Select all" AutoPostBack="true" OnCheckedChanged="ckAll_CheckedChanged" runat="server" />
                <f:CheckBoxList ID="cblColumn" ColumnNumber="3" runat="server" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:Button ID="btnExport" Text="Export" Icon="FolderUp" OnClick="btnExport_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
