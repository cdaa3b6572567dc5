<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AddFinger.aspx.cs" Inherits="FineUIPro.Web.FingerMark.AddFinger" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>登记指纹</title>
</head>
<body>
    <p id="result"><%= result %></p>
    <p><a href="RegisterFinger.aspx?userId=<%= HttpUtility.UrlEncode(userId) %>&amp;flag=<%= HttpUtility.UrlEncode(flag) %>">继续登记</a></p>
</body>
</html>
