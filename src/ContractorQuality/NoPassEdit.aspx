<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NoPassEdit.aspx.cs" Inherits="FineUIPro.Web.ContractorQuality.NoPassEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>不通过原因</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowHeader="false" ShowBorder="false" BodyPadding="10px" LabelWidth="80px" LabelAlign="Right">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtContents" Label="原因" Required="true" ShowRedStar="true" Height="150px" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSure" Text="确定" Icon="Accept" ValidateForms="SimpleForm1" OnClick="btnSure_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
