<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CQualityPunishEdit.aspx.cs" Inherits="FineUIPro.Web.SES.CQualityPunishEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Contractor Quality Punishment</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="SimpleForm1" runat="server" />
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
                        <f:TextBox ID="txtFO_No" Label="Contract No." Required="true" ShowRedStar="true" AutoPostBack="true" OnTextChanged="txtText_TextChanged" runat="server" />
                        <f:TextBox ID="txtItemNo" Label="Item No." Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:RadioButtonList ID="rbIsFrame" Label="Framework Contract" AutoPostBack="false" runat="server">
                            <f:RadioItem Text="Framework contract" Value="1" />
                            <f:RadioItem Text="Other" Value="0" Selected="true" />
                        </f:RadioButtonList>
                        <f:TextBox ID="txtContractor" Label="Contractor" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtDiscispline" Label="Discipline" runat="server" />
                        <f:TextBox ID="txtLocation" Label="Location" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtViolationPerson" Label="Violation Person" runat="server" />
                        <f:TextBox ID="txtDescription" Label="Violation Description" Required="true" ShowRedStar="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:DropDownList ID="drpViolationClause" Label="Violation Clause" Required="true" ShowRedStar="true" AutoPostBack="true" OnSelectedIndexChanged="drpViolationClause_OnSelectedIndexChanged" runat="server" />
                        <f:DropDownList ID="drpViolationDegree" Label="Violation Degree"  runat="server">
                            <f:ListItem Text="First" Value="1" />
                            <f:ListItem Text="Second" Value="2" />
                            <f:ListItem Text="Third" Value="3" />
                        </f:DropDownList>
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
                        <f:TextBox ID="txtContractAdmin" Label="Contract Admin" Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtMainCoordinator" Label="Main Coordinator" Readonly="true" runat="server" />
                        <f:TextBox ID="txtMCDept" Label="MC Dept." Readonly="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtUserRepresentative" Label="User Representative" Readonly="true" runat="server" />
                        <f:DropDownList ID="drpViolationInspector" Label="Violation Inspector" EnableEdit="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtInspectionDep" Label="Inspection Dept." Readonly="true" runat="server" />
                        <f:DropDownList ID="drpBYC_RU" Label="BYC Resp. Dept." runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:TextBox ID="txtViolationRelatedSes" Label="Violation Related SES" Hidden="true" runat="server" />
                        <f:DropDownList ID="drpRequisitioner" Label="Requisitioner" EnableEdit="true" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:Panel ID="Panel3" ShowHeader="false" ShowBorder="false" Layout="HBox" runat="server">
                            <Items>
                                <f:Label ID="lblAttach" Label="Attachment" runat="server" />
                                <f:Button ID="btnAttach" Icon="Attach" Text="Upload" ToolTip="Upload the attachment" OnClick="btnAttach_Click" runat="server" />
                            </Items>
                        </f:Panel>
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
                        <f:GroupPanel ID="GPDep" Title="BYC Resp. Dept." Hidden="true" runat="server">
                            <Items>
                                <f:TextBox ID="txtViolationRelatedSes1" Label="Violation Related SES" runat="server" />
                            </Items>
                        </f:GroupPanel>
                    </Items>
                </f:FormRow>
                <f:FormRow>
                    <Items>
                        <f:GroupPanel ID="GPAudit" Title="Audit" Hidden="true" runat="server">
                            <Items>
                                <f:RadioButtonList ID="rbIsPass" Label="Result" runat="server">
                                    <f:RadioItem Text="Pass" Value="1" Selected="true" />
                                    <f:RadioItem Text="Not pass" Value="0" />
                                </f:RadioButtonList>
                                <f:TextBox ID="txtAuditResult" Label="Opinion" runat="server" />
                            </Items>
                        </f:GroupPanel>
                    </Items>
                </f:FormRow>
            </Rows>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:HiddenField ID="hdId" runat="server" />
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Icon="SystemSave" Text="Save" Hidden="true" ValidateForms="SimpleForm1" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" EnablePostBack="false" Text="Close" Icon="SystemClose" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Form>
        <f:Window ID="WindowAtt" Title="Attachment" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" IsModal="true" Width="700px" Height="500px">
        </f:Window>
    </form>
</body>
</html>
