<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ViolationClauseEdit.aspx.cs" Inherits="FineUIPro.Web.BaseInfo.ViolationClauseEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Violation Clause</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:SimpleForm ID="SimpleForm1" runat="server" ShowHeader="false" ShowBorder="false" BodyPadding="10px" LabelWidth="160px" LabelAlign="Right">
            <Items>
                <f:TextBox ID="txtClauseDef" Label="Clause" Required="true" ShowRedStar="true" runat="server" />
                <f:TextArea ID="txtApplicationDef" Label="Application" Height="80px" runat="server" />
                <f:NumberBox ID="numDeductionIndividual1" Label="Individual deduction (1st)" NoNegative="true" runat="server" />
                <f:NumberBox ID="numDeductionComPany1" Label="Company deduction (1st)" NoNegative="true" runat="server" />
                <f:NumberBox ID="numDeductionIndividual2" Label="Individual deduction (2nd)" NoNegative="true" runat="server" />
                <f:NumberBox ID="numDeductionComPany2" Label="Company deduction (2nd)" NoNegative="true" runat="server" />
                <f:NumberBox ID="numDeductionIndividual3" Label="Individual deduction (3rd)" NoNegative="true" runat="server" />
                <f:NumberBox ID="numDeductionComPany3" Label="Company deduction (3rd)" NoNegative="true" runat="server" />
                <f:NumberBox ID="numSortIndex" Label="Sort index" NoDecimal="true" NoNegative="true" runat="server" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" Hidden="true" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:SimpleForm>
    </form>
</body>
</html>
