<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UsingCheck.aspx.cs" Inherits="FineUIPro.Web.FingerMark.UsingCheck" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta charset="utf-8" />
    <title>领料指纹识别</title>
</head>
<body>
    <!-- The fingerprint reader in the browser fills VerifyTemplate with the template it reads. -->
    <form method="post" action="CheckFinger.aspx">
        <p>焊工：<input id="welderCode" runat="server" type="text" readonly="readonly" /></p>
        <p>指纹特征：<textarea name="VerifyTemplate" rows="4" cols="50"></textarea></p>
        <input type="hidden" name="RegisterTemplate" value="" />
        <p><input type="submit" value="识别" /></p>
    </form>
</body>
</html>
