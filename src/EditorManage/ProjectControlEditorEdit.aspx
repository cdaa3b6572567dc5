<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProjectControlEditorEdit.aspx.cs" Inherits="FineUIPro.Web.EditorManage.ProjectControlEditorEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>ProjectControl Editor</title>
</head>
<body>
<form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:GroupPanel ID="GroupPanel1" runat="server" Title="General">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form2" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:TextBox ID="txtJobNo" runat="server" Label="Job No" />
                        <f:TextBox ID="txtNotesLink" runat="server" Label="Notes Link" />
                        <f:DropDownList ID="drpProjectManager" runat="server" Label="Project Manager" />
                        <f:TextBox ID="txtAccount" runat="server" Label="Account" />
                        <f:DropDownList ID="drpJobType" runat="server" Label="Job Type" AutoPostBack="true" OnSelectedIndexChanged="drpJobType_SelectedIndexChanged" />
                        <f:DropDownList ID="drpProjType" runat="server" Label="Proj Type">
                            <f:ListItem Text="- Please select -" Value="0" Selected="true" />
                            <f:ListItem Text="CAPEX" Value="CAPEX" />
                            <f:ListItem Text="OPEX" Value="OPEX" />
                        </f:DropDownList>
                        <f:DropDownList ID="drpEMManager" runat="server" Label="EM Manager" />
                        <f:TextBox ID="txtNetworkNo" runat="server" Label="Network No" />
                        <f:DropDownList ID="drpJobStatus" runat="server" Label="Job Status" AutoPostBack="true" OnSelectedIndexChanged="drpJobStatus_SelectedIndexChanged" />
                        <f:NumberBox ID="txtOrginalBudget" runat="server" Label="Orginal Budget" NoDecimal="false" AutoPostBack="true" OnTextChanged="txtOrginalBudget_TextChanged" />
                        <f:DropDownList ID="drpConstManager" runat="server" Label="Const Manager" />
                        <f:TextBox ID="txtMOCFormNO" runat="server" Label="MOC Form No" />
                        <f:TextBox ID="txtJobTitle" runat="server" Label="Job Title" />
                        <f:TextBox ID="txtCostEffectvitity" runat="server" Label="Cost Effectvitity" />
                        <f:DropDownList ID="drpLeadBy" runat="server" Label="Lead By" />
                        <f:TextBox ID="txtCAPEXPlanNo" runat="server" Label="CAPEX Plan No" />
                        <f:DropDownList ID="drpBuCode" runat="server" Label="Bu Code" />
                        <f:NumberBox ID="txtPVIPrediction" runat="server" Label="PVI Prediction" NoDecimal="false" />
                        <f:DropDownList ID="drpOpre" runat="server" Label="Operation Rep" />
                        <f:TextBox ID="txtStudyWo" runat="server" Label="Study Wo" />
                        <f:DropDownList ID="drpCTEInvolved" runat="server" Label="CTE Involved">
                            <f:ListItem Text="N" Value="N" Selected="true" />
                            <f:ListItem Text="Y" Value="Y" />
                        </f:DropDownList>
                        <f:DatePicker ID="txtRevisedMCDate" runat="server" AutoPostBack="true" OnTextChanged="txtRevisedMCDate_OnTextChanged" Label="Revised MC Date" DateFormatString="yyyy-MM-dd" />
                        <f:DropDownList ID="drpPM_General_Priority" runat="server" Label="PM General Priority" />
                        <f:TextBox ID="txtFilesLink" runat="server" Label="Files Link" />
                        <f:TextBox ID="txtRemark" runat="server" Label="Remark" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel2" runat="server" Title="LP Schedule">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form3" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DatePicker ID="txtLPSchStart" runat="server" Label="LP Sch Start" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtLPSchEnd" runat="server" Label="LP Sch End" DateFormatString="yyyy-MM-dd" />
                        <f:NumberBox ID="txtLPProgress" runat="server" Label="LP Progress" NoDecimal="false" />
                        <f:Label ID="Label1" runat="server" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel3" runat="server" Title="Civil Schedule">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form4" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DatePicker ID="txtCCSchStart" runat="server" Label="CC Sch Start" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtCCSchEnd" runat="server" Label="CC Sch End" DateFormatString="yyyy-MM-dd" />
                        <f:NumberBox ID="txtCCProgress" runat="server" Label="CC Progress" NoDecimal="false" />
                        <f:Label ID="Label10" runat="server" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel4" runat="server" Title="Mech./E&amp;I Schedule">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form5" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DatePicker ID="txtCMSchStart" runat="server" Label="CM Sch Start" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtCMSchEnd" runat="server" Label="CM Sch End" DateFormatString="yyyy-MM-dd" />
                        <f:NumberBox ID="txtCMProgress" runat="server" Label="CM Progress" NoDecimal="false" />
                        <f:Label ID="Label11" runat="server" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel5" runat="server" Title="CI">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form6" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DropDownList ID="drpCIProcess" runat="server" Label="CI Process" />
                        <f:DropDownList ID="drpEquipment" runat="server" Label="Equipment" />
                        <f:DropDownList ID="drpInstrument" runat="server" Label="Instrument" />
                        <f:DropDownList ID="drpElectrical" runat="server" Label="Electrical" />
                        <f:DropDownList ID="drpCivil" runat="server" Label="Civil" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel6" runat="server" Title="Cost">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form7" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:NumberBox ID="txtChangedBudget" runat="server" Label="Changed Budget" NoDecimal="false" />
                        <f:NumberBox ID="txtCommitted_PRPO" runat="server" Label="Committed PRPO" NoDecimal="false" />
                        <f:NumberBox ID="txtCommitted_SSRs" runat="server" Label="Committed SSRs" NoDecimal="false" />
                        <f:NumberBox ID="txtActual" runat="server" Label="Actual" NoDecimal="false" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel7" runat="server" Title="Milestones">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form8" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DatePicker ID="txtMS_SR" runat="server" Label="MS SR" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtMS_Approval" runat="server" Label="MS Approval" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtMS_MC" runat="server" OnTextChanged="txtMS_MC_OnTextChanged" AutoPostBack="true" Label="MS MC" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtMS_Close" runat="server" Label="MS Close" DateFormatString="yyyy-MM-dd" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel15" runat="server" Title="Scope Changes">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form12" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:NumberBox ID="txtPM_SC_ApprovedQty" runat="server" Label="PM SC Approved Qty" NoDecimal="false" />
                        <f:NumberBox ID="txtPM_SC_ApprovedCost" runat="server" Label="PM SC Approved Cost" NoDecimal="false" />
                        <f:NumberBox ID="txtPM_SC_PendingQty" runat="server" Label="PM SC Pending Qty" NoDecimal="false" />
                        <f:NumberBox ID="txtPM_SC_PendingCost" runat="server" Label="PM SC Pending Cost" NoDecimal="false" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel12" runat="server" Title="RFSU Close">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form14" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DatePicker ID="txtRFSUCloseDate" runat="server" Label="RFSU Close Date" DateFormatString="yyyy-MM-dd" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel8" runat="server" Title="BC Close">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form9" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DatePicker ID="txtBC_CloseDate" runat="server" Label="BC Close Date" DateFormatString="yyyy-MM-dd" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel10" runat="server" Title="Cancel">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form10" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DatePicker ID="txtCancelDate" runat="server" Label="Cancel Date" DateFormatString="yyyy-MM-dd" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel11" runat="server" Title="Hold">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form13" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DatePicker ID="txtHold" runat="server" Label="Hold" DateFormatString="yyyy-MM-dd" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel9" runat="server" Title="Resource Plan">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form11" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DatePicker ID="txtResourcePlanReceived" runat="server" Label="Resource Plan Received" DateFormatString="yyyy-MM-dd" />
                    </Items>
                </f:Form>
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" runat="server">
                    <Items>
                        <f:HiddenField ID="hdAccount" runat="server" />
                        <f:HiddenField ID="hdNetworkDate" runat="server" />
                        <f:Button ID="btnEmail" runat="server" Text="Email" Hidden="true" OnClick="btnEmail_Click" />
                        <f:Button ID="btnCalculated" runat="server" Text="Calculated" Hidden="true" OnClick="btnCalculated_Click" />
                        <f:Button ID="btnSave" runat="server" Text="Save" Hidden="true" OnClick="btnSave_Click" />
                        <f:Button ID="btnClose" runat="server" Text="Close" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Panel>
</form>
</body>
</html>
