<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SESReportEdit.aspx.cs" Inherits="FineUIPro.Web.SES.SESReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>SES Report</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" AutoScroll="true" BodyPadding="10px" LabelWidth="150px" LabelAlign="Right" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtSES_No" Label="SES No" runat="server" />
                        <f:TextBox ID="txtShort_Descrption" Label="Short Descrption" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtStart_Date" Label="Start Date" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="txtEnd_Date" Label="End Date" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtCreated_by" Label="Created by" runat="server" />
                        <f:DatePicker ID="txtCreated_on" Label="Created on" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtTECO_Date" Label="TECO Date" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="txtTECO_Format" Label="TECO Format" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtRequisitioner" Label="Requisitioner" runat="server" />
                        <f:TextBox ID="txtFO" Label="FO" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtItem" Label="Item" runat="server" />
                        <f:TextBox ID="txtVendor_Name" Label="Vendor Name" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtDiscipline" Label="Discipline" runat="server" />
                        <f:TextBox ID="txtSSR_budget" Label="SSR budget" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtCurrency" Label="Currency" runat="server" />
                        <f:TextBox ID="txtContractor_quotation" Label="Contractor quotation" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtSSR_Actual_cost" Label="SSR Actual cost" runat="server" />
                        <f:TextBox ID="txtCost_checker" Label="Cost checker" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtTax_rate" Label="Tax rate" runat="server" />
                        <f:TextBox ID="txtChanged_by" Label="Changed by" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtDeviation" Label="Deviation" runat="server" />
                        <f:TextBox ID="txtDeviation_Percentage" Label="Deviation Percentage" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtOverrun" Label="Overrun" runat="server" />
                        <f:TextBox ID="txtLong_text" Label="Long text" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtWork_Order" Label="Work Order" runat="server" />
                        <f:TextBox ID="txtFunction_location" Label="Function location" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtMain_work_center" Label="Main work center" runat="server" />
                        <f:TextBox ID="txtWork_Center" Label="Work Center" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtCost_center" Label="Cost center" runat="server" />
                        <f:TextBox ID="txtWBS" Label="WBS" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtNetwork" Label="Network" runat="server" />
                        <f:DatePicker ID="txtTODAY" Label="TODAY" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtClaim_sheets_receive" Label="Claim sheets receive" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="txtCS_REC_Format" Label="CS REC Format" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtNo_SUBM_To_today" Label="No SUBM To today" runat="server" />
                        <f:TextBox ID="txtContractor_duration" Label="Contractor duration" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtEngineer_confirmed_o" Label="Engineer confirmed o" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="txtENG_CONF_Format" Label="ENG CONF Format" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtNo_BoQ_CONF_to_today" Label="No Bo Q CONF to today" runat="server" />
                        <f:TextBox ID="txtBoQ_confirmation_dur" Label="Bo Q confirmation dur" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtSES_Confirmed_on" Label="SES Confirmed on" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="txtSES_CONF_Format" Label="SES CONF Format" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtNo_SES_to_today" Label="No SES to today" runat="server" />
                        <f:TextBox ID="txtSettlement_duration" Label="Settlement duration" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtInvoiced_on" Label="Invoiced on" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:TextBox ID="txtInvoice_duration" Label="Invoice duration" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtPayment_made_on" Label="Payment made on" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:TextBox ID="txtPayment_duration" Label="Payment duration" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtAccepted" Label="Accepted" runat="server" />
                        <f:TextBox ID="txtDeleted" Label="Deleted" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtBlocked" Label="Blocked" runat="server" />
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
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" OnClick="btnSave_Click" ValidateForms="SimpleForm1" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
    </form>
</body>
</html>
