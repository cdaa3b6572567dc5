<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Email_Send_Edit.aspx.cs" Inherits="FineUIPro.Web.Email_Send.Email_Send_Edit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>Send Email</title>
</head>
<body>
    <form id="SimpleForm1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="HBox" BodyPadding="5px">
            <Items>
                <f:Panel ID="Panel3" runat="server" Title="Mail" ShowHeader="true" ShowBorder="true" BoxFlex="1" MarginRight="5px" BodyPadding="10px">
                    <Items>
                        <f:TextBox ID="txtSendTitle" Label="Subject" LabelWidth="80px" runat="server" />
                        <f:TextArea ID="txtSendContent" Label="Content" LabelWidth="80px" Height="300px" runat="server" />
                    </Items>
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                            <Items>
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnSave" Text="Send" Icon="Email" Hidden="true" OnClick="btnSave_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                </f:Panel>
                <f:Panel ID="Panel5" runat="server" Title="Receivers" ShowHeader="true" ShowBorder="true" Width="360px" Layout="Fit">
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
