<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SSREdit.aspx.cs" Inherits="FineUIPro.Web.SES.SSREdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>SSR</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" OnCustomEvent="PageManager1_CustomEvent" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" AutoScroll="true" BodyPadding="10px" LabelWidth="130px" LabelAlign="Right" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtSES_No" Label="SES No." Required="true" ShowRedStar="true" AutoPostBack="true" OnTextChanged="txtSES_No_TextChanged" runat="server" />
                        <f:TextBox ID="txtContractNo" Label="Contract No." runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtWorkOrder" Label="Work Order" runat="server" />
                        <f:TextBox ID="txtOp" Label="Op" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtNetwork" Label="Network" runat="server" />
                        <f:TextBox ID="txtnop" Label="Nop" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpRequisitionerId" Label="Requisitioner" EnableEdit="true" AutoPostBack="true" OnSelectedIndexChanged="drpRequisitionerId_SelectedIndexChanged" runat="server" />
                        <f:DropDownList ID="drpDepartmentId" Label="Department" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtSubmmisionDate" Label="Claim Sheet Receive" AutoPostBack="true" OnTextChanged="txtSubmmisionDate_TextChanged" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="txtCompletionDate" Label="Completion Date" DateFormatString="yyyy-MM-dd" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtAddress" Label="Address" runat="server" />
                        <f:NumberBox ID="txtNotReturnDay" Label="Not Return Days" NoDecimal="true" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtEntryDate" Label="Entry Date" DateFormatString="yyyy-MM-dd HH:mm:ss" Readonly="true" runat="server" />
                        <f:DatePicker ID="txtReturnDate" Label="Return Date" DateFormatString="yyyy-MM-dd HH:mm:ss" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpContractAdmin" Label="Contract Admin" runat="server" />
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
