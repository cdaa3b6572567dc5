<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WelderRead.aspx.cs" Inherits="FineUIPro.Web.RLSB.WelderRead" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head>
    <meta charset="utf-8" />
    <title>人脸识别</title>
</head>
<body>
    <!-- The camera in the browser posts its picture to UploadImageCheck, which answers label#similarity|file. -->
    <div id="idet" runat="server">
        <form method="post" action="../RNSB/UploadImageCheck.aspx" enctype="multipart/form-data" target="checkResult">
            <p>照片：<input type="file" name="file" accept="image/*" /> <input type="submit" value="识别" /></p>
        </form>
        <iframe name="checkResult" style="width:100%;height:40px;border:0"></iframe>
    </div>
</body>
</html>
