<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="mainYlrq.aspx.cs" Inherits="FineUIPro.Web.common.mainYlrq" %>

<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>首页</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox">
            <Items>
                <f:Panel ID="Panel2" runat="server" ShowHeader="false" ShowBorder="false" Layout="HBox">
                    <Items>
                        <f:Panel ID="Panel3" runat="server" BoxFlex="1" ShowHeader="false" BodyPadding="5" />
                        <f:Panel ID="Panel4" runat="server" BoxFlex="1" ShowHeader="false" BodyPadding="5" />
                        <f:Panel ID="Panel5" runat="server" BoxFlex="1" ShowHeader="false" BodyPadding="5" />
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel6" runat="server" ShowHeader="false" ShowBorder="false" Layout="HBox">
                    <Items>
                        <f:Panel ID="Panel7" runat="server" BoxFlex="1" ShowHeader="false" BodyPadding="5" />
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
