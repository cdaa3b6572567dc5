<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Email_Params_Edit.aspx.cs" Inherits="FineUIPro.Web.Email_Send.Email_Params_Edit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Parameter</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:SimpleForm ID="SimpleForm1" runat="server" ShowHeader="false" ShowBorder="false"
            BodyPadding="10px" LabelWidth="140px" LabelAlign="Right">
            <Items>
                <f:TextBox ID="txtMailClassName" Label="Parameter name" Required="true" ShowRedStar="true" runat="server" />
                <f:TextBox ID="txtMailClassID" Label="Parameter ID" Required="true" ShowRedStar="true" runat="server" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSubmit" Text="Save" Icon="SystemSave" Hidden="true" ValidateForms="SimpleForm1" OnClick="btnSubmit_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:SimpleForm>
    </form>
</body>
</html>
