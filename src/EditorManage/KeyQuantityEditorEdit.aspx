<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="KeyQuantityEditorEdit.aspx.cs" Inherits="FineUIPro.Web.EditorManage.KeyQuantityEditorEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Key Quantity</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px">
            <Items>
                <f:Form ID="Form2" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DropDownList ID="drpType" Label="Type" ShowRedStar="true" AutoPostBack="true" OnSelectedIndexChanged="drpType_SelectedIndexChanged" runat="server" />
                        <f:DropDownList ID="drpIdentifier" Label="Identifier" ShowRedStar="true" AutoPostBack="true" OnSelectedIndexChanged="drpIdentifier_SelectedIndexChanged" runat="server" />
                        <f:DropDownList ID="drpDescipline" Label="Descipline" ShowRedStar="true" AutoPostBack="true" OnSelectedIndexChanged="drpDescipline_SelectedIndexChanged" runat="server" />
                        <f:DropDownList ID="drpQuantityDesctiption" Label="Quantity Desctiption" ShowRedStar="true" AutoPostBack="true" OnSelectedIndexChanged="drpQuantityDesctiption_SelectedIndexChanged" runat="server" />
                        <f:DropDownList ID="drpPlanMHRsUnit" Label="Plan MHRs/Unit" runat="server" />
                        <f:NumberBox ID="txtInputQuantity" Label="Input Quantity" NoDecimal="false" AutoPostBack="true" OnTextChanged="txtInputQuantity_TextChanged" runat="server" />
                        <f:NumberBox ID="txtPlanMHRs" Label="Plan MHRs" NoDecimal="false" Readonly="true" runat="server" />
                        <f:NumberBox ID="txtPlanMHRsSummary" Label="Plan MHRs Summary" NoDecimal="false" Readonly="true" runat="server" />
                        <f:NumberBox ID="txtActualMHRs" Label="Actual MHRs" NoDecimal="false" Readonly="true" runat="server" />
                        <f:Label ID="Label1" Text="Plan MHRs = Input Quantity × Plan MHRs/Unit" runat="server" />
                    </Items>
                </f:Form>
            </Items>
        <Toolbars>
            <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                <Items>
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" Hidden="true" ValidateForms="Form2" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Panel>
    </form>
</body>
</html>
