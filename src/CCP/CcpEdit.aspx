<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CcpEdit.aspx.cs" Inherits="FineUIPro.Web.CCP.CcpEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>CCP</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="VBox" BodyPadding="5px">
            <Items>
                <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="140px" LabelAlign="Right" runat="server">
                    <Rows>
                        <f:FormRow>
                            <Items>
                                <f:DropDownList ID="drpContract" Label="Contract No." Required="true" ShowRedStar="true"
                                    AutoPostBack="true" OnSelectedIndexChanged="drpContract_SelectedIndexChanged" runat="server" />
                                <f:NumberBox ID="txtCCP_No" Label="CCP No." NoDecimal="true" Readonly="true" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow>
                            <Items>
                                <f:TextBox ID="txtContractor_CN" Label="Contractor (CN)" runat="server" />
                                <f:TextBox ID="txtContractor_Eng" Label="Contractor (Eng)" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow>
                            <Items>
                                <f:TextBox ID="txtContract_Title" Label="Contract Title" runat="server" />
                                <f:TextBox ID="txtContract_Type" Label="Type of Contract" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow>
                            <Items>
                                <f:TextBox ID="txtPricing_Method" Label="Pricing Method" runat="server" />
                                <f:NumberBox ID="txtContract_Budget" Label="Contract Budget" NoNegative="true" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow>
                            <Items>
                                <f:TextBox ID="txtBuyer" Label="Buyer" runat="server" />
                                <f:TextBox ID="txtVendor_Code" Label="Vendor Code" runat="server" />
                            </Items>
                        </f:FormRow>
                        <f:FormRow>
                            <Items>
                                <f:DropDownList ID="drpPayment_Term" Label="Payment Term" runat="server">
                                    <f:ListItem Text="Monthly" Value="0" />
                                    <f:ListItem Text="Quarterly" Value="1" />
                                </f:DropDownList>
                                <f:Label ID="lblBlank" runat="server" />
                            </Items>
                        </f:FormRow>
                    </Rows>
                </f:Form>
                <f:Grid ID="Grid1" runat="server" Title="SES of the contract's CPTs (choose the ones this CCP pays)" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="SES" DataIDField="SES" EnableCheckBoxSelect="true" EnableMultiSelect="true" BoxFlex="1">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="SES" DataField="SES" HeaderText="SES No." Width="120px" />
                        <f:RenderField ColumnID="CPT_No" DataField="CPT_No" HeaderText="CPT No." Width="160px" />
                        <f:RenderField ColumnID="Short_Description" DataField="Short_Description" HeaderText="Short Description" ExpandUnusedSpace="true" />
                        <f:RenderField ColumnID="Quotation" DataField="Quotation" HeaderText="Contractor Quotation" Width="140px" />
                        <f:RenderField ColumnID="Tax_Value" DataField="Tax_Value" HeaderText="Incl. Tax" Width="120px" />
                        <f:RenderField ColumnID="Con_Days" DataField="Con_Days" HeaderText="Con Days" Width="90px" />
                    </Columns>
                </f:Grid>
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" OnClick="btnSave_Click" ValidateForms="SimpleForm1" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Panel>
    </form>
</body>
</html>
