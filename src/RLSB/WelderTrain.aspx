<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WelderTrain.aspx.cs" Inherits="FineUIPro.Web.RLSB.WelderTrain" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta charset="utf-8" />
    <title>人脸训练</title>
</head>
<body>
    <!-- The camera in the browser posts its picture with the label (the identity card number) to UploadImageTrain. -->
    <form method="post" action="../RNSB/UploadImageTrain.aspx" enctype="multipart/form-data" target="trainResult"
        onsubmit="this.label.value = document.getElementById('xunlianlabel').value;">
        <p>身份证号：<input id="xunlianlabel" runat="server" type="text" /></p>
        <input type="hidden" name="label" />
        <p>照片：<input type="file" name="file" accept="image/*" /> <input type="submit" value="采集" /></p>
    </form>
    <iframe name="trainResult" style="width:100%;height:40px;border:0"></iframe>
</body>
</html>
