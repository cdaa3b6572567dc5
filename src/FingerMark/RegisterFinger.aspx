<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RegisterFinger.aspx.cs" Inherits="FineUIPro.Web.FingerMark.RegisterFinger" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta charset="utf-8" />
    <title>登记指纹</title>
</head>
<body>
    <!-- The fingerprint reader in the browser fills hiddenObj with the template it reads; it can be pasted here too. -->
    <form method="post" action="AddFinger.aspx">
        <input type="hidden" name="userId" value="<%= HttpUtility.HtmlAttributeEncode(userId) %>" />
        <input type="hidden" name="flag" value="<%= HttpUtility.HtmlAttributeEncode(flag) %>" />
        <p>人员：<input type="text" name="username" readonly="readonly" value="<%= HttpUtility.HtmlAttributeEncode(username) %>" /></p>
        <p>手指：<select name="finghidden">
            <option value="1">右手拇指</option><option value="2">右手食指</option><option value="3">右手中指</option>
            <option value="4">右手无名指</option><option value="5">右手小指</option><option value="6">左手拇指</option>
            <option value="7">左手食指</option><option value="8">左手中指</option><option value="9">左手无名指</option>
            <option value="0">左手小指</option>
        </select></p>
        <p>指纹特征：<textarea name="hiddenObj" rows="4" cols="50"></textarea></p>
        <p><input type="submit" value="保存指纹" /></p>
    </form>
</body>
</html>
