<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FingerConfirm.aspx.cs" Inherits="FineUIPro.Web.FingerMark.FingerConfirm" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta charset="utf-8" />
    <title>指纹确认</title>
</head>
<body>
    <!-- The fingerprint reader in the browser fills VerifyTemplate with the template it reads. -->
    <form method="post" action="CheckConfirm.aspx">
        <input type="hidden" name="keyId" value="<%= HttpUtility.HtmlAttributeEncode(keyId) %>" />
        <input type="hidden" name="flag" value="<%= HttpUtility.HtmlAttributeEncode(flag) %>" />
        <input type="hidden" name="grid" value="<%= HttpUtility.HtmlAttributeEncode(grid) %>" />
        <p>指纹特征：<textarea name="VerifyTemplate" rows="4" cols="50"></textarea></p>
        <p><input type="submit" value="确认" /></p>
    </form>
</body>
</html>
