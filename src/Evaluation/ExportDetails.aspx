<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ExportDetails.aspx.cs" Inherits="FineUIPro.Web.Evaluation.ExportDetails" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ExportDetails</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
<f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
<Items>
<f:Grid ID="Grid1" runat="server" OnPageIndexChange="Grid1_PageIndexChange" AllowPaging="true" PageSize="15" OnSort="Grid1_Sort" AllowSorting="true" OnRowDataBound="Grid1_RowDataBound" ShowHeader="false" EnableColumnLines="true">
<Toolbars>
<f:Toolbar ID="Toolbar2" runat="server"><Items>
<f:TextBox ID="txtFo" runat="server" />
<f:Button ID="btnSearch" Text="Search" runat="server" OnClick="btnSearch_Click" />
<f:ToolbarFill ID="ToolbarFill1" runat="server" />
<f:DatePicker ID="StartTime" runat="server" />
<f:Label ID="lblto" runat="server" />
<f:DatePicker ID="EndTime" runat="server" />
<f:Button ID="btnExport" Text="Export" runat="server" OnClick="btnExport_Click" />
<f:Button ID="btnPrint" Text="Print" runat="server" OnClick="btnPrint_Click" />
</Items></f:Toolbar>
</Toolbars>
<Columns>

</Columns>
<PageItems>
<f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
<f:ToolbarText ID="ToolbarText1" runat="server" />
<f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
<f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" />
</f:DropDownList>
</PageItems>
</f:Grid>
</Items>
</f:Panel>
<f:Window ID="Window2" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="900px" Height="600px" Target="Top" />
    </form>
</body>
</html>
