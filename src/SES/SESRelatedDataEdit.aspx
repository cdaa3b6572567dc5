<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SESRelatedDataEdit.aspx.cs" Inherits="FineUIPro.Web.SES.SESRelatedDataEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>SES Related Data</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" AutoScroll="true" BodyPadding="10px" LabelWidth="150px" LabelAlign="Right" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpDiscispline" Label="Discispline" runat="server" />
                        <f:DropDownList ID="drpContractor" Label="Contractor" OnSelectedIndexChanged="drpContractor_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtFO_NO" Label="FO NO" runat="server" />
                        <f:DropDownList ID="drpFOTypeId" Label="FOType Id" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpPricing_Scheme" Label="Pricing Scheme" runat="server" />
                        <f:TextBox ID="txtVendor_NO" Label="Vendor NO" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpConstRecords" Label="Const Records" runat="server" />
                        <f:DropDownList ID="drpItem" Label="Item" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpOriginal_WC" Label="Original WC" runat="server" />
                        <f:DropDownList ID="drpCurrency" Label="Currency" runat="server" />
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
                        <f:DropDownList ID="drpType" Label="Type" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpContract_Admin" Label="Contract Admin" runat="server" />
                        <f:DropDownList ID="drpCost_Checker" Label="Cost Checker" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpBuyer" Label="Buyer" runat="server" />
                        <f:DropDownList ID="drpMain_Coordinator" Label="Main Coordinator" OnSelectedIndexChanged="drpMain_Coordinator_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtApplicant" Label="Applicant" runat="server" />
                        <f:DropDownList ID="drpUser_Representative" Label="User Representative" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtValidate_Date" Label="Validate Date" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="txtExpire_Date" Label="Expire Date" OnTextChanged="txtExpire_Date_TextChanged" AutoPostBack="true" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpFCStatus" Label="FCStatus" runat="server" />
                        <f:TextBox ID="txtContactPerson" Label="Contact Person" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtContract_Tel" Label="Contract Tel" runat="server" />
                        <f:DropDownList ID="drpAllocation" Label="Allocation" OnSelectedIndexChanged="drpAllocation_SelectedIndexChanged" AutoPostBack="true" runat="server">
                            <f:ListItem Text="- Please select -" Value="0" />
                            <f:ListItem Text="Y" Value="Y" />
                            <f:ListItem Text="N" Value="N" />
                        </f:DropDownList>
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="numProportion_of_FC_Definition" Label="Proportion of FC Definition" runat="server" />
                        <f:NumberBox ID="txtInitial_Budget" Label="Initial Budget" OnTextChanged="txtInitial_Budget_TextChanged" AutoPostBack="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtActual_Budget" Label="Actual Budget" runat="server" />
                        <f:DropDownList ID="drpConnectedTransaction" Label="Connected Transaction" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtNumExceedLimit" Label="Num Exceed Limit" runat="server" />
                        <f:NumberBox ID="txtRemainingDurationRate" Label="Remaining Duration Rate" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpIfExtend" Label="If Extend" OnSelectedIndexChanged="drpIfExtend_SelectedIndexChanged" AutoPostBack="true" runat="server">
                            <f:ListItem Text="- Please select -" Value="0" />
                            <f:ListItem Text="Yes" Value="True" />
                            <f:ListItem Text="No" Value="False" />
                        </f:DropDownList>
                        <f:TextBox ID="txtPreviousFO" Label="Previous FO" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtInitialAllocation" Label="Initial Allocation" runat="server" />
                        <f:TextBox ID="txtEMial" Label="EMial" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtMainHead" Label="Main Head" runat="server" />
                        <f:TextBox ID="txtMainHeadContact" Label="Main Head Contact" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtSafetyOfficer" Label="Safety Officer" runat="server" />
                        <f:TextBox ID="txtSafetyOfficerContact" Label="Safety Officer Contact" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtProjectManager" Label="Project Manager" runat="server" />
                        <f:TextBox ID="txtProjectManagerContact" Label="Project Manager Contact" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextArea ID="txtRemark" Label="Remark" Height="60px" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:TextBox ID="txtCopy" Label="Copy" runat="server" />
                        <f:Button ID="btnCopy" Text="Copy" OnClick="btnCopy_Click" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                    </Items>
                </f:Toolbar>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" OnClick="btnSave_Click" ValidateForms="SimpleForm1" Hidden="true" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
