<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UploadImageTrain.aspx.cs" Inherits="FineUIPro.Web.RNSB.UploadImageTrain" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta charset="utf-8" />
    <title>人脸采集</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
