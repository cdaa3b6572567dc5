<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EditOffice.aspx.cs" Inherits="FineUIPro.Web.FileManage.EditOffice" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>编辑文档</title>
</head>
<body>
    <%-- The browser's office control (not in the repository) opens the document from readURL and posts it back to
         ../FileManager/Save.aspx as the file EDITFILE with these fields; a plain form posts the same. --%>
    <form id="officeForm" method="post" enctype="multipart/form-data" action="../FileManager/Save.aspx">
        <input type="hidden" name="txtFileId" value="<%= HttpUtility.HtmlAttributeEncode(txtFileId ?? "") %>" />
        <input type="hidden" name="typeFlag" value="<%= HttpUtility.HtmlAttributeEncode(string.IsNullOrEmpty(typeFlag) ? "00" : typeFlag) %>" />
        <input type="hidden" name="filetype" value="<%= HttpUtility.HtmlAttributeEncode(newofficetype ?? "") %>" />
        <table>
            <tr><td>项目</td><td><%= HttpUtility.HtmlEncode(projectName) %> <%= HttpUtility.HtmlEncode(projectCode) %></td></tr>
            <tr><td>文件编号</td><td><input type="text" name="txtFileCode" value="<%= HttpUtility.HtmlAttributeEncode(txtFileCode ?? "") %>" /></td></tr>
            <tr><td>文件名称</td><td><input type="text" name="txtFileName" value="<%= HttpUtility.HtmlAttributeEncode(txtFileName ?? "") %>" /></td></tr>
            <tr><td>大类</td><td><input type="text" name="drpBigType" value="<%= HttpUtility.HtmlAttributeEncode(drpBigType ?? "") %>" /></td></tr>
            <tr><td>小类</td><td><input type="text" name="drpSmallType" value="<%= HttpUtility.HtmlAttributeEncode(drpSmallType ?? "") %>" /></td></tr>
            <tr><td>文档</td><td><input type="file" name="EDITFILE" />
                <% if (!string.IsNullOrEmpty(readURL)) { %><a href="../FileManager/<%= HttpUtility.HtmlAttributeEncode(readURL) %>">当前文档</a><% } %></td></tr>
        </table>
        <input type="submit" value="保存" />
    </form>
</body>
</html>
