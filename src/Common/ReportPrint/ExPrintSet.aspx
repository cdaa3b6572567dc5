<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ExPrintSet.aspx.cs" Inherits="FineUIPro.Web.Common.ReportPrint.ExPrintSet" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>报表设计</title>
</head>
<body>
    <%-- The browser's print designer control (not in the repository) edits the report's template; the page shows it. --%>
    <form id="form1" runat="server">
        <table>
            <tr><td>报表</td><td id="reportId"><%= HttpUtility.HtmlEncode(reportId) %></td></tr>
            <tr><td>名称</td><td id="reportName"><%= HttpUtility.HtmlEncode(reportName) %></td></tr>
            <tr><td>项目</td><td id="projectId"><%= HttpUtility.HtmlEncode(projectId) %></td></tr>
            <tr><td>模板</td><td><pre id="tabContent"><%= HttpUtility.HtmlEncode(tabContent) %></pre></td></tr>
            <tr><td>初始模板</td><td><pre id="initTabContent"><%= HttpUtility.HtmlEncode(initTabContent) %></pre></td></tr>
        </table>
    </form>
</body>
</html>
