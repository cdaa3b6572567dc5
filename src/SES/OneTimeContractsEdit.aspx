<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OneTimeContractsEdit.aspx.cs" Inherits="FineUIPro.Web.SES.OneTimeContractsEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>One Time Contract</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" AutoScroll="true" BodyPadding="10px" LabelWidth="130px" LabelAlign="Right" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtItemNo" Label="Item No." Required="true" ShowRedStar="true" runat="server" />
                        <f:DropDownList ID="drpDisciplineId" Label="Discipline" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtItemName" Label="Item Name" runat="server" />
                        <f:DatePicker ID="txtRegistrationDate" Label="Registration Date" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpContractAdmin" Label="Contract Admin" EnableEdit="true" runat="server" />
                        <f:DropDownList ID="drpCostEngineer" Label="Cost Engineer" EnableEdit="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpBuyer" Label="Buyer" EnableEdit="true" runat="server" />
                        <f:DropDownList ID="drpProjectManager" Label="Project Manager" EnableEdit="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpConstructionManager" Label="Construction Manager" EnableEdit="true" runat="server" />
                        <f:DropDownList ID="drpConstructionEngineer" Label="Construction Engineer" EnableEdit="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtTotalBudget" Label="Total Budget" NoDecimal="false" runat="server" />
                        <f:DropDownList ID="drpPriceSchemeId" Label="Price Scheme" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpContractorId" Label="Contractor" EnableEdit="true" runat="server" />
                        <f:TextBox ID="txtDesignUnits" Label="Design Units" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpStatus" Label="Status" runat="server" />
                        <f:DatePicker ID="txtEndDate" Label="End Date" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtRemark" Label="Remark" Height="60px" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Icon="SystemSave" Text="Save" Hidden="true" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" EnablePostBack="false" Text="Close" Icon="SystemClose" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
