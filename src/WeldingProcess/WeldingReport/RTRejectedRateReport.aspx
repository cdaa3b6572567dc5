<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RTRejectedRateReport.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingReport.RTRejectedRateReport" %>
<%@ Register Assembly="System.Web.DataVisualization" Namespace="System.Web.UI.DataVisualization.Charting" TagPrefix="asp" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RTRejectedRateReport</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:DropDownList ID="drpUnitId" runat="server" Label="UnitId" EnableMultiSelect="true" />
                <f:DatePicker ID="txtStarTime" runat="server" Label="StarTime" OnTextChanged="txtStarTime_TextChanged" AutoPostBack="true" />
                <f:Label ID="Label1" runat="server" Label="至" />
                <f:DatePicker ID="txtEndTime" runat="server" Label="EndTime" />
                <f:DropDownList ID="drpChartType" runat="server" Label="ChartType"><f:ListItem Text="柱状图" Value="Column" Selected="true" /><f:ListItem Text="折线图" Value="Line" /><f:ListItem Text="条形图" Value="Bar" /><f:ListItem Text="饼图" Value="Pie" /></f:DropDownList>
                <f:CheckBox ID="ckb" runat="server" Label="" />
                <f:Button ID="btnSure" runat="server" Text="Sure" OnClick="btnSure_Click" />
            </Items>
        </f:Panel>
        <table id="Table8" runat="server"></table>
        <asp:GridView ID="gvRtRepairRate" runat="server" AutoGenerateColumns="true" OnRowCreated="gvRtRepairRate_RowCreated" OnDataBound="gvRtRepairRate_DataBound" />
        <asp:Chart ID="Chart1" runat="server" />
    </form>
</body>
</html>
