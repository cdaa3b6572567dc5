<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CheckConfirm.aspx.cs" Inherits="FineUIPro.Web.RLSB.CheckConfirm" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta charset="utf-8" />
    <title>人脸确认</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
