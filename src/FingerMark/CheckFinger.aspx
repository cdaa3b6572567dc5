<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CheckFinger.aspx.cs" Inherits="FineUIPro.Web.FingerMark.CheckFinger" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>指纹比对</title>
</head>
<body>
    <p id="msg"><%= msg %></p>
</body>
</html>
