<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ExReportPrint.aspx.cs" Inherits="FineUIPro.Web.Common.ReportPrint.ExReportPrint" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <title>打印</title>
</head>
<body>
    <%-- The browser's print control (not in the repository) shows the report; the page hands it these arguments. --%>
    <form id="form1" runat="server">
        <table>
            <tr><td>报表</td><td id="reportId"><%= HttpUtility.HtmlEncode(reportId) %></td></tr>
            <tr><td>参数</td><td id="replaceParameter"><%= HttpUtility.HtmlEncode(replaceParameter) %></td></tr>
            <tr><td>变量</td><td id="varValue"><%= HttpUtility.HtmlEncode(varValue) %></td></tr>
            <tr><td>项目</td><td id="projectId"><%= HttpUtility.HtmlEncode(projectId) %></td></tr>
        </table>
    </form>
</body>
</html>
