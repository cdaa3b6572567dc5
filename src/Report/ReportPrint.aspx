<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReportPrint.aspx.cs" Inherits="FineUIPro.Web.Report.ReportPrint" %>

<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Report Print</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="ContentPanel1" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <f:ContentPanel ID="ContentPanel1" runat="server" ShowHeader="false" ShowBorder="false">
            <rsweb:ReportViewer ID="ReportViewer1" runat="server" Width="100%" ProcessingMode="Local" />
            <asp:SqlDataSource ID="SqlDataSource1" runat="server" />
        </f:ContentPanel>
    </form>
</body>
</html>
