<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FCRLogEditorEdit.aspx.cs" Inherits="FineUIPro.Web.EditorManage.FCRLogEditorEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>FCR Log</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="140px" LabelAlign="Right">
            <Items>
                <f:DropDownList ID="drpDiscipline" Label="Discipline" ShowRedStar="true" AutoPostBack="true" OnSelectedIndexChanged="drpDiscipline_SelectedIndexChanged" runat="server" />
                <f:TextBox ID="txtFCRNo" Label="FCR No" Readonly="true" runat="server" />
                <f:DropDownList ID="drpCategory" Label="Category" runat="server" />
                <f:DropDownList ID="drpInitiator" Label="Initiator" EnableEdit="true" runat="server" />
                <f:DropDownList ID="drpDesignReason" Label="Design Reason" runat="server">
                    <f:ListItem Text="" Value="" />
                    <f:ListItem Text="Design Error" Value="Design Error" />
                    <f:ListItem Text="Design Change" Value="Design Change" />
                    <f:ListItem Text="Site Condition" Value="Site Condition" />
                    <f:ListItem Text="Other" Value="Other" />
                </f:DropDownList>
                <f:DropDownList ID="drpCDI" Label="C/D/I" runat="server" />
                <f:DatePicker ID="txtTDCRecDate" Label="TDC Rec. Date" DateFormatString="yyyy-MM-dd" runat="server" />
                <f:DatePicker ID="txtFCRIssueDate" Label="FCR Issue Date" DateFormatString="yyyy-MM-dd" runat="server" />
                <f:DatePicker ID="txtConReturnDate" Label="Con. Return Date" DateFormatString="yyyy-MM-dd" runat="server" />
                <f:DropDownList ID="drpCostYorN" Label="Cost Y/N" runat="server" />
                <f:NumberBox ID="txtCost" Label="Cost (CNY)" NoDecimal="false" runat="server" />
                <f:DropDownList ID="drpSchYorN" Label="Sch. Y/N" runat="server" />
                <f:NumberBox ID="txtSchDay" Label="Sch. Days" NoDecimal="false" runat="server" />
                <f:TextArea ID="txtRemark" Label="Remark" Height="80px" runat="server" />
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" Hidden="true" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
