<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SendEmail.aspx.cs" Inherits="FineUIPro.Web.SendEmail.SendEmail" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>Send Email</title>
</head>
<body>
    <form id="SimpleForm1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Panel ID="Panel5" runat="server" Title="Send the contractor evaluation reminder" ShowHeader="true" ShowBorder="true" Layout="Fit">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:Label ID="lbUserNum" Label="Receivers" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="Send" Icon="Email" Hidden="true" OnClick="btnSave_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:Label ID="lbUser" Label="Requisitioners without an account" LabelWidth="240px" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill2" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Items>
                        <f:Panel ID="Panel2" runat="server" ShowHeader="false" ShowBorder="false" AutoScroll="true">
                            <Items>
                                <f:Tree ID="tvMenu" ShowHeader="false" ShowBorder="false" EnableCheckBox="true" OnNodeCheck="tvMenu_NodeCheck" runat="server" />
                            </Items>
                        </f:Panel>
                    </Items>
                </f:Panel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
