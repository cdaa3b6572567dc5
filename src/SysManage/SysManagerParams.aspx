<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SysManagerParams.aspx.cs" Inherits="FineUIPro.Web.SysManage.SysSet" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <title>Sys Manager Params</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" Title="System parameters" ShowBorder="true" ShowHeader="true" BodyPadding="10px" LabelWidth="160px" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtDes" Label="Evaluation description" Height="160px" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:Label ID="Label1" Text="The text shown to the users who evaluate." runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" Hidden="true" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
