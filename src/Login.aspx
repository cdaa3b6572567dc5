<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Login.aspx.cs" Inherits="FineUIPro.Web.Login" %>

<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>施工管理信息系统 - 登录</title>
    <style type="text/css">
        body { background: #eef2f6; font-family: "Microsoft YaHei", sans-serif; font-size: 13px; }
        .login { width: 380px; margin: 80px auto 0; background: #fff; border: 1px solid #ccd; padding: 20px 28px; }
        .login h1 { font-size: 20px; color: #1f4e79; text-align: center; margin: 0 0 18px; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <div class="login">
            <h1>施工管理信息系统</h1>
            <f:Panel ID="Panel4" runat="server" ShowHeader="false" ShowBorder="false">
                <Items>
                    <f:Panel ID="Panel70" runat="server" ShowHeader="false" ShowBorder="false">
                        <Items>
                            <f:TextBox ID="tbxUserName" runat="server" Label="账号" Required="true" ShowRedStar="true" />
                            <f:TextBox ID="tbxPassword" runat="server" Label="密码" TextMode="Password" Required="true" ShowRedStar="true" />
                        </Items>
                    </f:Panel>
                    <f:Panel ID="Panel1" runat="server" ShowHeader="false" ShowBorder="false">
                        <Items>
                            <f:CheckBox ID="savemessgae" runat="server" Text="记住账号" />
                        </Items>
                    </f:Panel>
                    <f:Panel ID="Panel2" runat="server" ShowHeader="false" ShowBorder="false">
                        <Items>
                            <f:Button ID="btnLogin" runat="server" Text="登录" Type="Submit" ValidateForms="Panel70" OnClick="btnLogin_Click" />
                            <f:Button ID="btnReset" runat="server" Text="重置" EnablePostBack="false"
                                OnClientClick="document.getElementById('tbxUserName').value='';document.getElementById('tbxPassword').value='';" />
                        </Items>
                    </f:Panel>
                    <f:Panel ID="Panel5" runat="server" ShowHeader="false" ShowBorder="false">
                        <Items>
                            <f:Image ID="Image1" runat="server" Width="120px" Height="120px" />
                        </Items>
                    </f:Panel>
                    <f:Panel ID="Panel6" runat="server" ShowHeader="false" ShowBorder="false">
                        <Items>
                            <f:HyperLink ID="HyperLink1" runat="server" Hidden="true" />
                        </Items>
                    </f:Panel>
                    <f:Panel ID="Panel3" runat="server" ShowHeader="false" ShowBorder="false">
                        <Items>
                            <f:Label ID="lbIE" runat="server" Text="建议使用 Chrome、Edge 或 Firefox 浏览器。" />
                            <f:HyperLink ID="HyperLink3" runat="server" Text="APP下载" Target="_blank" />
                        </Items>
                    </f:Panel>
                </Items>
            </f:Panel>
        </div>
        <f:Window ID="Window1" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="600px" Height="400px" Title="窗口" />
        <f:Window ID="Window2" runat="server" Hidden="true" IsModal="true" EnableIFrame="true" Width="300px" Height="300px" Title="APP" />
    </form>
</body>
</html>
