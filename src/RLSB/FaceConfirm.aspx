<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FaceConfirm.aspx.cs" Inherits="FineUIPro.Web.RLSB.FaceConfirm" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta charset="utf-8" />
    <title>人脸确认</title>
</head>
<body>
    <!-- The camera in the browser posts its picture to UploadImageCheck, which answers label#similarity|file;
         the label found (an identity card number) then confirms the record through CheckConfirm. -->
    <div id="idet" runat="server">
        <form method="post" action="../RNSB/UploadImageCheck.aspx" enctype="multipart/form-data" target="checkResult">
            <p>照片：<input type="file" name="file" accept="image/*" /> <input type="submit" value="识别" /></p>
        </form>
        <iframe name="checkResult" style="width:100%;height:40px;border:0"></iframe>
        <form method="get" action="CheckConfirm.aspx">
            <input type="hidden" name="keyId" value="<%= HttpUtility.HtmlAttributeEncode(keyId) %>" />
            <input type="hidden" name="flag" value="<%= HttpUtility.HtmlAttributeEncode(flag) %>" />
            <input type="hidden" name="grid" value="<%= HttpUtility.HtmlAttributeEncode(grid) %>" />
            <p>身份证号：<input type="text" name="identityCard" /> <input type="submit" value="确认" /></p>
        </form>
    </div>
</body>
</html>
