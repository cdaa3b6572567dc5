<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="editCAD.aspx.cs" Inherits="FineUIPro.Web.FileManage.editCAD" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>管线图</title>
</head>
<body>
    <%-- The browser's CAD control (not in the repository) opens the drawing of the pipeline and marks its joints
         (jointList / ReturnValue); it posts the drawing back to SaveCAD.aspx as the file ntkofile with these fields. --%>
    <form id="cadForm" method="post" enctype="multipart/form-data" action="SaveCAD.aspx">
        <input type="hidden" name="txtIsoId" value="<%= HttpUtility.HtmlAttributeEncode(txtIsoId ?? "") %>" />
        <input type="hidden" name="txtArea" value="<%= HttpUtility.HtmlAttributeEncode(txtArea ?? "") %>" />
        <input type="hidden" name="txtIsoCode" value="<%= HttpUtility.HtmlAttributeEncode(txtIsoCode ?? "") %>" />
        <table>
            <tr><td>区域</td><td><%= HttpUtility.HtmlEncode(txtArea) %></td></tr>
            <tr><td>管线</td><td><%= HttpUtility.HtmlEncode(txtIsoCode) %></td></tr>
            <tr><td>焊口</td><td id="jointList"><%= HttpUtility.HtmlEncode(jointList()) %></td></tr>
            <tr><td>焊口信息</td><td id="jointValue"><%= HttpUtility.HtmlEncode(ReturnValue()) %></td></tr>
            <tr><td>文件名</td><td><input type="text" name="filename" value="<%= HttpUtility.HtmlAttributeEncode(filename ?? "") %>" /></td></tr>
            <tr><td>图纸</td><td><input type="file" name="ntkofile" /></td></tr>
        </table>
        <input type="submit" value="保存" />
    </form>
</body>
</html>
