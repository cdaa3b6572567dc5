<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CTSalesContractsEdit.aspx.cs" Inherits="FineUIPro.Web.SES.CTSalesContractsEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>CT Sales Contract</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" AutoScroll="true" BodyPadding="10px" LabelWidth="130px" LabelAlign="Right" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtContractNumber" Label="Contract No." Required="true" ShowRedStar="true" runat="server" />
                        <f:TextBox ID="txtContractTitle" Label="Contract Title" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtCustomer" Label="Customer" runat="server" />
                        <f:TextBox ID="txtCustomerNum" Label="Customer No." runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtPriceType" Label="Price Type" runat="server" />
                        <f:TextBox ID="txtServiceType" Label="Service Type" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtContractPrice" Label="Contract Price" NoDecimal="false" runat="server" />
                        <f:TextBox ID="txtVAT" Label="VAT" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtContracrTermStart" Label="Contract Term" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:Label ID="Label1" Text="~" ShowLabel="false" runat="server" />
                        <f:DatePicker ID="txtContracrTermEnd" ShowLabel="false" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtStatus" Label="Status" runat="server" />
                        <f:DropDownList ID="drpDeptOfRevenue" Label="Dept. of Revenue" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpConfirmedBy" Label="Confirmed By" runat="server" />
                        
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
