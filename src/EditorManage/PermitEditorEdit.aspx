<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PermitEditorEdit.aspx.cs" Inherits="FineUIPro.Web.EditorManage.PermitEditorEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>Permit Editor</title>
</head>
<body>
<form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:Form ID="Form2" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:Label ID="Label1" runat="server" />
                        <f:Label ID="Label2" runat="server" />
                        <f:Label ID="Label3" runat="server" />
                        <f:CheckBox ID="chkPermit_PS_EnvAssess" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox_CheckedChanged" Text="Environmental Assessment" />
                        <f:DatePicker ID="txtPermit_PS_EnvAssess" runat="server" Label="Permit PS Env Assess" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPermit_PPA_EnvAssess" runat="server" Label="Permit PPA Env Assess" DateFormatString="yyyy-MM-dd" />
                        <f:CheckBox ID="chkPermit_PS_EnergySaving" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox_CheckedChanged" Text="Energy Saving" />
                        <f:DatePicker ID="txtPermit_PS_EnergySaving" runat="server" Label="Permit PS Energy Saving" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPermit_PPA_EnergySaving" runat="server" Label="Permit PPA Energy Saving" DateFormatString="yyyy-MM-dd" />
                        <f:CheckBox ID="chkPermit_PS_ProjectRegistr" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox_CheckedChanged" Text="Project Registration" />
                        <f:DatePicker ID="txtPermit_PS_ProjectRegistr" runat="server" Label="Permit PS Project Registr" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPermit_PPA_ProjectRegistration" runat="server" Label="Permit PPA Project Registration" DateFormatString="yyyy-MM-dd" />
                        <f:CheckBox ID="chkPermit_PS_PlanningPermit" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox_CheckedChanged" Text="Planning Permit" />
                        <f:DatePicker ID="txtPermit_PS_PlanningPermit" runat="server" Label="Permit PS Planning Permit" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPermit_PPA_PlanningPermit" runat="server" Label="Permit PPA Planning Permit" DateFormatString="yyyy-MM-dd" />
                        <f:CheckBox ID="chkPermit_PS_SafetyConReview" runat="server" AutoPostBack="true" OnCheckedChanged="CheckBox_CheckedChanged" Text="Safety Concept Review" />
                        <f:DatePicker ID="txtPermit_PS_SafetyConReview" runat="server" Label="Permit PS Safety Con Review" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPermit_PPA_SafetyConRev" runat="server" Label="Permit PPA Safety Con Rev" DateFormatString="yyyy-MM-dd" />
                        <f:CheckBox ID="chkPermit_PS_SafetyDesginReview" runat="server" Text="Safety Design Review" />
                        <f:DatePicker ID="txtPermit_PS_SafetyDesginReview" runat="server" Label="Permit PS Safety Desgin Review" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPermit_PPA_SafetyDesignRev" runat="server" Label="Permit PPA Safety Design Rev" DateFormatString="yyyy-MM-dd" />
                        <f:CheckBox ID="chkPermit_PS_FFDesginReview" runat="server" Text="Fire Fighting Design Review" />
                        <f:DatePicker ID="txtPermit_PS_FFDesginReview" runat="server" Label="Permit PS FFDesgin Review" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPermit_PPA_FFDesignReview" runat="server" Label="Permit PPA FFDesign Review" DateFormatString="yyyy-MM-dd" />
                        <f:CheckBox ID="chkPermit_PS_ConstPermit" runat="server" Text="Construction Permit" />
                        <f:DatePicker ID="txtPermit_PS_ConstPermit" runat="server" Label="Permit PS Const Permit" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPermit_PA_ConstPermit" runat="server" Label="Permit PA Const Permit" DateFormatString="yyyy-MM-dd" />
                        <f:CheckBox ID="chkPermit_PS_SafetyFinalAcc" runat="server" Text="Safety Final Acceptance" />
                        <f:DatePicker ID="txtPermit_PS_SafetyFinalAcc" runat="server" Label="Permit PS Safety Final Acc" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPermit_PA_SafetyFinalACC" runat="server" Label="Permit PA Safety Final ACC" DateFormatString="yyyy-MM-dd" />
                        <f:CheckBox ID="chkPermit_PS_FFFinalAcc" runat="server" Text="Fire Fighting Final Acceptance" />
                        <f:DatePicker ID="txtPermit_PS_FFFinalAcc" runat="server" Label="Permit PS FFFinal Acc" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPermit_PA_FFFinalACC" runat="server" Label="Permit PA FFFinal ACC" DateFormatString="yyyy-MM-dd" />
                        <f:CheckBox ID="chkPermit_PS_EnvFinalAcc" runat="server" Text="Environmental Final Acceptance" />
                        <f:DatePicker ID="txtPermit_PS_EnvFinalAcc" runat="server" Label="Permit PS Env Final Acc" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPermit_PA_EnvFinalACC" runat="server" Label="Permit PA Env Final ACC" DateFormatString="yyyy-MM-dd" />
                        <f:CheckBox ID="chkPermit_PS_ArchiveAccep" runat="server" Text="Archive Acceptance" />
                        <f:DatePicker ID="txtPermit_PS_ArchiveAccep" runat="server" Label="Permit PS Archive Accep" DateFormatString="yyyy-MM-dd" />
                        <f:Label ID="Label4" runat="server" />
                        <f:CheckBox ID="chkPermit_PS_3rdConstJian" runat="server" Text="3rd Party Construction Supervision" />
                        <f:DatePicker ID="txtPermit_PS_3rdConstJian" runat="server" Label="Permit PS 3rd Const Jian" DateFormatString="yyyy-MM-dd" />
                        <f:Label ID="Label5" runat="server" />
                    </Items>
                </f:Form>
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:Button ID="btnSave" runat="server" Text="Save" Hidden="true" OnClick="btnSave_Click" />
                        <f:Button ID="btnClose" runat="server" Text="Close" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Panel>
</form>
</body>
</html>
