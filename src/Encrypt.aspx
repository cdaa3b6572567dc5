<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Encrypt.aspx.cs" Inherits="FineUIPro.Web.Encrypt" %>

<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>配置加密</title>
</head>
<body>
    <form id="form1" runat="server">
        <p>加密或解密 Web.config 的 connectionStrings 节。</p>
        <asp:Button ID="btnEncrypt" runat="server" Text="加密" OnClick="btnEncrypt_Click" />
        <asp:Button ID="btnDecrypt" runat="server" Text="解密" OnClick="btnDecrypt_Click" />
    </form>
</body>
</html>
