<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DocumentFallback.aspx.cs" Inherits="FineUIPro.Web.Design.DocumentFallback" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>DocumentFallback</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:Form ID="Form2" runat="server" ShowHeader="false" ShowBorder="false" LabelWidth="160px"><Items>
                <f:TextBox ID="txtProject" Label="Project" runat="server" />
                <f:DatePicker ID="txtFallbackDate" Label="Fallback Date" DateFormatString="yyyy-MM-dd" runat="server" />
                <f:TextBox ID="txtFallbackMan" Label="Fallback Man" runat="server" />
                <f:TextArea ID="txtFallbackReason" Label="Fallback Reason" Height="60px" runat="server" />
                </Items></f:Form>
            </Items>
            <Toolbars><f:Toolbar ID="Toolbar1" Position="Bottom" runat="server"><Items><f:ToolbarFill runat="server" />
                <f:Button ID="btnSave" Text="Save" runat="server" OnClick="btnSave_Click" />
                <f:Button ID="btnClose" Text="Close" runat="server" EnablePostBack="false" />
            </Items></f:Toolbar></Toolbars>
        </f:Panel>
    </form>
</body>
</html>
