<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FCListEdit.aspx.cs" Inherits="FineUIPro.Web.SES.FCListEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>FC List</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" AutoScroll="true" BodyPadding="10px" LabelWidth="130px" LabelAlign="Right" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtNo" Label="No." runat="server" />
                        <f:TextBox ID="txtContract_Title" Label="Contract Title" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtFO_NO" Label="FO No." runat="server" />
                        <f:TextBox ID="txtContractor" Label="Contractor" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtContract_Admin" Label="Contract Admin" runat="server" />
                        <f:TextBox ID="txtCost_Checker" Label="Cost Checker" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtBuyer" Label="Buyer" runat="server" />
                        <f:TextBox ID="txtMain_Coordinator" Label="Main Coordinator" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtPricing_Scheme" Label="Pricing Scheme" runat="server" />
                        <f:TextBox ID="txtItem" Label="Item" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtMaterial_Group" Label="Material Group" runat="server" />
                        <f:TextBox ID="txtPurchase_Group" Label="Purchase Group" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtCost_Element" Label="Cost Element" runat="server" />
                        <f:TextBox ID="txtVendor_NO" Label="Vendor No." runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtCurrency" Label="Currency" runat="server" />
                        <f:TextBox ID="txtOriginal_WC" Label="Original WC" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtType" Label="Type" runat="server" />
                        <f:TextBox ID="txtUser_Representative" Label="User Representative" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtApplicant" Label="Applicant" runat="server" />
                        <f:DatePicker ID="txtValidate_Date" Label="Validate Date" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtExpire_Date" Label="Expire Date" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:TextBox ID="txtFC_Status" Label="FC Status" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtContract_Person" Label="Contact Person" runat="server" />
                        <f:TextBox ID="txtContract_Tel" Label="Tel" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtTotal_Budget" Label="Total Budget" NoDecimal="false" runat="server" />
                        <f:TextBox ID="txtProportion_of_FC_Definition" Label="FC Definition" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtActual_Budget" Label="Actual Budget" NoDecimal="false" runat="server" />
                        <f:TextBox ID="txtKey_Contractor" Label="Key Contractor" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtFirst_Meeting" Label="First Meeting" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="txtSecond_Meeting" Label="Second Meeting" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtThird_Meeting" Label="Third Meeting" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="txtFourth_Meeting" Label="Fourth Meeting" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:Label ID="Label1" runat="server" />
                        <f:Label ID="Label2" runat="server" />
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
