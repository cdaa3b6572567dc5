<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CSafePunishEdit.aspx.cs" Inherits="FineUIPro.Web.SES.CSafePunishEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Contractor Safety Punishment</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" OnCustomEvent="PageManager1_CustomEvent" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" AutoScroll="true" BodyPadding="10px" LabelWidth="130px" LabelAlign="Right" runat="server">
            <Rows>
                <f:FormRow>
                    <Items>
                        <f:DatePicker ID="txtPunishDate" Label="Date" Required="true" ShowRedStar="true" DateFormatString="yyyy-MM-dd" runat="server" />
                        <f:DatePicker ID="txtPunishTime" Label="Time" DateFormatString="HH:mm" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpContractor" Label="Contractor" EnableEdit="true" Required="true" ShowRedStar="true" AutoPostBack="true" OnSelectedIndexChanged="drpContractor_SelectedIndexChanged" runat="server" />
                        <f:DropDownList ID="drpFO_No" Label="Contract No." Required="true" ShowRedStar="true" AutoPostBack="true" OnSelectedIndexChanged="drpFO_No_SelectedIndexChanged" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtDiscispline" Label="Discipline" Readonly="true" runat="server" />
                        <f:TextBox ID="txtLocation" Label="Location" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtDescription" Label="Violation Description" Required="true" ShowRedStar="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtCompany" Label="Company" AutoPostBack="true" OnTextChanged="txtPunish_OnTextChanged" NoDecimal="false" runat="server" />
                        <f:NumberBox ID="txtIndividual" Label="Individual" AutoPostBack="true" OnTextChanged="txtPunish_OnTextChanged" NoDecimal="false" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:NumberBox ID="txtBackcharge" Label="Backcharge" Readonly="true" NoDecimal="false" runat="server" />
                        <f:DropDownList ID="drpViolationDegree" Label="Violation Degree"  runat="server">
                            <f:ListItem Text="First" Value="1" />
                            <f:ListItem Text="Second" Value="2" />
                            <f:ListItem Text="Third" Value="3" />
                        </f:DropDownList>
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtContractAdmin" Label="Contract Admin" Readonly="true" runat="server" />
                        <f:TextBox ID="txtMainCoordinator" Label="Main Coordinator" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtMCDept" Label="MC Dept." Readonly="true" runat="server" />
                        <f:TextBox ID="txtUserRepresentative" Label="User Representative" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpBYC_RU" Label="BYC Resp. Dept." Required="true" ShowRedStar="true" AutoPostBack="true" OnSelectedIndexChanged="drpBYC_RU_SelectedIndexChanged" runat="server" />
                        <f:DropDownList ID="drpViolationInspector" Label="Violation Inspector" EnableEdit="true" Required="true" ShowRedStar="true" AutoPostBack="true" OnSelectedIndexChanged="drpViolationInspector_SelectedIndexChanged" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtInspectionDep" Label="Inspection Dept." Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:GroupPanel ID="GPRole" Title="Contract Administrator" runat="server">
                            <Items>
                                <f:TextBox ID="txtSESNo" Label="Backcharge SES No." runat="server" />
                                <f:DatePicker ID="txtCompletionDate" Label="Completion Date" DateFormatString="yyyy-MM-dd" runat="server" />
                            </Items>
                        </f:GroupPanel>
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:GroupPanel ID="GPDep" Title="BYC Resp. Dept." runat="server">
                            <Items>
                                <f:DropDownList ID="drpSelectYesNo" Label="Related SES" AutoPostBack="true" OnSelectedIndexChanged="drpSelectYesNo_SelectedIndexChanged" runat="server">
                                    <f:ListItem Text="- Please select -" Value="" />
                                    <f:ListItem Text="Yes" Value="True" />
                                    <f:ListItem Text="No" Value="False" />
                                </f:DropDownList>
                                <f:TextBox ID="txtViolationRelatedSes" Label="Violation Related SES" runat="server" />
                                <f:TextBox ID="txtDef" Label="Reason" runat="server" />
                            </Items>
                        </f:GroupPanel>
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
