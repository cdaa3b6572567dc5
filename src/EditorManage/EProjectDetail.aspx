<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="EProjectDetail.aspx.cs" Inherits="FineUIPro.Web.EditorManage.EProjectDetail" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Project detail</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" AutoScroll="true">
            <Items>
        <f:GroupPanel ID="GroupPanelProjectPlanner" Title="Project Planner" EnableCollapse="true" runat="server">
            <Items>
                <f:GroupPanel ID="GroupPanel1" Title="General" runat="server">
                    <Items>
                        <f:Form ID="Form2" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextBox ID="txtJobNo" Label="Job No" Readonly="true" runat="server" />
                                <f:TextBox ID="txtNotesLink" Label="Notes Link" Readonly="true" runat="server" />
                                <f:TextBox ID="txtProjectManager" Label="Project Manager" Readonly="true" runat="server" />
                                <f:TextBox ID="txtAccount" Label="Account" Readonly="true" runat="server" />
                                <f:TextBox ID="txtJobType" Label="Job Type" Readonly="true" runat="server" />
                                <f:TextBox ID="txtFilesLink" Label="Files Link" Readonly="true" runat="server" />
                                <f:TextBox ID="txtEMManger" Label="EM Manager" Readonly="true" runat="server" />
                                <f:TextBox ID="txtNetworkNo" Label="Network No" Readonly="true" runat="server" />
                                <f:TextBox ID="txtJobStatus" Label="Job Status" Readonly="true" runat="server" />
                                <f:NumberBox ID="txtOrginalBudget" Label="Orginal Budget" Readonly="true" runat="server" />
                                <f:TextBox ID="txtConstManger" Label="Const Manager" Readonly="true" runat="server" />
                                <f:TextBox ID="txtMOCFormNO" Label="MOC Form No" Readonly="true" runat="server" />
                                <f:TextBox ID="txtJobTitle" Label="Job Title" Readonly="true" runat="server" />
                                <f:TextBox ID="txtCostEffectvitity" Label="Cost Effectvitity" Readonly="true" runat="server" />
                                <f:TextBox ID="txtLeadBy" Label="Lead By" Readonly="true" runat="server" />
                                <f:TextBox ID="txtCAPEXPlanNo" Label="CAPEX Plan No" Readonly="true" runat="server" />
                                <f:TextBox ID="txtBuCode" Label="Bu Code" Readonly="true" runat="server" />
                                <f:TextBox ID="txtPVIPrediction" Label="PVI Prediction" Readonly="true" runat="server" />
                                <f:TextBox ID="txtOprerationRep" Label="Operation Rep" Readonly="true" runat="server" />
                                <f:TextBox ID="txtRemark" Label="Remark" Readonly="true" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel2" Title="LP Schedule" runat="server">
                    <Items>
                        <f:Form ID="Form3" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextBox ID="txtLPSchStart" Label="LP Sch Start" Readonly="true" runat="server" />
                                <f:TextBox ID="txtLPSchEnd" Label="LP Sch End" Readonly="true" runat="server" />
                                <f:TextBox ID="txtLPProgress" Label="LP Progress" Readonly="true" runat="server" />
                                <f:Label ID="Label1" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel3" Title="Civil Schedule" runat="server">
                    <Items>
                        <f:Form ID="Form4" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextBox ID="txtCCSchStart" Label="CC Sch Start" Readonly="true" runat="server" />
                                <f:TextBox ID="txtCCSchEnd" Label="CC Sch End" Readonly="true" runat="server" />
                                <f:TextBox ID="txtCCProgress" Label="CC Progress" Readonly="true" runat="server" />
                                <f:Label ID="Label10" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel4" Title="Mech./E&amp;I Schedule" runat="server">
                    <Items>
                        <f:Form ID="Form5" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextBox ID="txtCMSchStart" Label="CM Sch Start" Readonly="true" runat="server" />
                                <f:TextBox ID="txtCMSchEnd" Label="CM Sch End" Readonly="true" runat="server" />
                                <f:TextBox ID="txtCMProgress" Label="CM Progress" Readonly="true" runat="server" />
                                <f:Label ID="Label11" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel5" Title="CI" runat="server">
                    <Items>
                        <f:Form ID="Form6" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextBox ID="txtCIProcess" Label="CI Process" Readonly="true" runat="server" />
                                <f:TextBox ID="txtEquipment" Label="Equipment" Readonly="true" runat="server" />
                                <f:TextBox ID="txtInstrument" Label="Instrument" Readonly="true" runat="server" />
                                <f:TextBox ID="txtElectrical" Label="Electrical" Readonly="true" runat="server" />
                                <f:TextBox ID="txtCivil" Label="Civil" Readonly="true" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel6" Title="Cost" runat="server">
                    <Items>
                        <f:Form ID="Form7" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:NumberBox ID="txtChangedBudget" Label="Changed Budget" Readonly="true" runat="server" />
                                <f:TextBox ID="txtCommitted_PRPO" Label="Committed PRPO" Readonly="true" runat="server" />
                                <f:TextBox ID="txtCommitted_SSRs" Label="Committed SSRs" Readonly="true" runat="server" />
                                <f:TextBox ID="txtActual" Label="Actual" Readonly="true" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel7" Title="Milestones" runat="server">
                    <Items>
                        <f:Form ID="Form8" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextBox ID="txtMS_SR" Label="MS SR" Readonly="true" runat="server" />
                                <f:TextBox ID="txtMS_Approval" Label="MS Approval" Readonly="true" runat="server" />
                                <f:TextBox ID="txtMS_MC" Label="MS MC" Readonly="true" runat="server" />
                                <f:TextBox ID="txtMS_Close" Label="MS Close" Readonly="true" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel8" Title="BC Close" runat="server">
                    <Items>
                        <f:Form ID="Form9" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:DatePicker ID="txtBC_CloseDate" Label="BC Close Date" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel9" Title="Cancel" runat="server">
                    <Items>
                        <f:Form ID="Form10" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:DatePicker ID="txtCancelDate" Label="Cancel Date" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel22" Title="Resource Plan" runat="server">
                    <Items>
                        <f:Form ID="Form22" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:DatePicker ID="txtResourcePlanReceived" Label="Resource Plan Received" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
            </Items>
        </f:GroupPanel>
        <f:GroupPanel ID="GroupPanel10" Title="PM" EnableCollapse="true" runat="server">
            <Items>
                <f:GroupPanel ID="GroupPanel17" Title="General" runat="server">
                    <Items>
                        <f:Form ID="Form18" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextBox ID="txtGeneral_CDI" Label="General CDI" Readonly="true" runat="server" />
                                <f:TextBox ID="txtGeneral_CostToComplete" Label="General Cost To Complete" Readonly="true" runat="server" />
                                <f:TextBox ID="txtGeneral_Priority" Label="General Priority" Readonly="true" runat="server" />
                                <f:TextBox ID="txtGeneral_Category" Label="General Category" Readonly="true" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel19" Title="Pressure Equipment" runat="server">
                    <Items>
                        <f:Form ID="Form21" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:CheckBox ID="cbPM_PressureVessel" Text="PM Pressure Vessel" Enabled="false" runat="server" />
                                <f:TextBox ID="txtPM_PressureVessel" Label="PM Pressure Vessel" Readonly="true" runat="server" />
                                <f:CheckBox ID="cbPM_PressurePiping" Text="PM Pressure Piping" Enabled="false" runat="server" />
                                <f:TextBox ID="txtPM_PressurePiping" Label="PM Pressure Piping" Readonly="true" runat="server" />
                                <f:CheckBox ID="cbPM_SQIB" Text="PM SQIB" Enabled="false" runat="server" />
                                <f:TextBox ID="txtPM_SQIB" Label="PM SQIB" Readonly="true" runat="server" />
                                <f:Label ID="Label26" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel23" Title="Scope Changes" runat="server">
                    <Items>
                        <f:Form ID="Form23" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextBox ID="txtSC_ApprovedQty" Label="SC Approved Qty" Readonly="true" runat="server" />
                                <f:TextBox ID="txtSC_ApprovedCost" Label="SC Approved Cost" Readonly="true" runat="server" />
                                <f:TextBox ID="txtSC_PendingQty" Label="SC Pending Qty" Readonly="true" runat="server" />
                                <f:TextBox ID="txtSC_PendingCost" Label="SC Pending Cost" Readonly="true" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel24" Title="Milestones" runat="server">
                    <Items>
                        <f:Form ID="Form24" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextBox ID="txtMA_JobReveive" Label="MA Job Reveive" Readonly="true" runat="server" />
                                <f:TextBox ID="txtMA_KickOffMeeting" Label="MA Kick Off Meeting" Readonly="true" runat="server" />
                                <f:TextBox ID="txtMA_SR" Label="MA SR" Readonly="true" runat="server" />
                                <f:TextBox ID="txtProjectApproval" Label="Project Approval" Readonly="true" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel25" Title="LLEP" runat="server">
                    <Items>
                        <f:Form ID="Form25" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextBox ID="txtLLEP_RevisedStart" Label="LLEP Revised Start" Readonly="true" runat="server" />
                                <f:TextBox ID="txtLLEP_RevisedEnd" Label="LLEP Revised End" Readonly="true" runat="server" />
                                <f:TextBox ID="txtLLEP_ActualProgress" Label="LLEP Actual Progress" Readonly="true" runat="server" />
                                <f:Label ID="Label28" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel20" Title="Study" runat="server">
                    <Items>
                        <f:Form ID="Form27" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:DatePicker ID="txtStartDate" Label="Start Date" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtEndDate" Label="End Date" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:Label ID="Label32" runat="server" />
                                <f:Label ID="Label33" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel26" Title="Remarks" runat="server">
                    <Items>
                        <f:Form ID="Form26" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextArea ID="txtRemarks_Engineering" Label="Remarks Engineering" Readonly="true" Height="60px" runat="server" />
                                <f:Label ID="lblCMProcurement" runat="server" />
                                <f:TextArea ID="txtRemarks_Procurement" Label="Remarks Procurement" Readonly="true" Height="60px" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel21" Title="Supporting Disciplines" runat="server">
                    <Items>
                        <f:Grid ID="Grid2" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="PMId" DataIDField="PMId">
                            <Columns>
                                <f:RenderField ColumnID="DisciplinesWBSCode" DataField="DisciplinesWBSCode" SortField="DisciplinesWBSCode" HeaderText="Code" Width="120px" />
                                <f:RenderField ColumnID="DisciplinesWBSName" DataField="DisciplinesWBSName" SortField="DisciplinesWBSName" HeaderText="Discipline" Width="120px" />
                                <f:RenderField ColumnID="WBS" DataField="WBS" SortField="WBS" HeaderText="WBS" Width="120px" />
                                <f:RenderField ColumnID="SchStart" DataField="SchStart" SortField="SchStart" HeaderText="Sch. Start" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="SchEnd" DataField="SchEnd" SortField="SchEnd" HeaderText="Sch. End" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="RevisedStart" DataField="RevisedStart" SortField="RevisedStart" HeaderText="Revised Start" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                                <f:RenderField ColumnID="RevisedEnd" DataField="RevisedEnd" SortField="RevisedEnd" HeaderText="Revised End" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                            </Columns>
                        </f:Grid>
                    </Items>
                </f:GroupPanel>
            </Items>
        </f:GroupPanel>
        <f:GroupPanel ID="GroupPanelCM" Title="CM" EnableCollapse="true" runat="server">
            <Items>
                <f:GroupPanel ID="GroupPanel11" Title="Civil Forecast" runat="server">
                    <Items>
                        <f:Form ID="Form12" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextBox ID="txtCCRevisedStart" Label="F/A Start" Readonly="true" runat="server" />
                                <f:TextBox ID="txtCCRevisedEnd" Label="F/A End" Readonly="true" runat="server" />
                                <f:TextBox ID="txtCCAcutalProgress" Label="Actual Progress (%)" Readonly="true" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel12" Title="Mech./E&amp;I Forecast" runat="server">
                    <Items>
                        <f:Form ID="Form13" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextBox ID="txtCM_RevisedStart" Label="F/A Start" Readonly="true" runat="server" />
                                <f:TextBox ID="txtCM_RevisedEnd" Label="F/A End" Readonly="true" runat="server" />
                                <f:TextBox ID="txtCM_AcutalProgress" Label="Actual Progress (%)" Readonly="true" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel18" Title="Milestones" runat="server">
                    <Items>
                        <f:Form ID="Form20" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:DatePicker ID="txtCM_KickOffMetting" Label="Kick-off Meeting" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtCM_MA_MC" Label="MC" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtCM_FC" Label="FC" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel13" Title="Cost" runat="server">
                    <Items>
                        <f:Form ID="Form14" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:NumberBox ID="txtCM_Cost" Label="Cost to Complete" Readonly="true" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel14" Title="Punch" runat="server">
                    <Items>
                        <f:Form ID="Form15" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:DatePicker ID="txtCM_Punch_CKilledDate" Label="C Killed Date" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel15" Title="Registration" runat="server">
                    <Items>
                        <f:Form ID="Form16" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:DatePicker ID="txtDate_of_Registration" Label="Date of Registration" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel16" Title="Remarks" runat="server">
                    <Items>
                        <f:Form ID="Form17" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextArea ID="txtConstruction" Label="Construction" Readonly="true" Height="60px" runat="server" />
                                <f:Label ID="Label15" runat="server" />
                                <f:Label ID="lblPMProcurement" runat="server" />
                                <f:TextArea ID="txtProcurement" Label="Procurement" Readonly="true" Height="60px" runat="server" />
                                <f:TextArea ID="txtQualityHSE" Label="Quality/HSE" Readonly="true" Height="60px" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
            </Items>
        </f:GroupPanel>
        <f:GroupPanel ID="GroupPanelSQIB" Title="SQIB" EnableCollapse="true" runat="server">
            <Items>
                        <f:Form ID="Form11" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:TextBox ID="txtPressureVessel" Label="Pressure Vessel" Readonly="true" runat="server" />
                                <f:TextBox ID="txtPressurePiping" Label="Pressure Piping" Readonly="true" runat="server" />
                                <f:TextBox ID="txtSQIB" Label="SQIB" Readonly="true" runat="server" />
                            </Items>
                        </f:Form>
            </Items>
        </f:GroupPanel>
        <f:GroupPanel ID="GroupPanelPermit" Title="Permit" EnableCollapse="true" runat="server">
            <Items>
                        <f:Form ID="Form19" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="170px" LabelAlign="Right">
                            <Items>
                                <f:Label ID="Label25" runat="server" />
                                <f:Label ID="Label27" runat="server" />
                                <f:Label ID="Label34" runat="server" />
                                <f:CheckBox ID="chkPermit_PS_EnvAssess" Text="Environmental Assessment" Enabled="false" runat="server" />
                                <f:DatePicker ID="txtPermit_PS_EnvAssess" Label="Permit PS Env Assess" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtPermit_PPA_EnvAssess" Label="Permit PPA Env Assess" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="chkPermit_PS_EnergySaving" Text="Energy Saving" Enabled="false" runat="server" />
                                <f:DatePicker ID="txtPermit_PS_EnergySaving" Label="Permit PS Energy Saving" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtPermit_PPA_EnergySaving" Label="Permit PPA Energy Saving" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="chkPermit_PS_ProjectRegistr" Text="Project Registration" Enabled="false" runat="server" />
                                <f:DatePicker ID="txtPermit_PS_ProjectRegistr" Label="Permit PS Project Registr" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtPermit_PPA_ProjectRegistration" Label="Permit PPA Project Registration" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="chkPermit_PS_PlanningPermit" Text="Planning Permit" Enabled="false" runat="server" />
                                <f:DatePicker ID="txtPermit_PS_PlanningPermit" Label="Permit PS Planning Permit" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtPermit_PPA_PlanningPermit" Label="Permit PPA Planning Permit" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="chkPermit_PS_SafetyConReview" Text="Safety Concept Review" Enabled="false" runat="server" />
                                <f:DatePicker ID="txtPermit_PS_SafetyConReview" Label="Permit PS Safety Con Review" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtPermit_PPA_SafetyConRev" Label="Permit PPA Safety Con Rev" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="chkPermit_PS_SafetyDesginReview" Text="Safety Design Review" Enabled="false" runat="server" />
                                <f:DatePicker ID="txtPermit_PS_SafetyDesginReview" Label="Permit PS Safety Desgin Review" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtPermit_PPA_SafetyDesignRev" Label="Permit PPA Safety Design Rev" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="chkPermit_PS_FFDesginReview" Text="Fire Fighting Design Review" Enabled="false" runat="server" />
                                <f:DatePicker ID="txtPermit_PS_FFDesginReview" Label="Permit PS FFDesgin Review" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtPermit_PPA_FFDesignReview" Label="Permit PPA FFDesign Review" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="chkPermit_PS_ConstPermit" Text="Construction Permit" Enabled="false" runat="server" />
                                <f:DatePicker ID="txtPermit_PS_ConstPermit" Label="Permit PS Const Permit" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtPermit_PA_ConstPermit" Label="Permit PA Const Permit" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="chkPermit_PS_SafetyFinalAcc" Text="Safety Final Acceptance" Enabled="false" runat="server" />
                                <f:DatePicker ID="txtPermit_PS_SafetyFinalAcc" Label="Permit PS Safety Final Acc" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtPermit_PA_SafetyFinalACC" Label="Permit PA Safety Final ACC" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="chkPermit_PS_FFFinalAcc" Text="Fire Fighting Final Acceptance" Enabled="false" runat="server" />
                                <f:DatePicker ID="txtPermit_PS_FFFinalAcc" Label="Permit PS FFFinal Acc" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtPermit_PA_FFFinalACC" Label="Permit PA FFFinal ACC" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="chkPermit_PS_EnvFinalAcc" Text="Environmental Final Acceptance" Enabled="false" runat="server" />
                                <f:DatePicker ID="txtPermit_PS_EnvFinalAcc" Label="Permit PS Env Final Acc" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtPermit_PA_EnvFinalACC" Label="Permit PA Env Final ACC" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="chkPermit_PS_ArchiveAccep" Text="Archive Acceptance" Enabled="false" runat="server" />
                                <f:DatePicker ID="txtPermit_PS_ArchiveAccep" Label="Permit PS Archive Accep" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:Label ID="Label35" runat="server" />
                                <f:CheckBox ID="chkPermit_PS_3rdConstJian" Text="3rd Party Construction Supervision" Enabled="false" runat="server" />
                                <f:DatePicker ID="txtPermit_PS_3rdConstJian" Label="Permit PS 3rd Const Jian" Readonly="true" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:Label ID="Label36" runat="server" />
                            </Items>
                        </f:Form>
            </Items>
        </f:GroupPanel>
        <f:GroupPanel ID="GroupPanelTDC" Title="TDC" EnableCollapse="true" runat="server">
            <Items>
                <f:Grid ID="GridTDC" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="TDCId" DataIDField="TDCId" AllowSorting="true" OnSort="GridTDC_Sort" AllowPaging="true" IsDatabasePaging="true" PageSize="10" OnPageIndexChange="GridTDC_PageIndexChange">
                    <Columns>
                        <f:RenderField ColumnID="Type" DataField="Type" SortField="Type" HeaderText="Type" Width="120px" />
                        <f:RenderField ColumnID="Disc" DataField="Disc" SortField="Disc" HeaderText="Disc" Width="120px" />
                        <f:RenderField ColumnID="A1Pages" DataField="A1Pages" SortField="A1Pages" HeaderText="A1 Pages" Width="120px" />
                        <f:RenderField ColumnID="ReceiveHC" DataField="ReceiveHC" SortField="ReceiveHC" HeaderText="Receive HC" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="ReceivePDF" DataField="ReceivePDF" SortField="ReceivePDF" HeaderText="Receive PDF" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="ReceiveNative" DataField="ReceiveNative" SortField="ReceiveNative" HeaderText="Receive Native" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="PublishPDF" DataField="PublishPDF" SortField="PublishPDF" HeaderText="Publish PDF" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="PublishNative" DataField="PublishNative" SortField="PublishNative" HeaderText="Publish Native" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="Remarks" DataField="Remarks" SortField="Remarks" HeaderText="Remarks" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator2" runat="server" />
                        <f:ToolbarText ID="ToolbarText2" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlTDCPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlTDCPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:GroupPanel>
        <f:GroupPanel ID="GroupPanelLessonLearned" Title="Lessons Learned" EnableCollapse="true" runat="server">
            <Items>
                <f:Grid ID="GridLessonLearned" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="LessonsLearnedId" DataIDField="LessonsLearnedId" AllowSorting="true" OnSort="GridLessonLearned_Sort" AllowPaging="true" IsDatabasePaging="true" PageSize="10" OnPageIndexChange="GridLessonLearned_PageIndexChange">
                    <Columns>
                        <f:RenderField ColumnID="Id" DataField="Id" SortField="Id" HeaderText="Id" Width="120px" />
                        <f:RenderField ColumnID="JobNo" DataField="JobNo" SortField="JobNo" HeaderText="Job No" Width="120px" />
                        <f:RenderField ColumnID="PostBy" DataField="PostBy" SortField="PostBy" HeaderText="Post By" Width="120px" />
                        <f:RenderField ColumnID="EntryDate" DataField="EntryDate" SortField="EntryDate" HeaderText="Entry Date" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="AppliedDiscip" DataField="AppliedDiscip" SortField="AppliedDiscip" HeaderText="Applied Discipline" Width="120px" />
                        <f:RenderField ColumnID="Stage" DataField="Stage" SortField="Stage" HeaderText="Stage" Width="120px" />
                        <f:RenderField ColumnID="Keyword" DataField="Keyword" SortField="Keyword" HeaderText="Keyword" Width="120px" />
                        <f:RenderField ColumnID="Description" DataField="Description" SortField="Description" HeaderText="Description" Width="120px" />
                        <f:RenderField ColumnID="RootCause" DataField="RootCause" SortField="RootCause" HeaderText="Root Cause" Width="120px" />
                        <f:RenderField ColumnID="LessonLearned" DataField="LessonLearned" SortField="LessonLearned" HeaderText="Lesson Learned" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:GroupPanel>
        <f:GroupPanel ID="GroupPanelAreaConcern" Title="Area Concern" EnableCollapse="true" runat="server">
            <Items>
                <f:Grid ID="GridAreaConcern" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="AreaConcernId" DataIDField="AreaConcernId" AllowSorting="true" OnSort="GridAreaConcern_Sort" AllowPaging="true" IsDatabasePaging="true" PageSize="10" OnPageIndexChange="GridAreaConcern_PageIndexChange">
                    <Columns>
                        <f:RenderField ColumnID="SN" DataField="SN" SortField="SN" HeaderText="SN" Width="120px" />
                        <f:RenderField ColumnID="EntryDate" DataField="EntryDate" SortField="EntryDate" HeaderText="Entry Date" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="CreatedByName" DataField="CreatedByName" SortField="CreatedByName" HeaderText="Created By" Width="120px" />
                        <f:RenderField ColumnID="CategoryCauseName" DataField="CategoryCauseName" SortField="CategoryCauseName" HeaderText="Category/Cause" Width="120px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator3" runat="server" />
                        <f:ToolbarText ID="ToolbarText3" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlAreaConcern" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlAreaConcern_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:GroupPanel>
        <f:GroupPanel ID="GroupPanelPunch" Title="Punch" EnableCollapse="true" runat="server">
            <Items>
                <f:Grid ID="GridPunch" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="PunchId" DataIDField="PunchId" AllowSorting="true" OnSort="GridPunch_Sort" AllowPaging="true" IsDatabasePaging="true" PageSize="10" OnPageIndexChange="GridPunch_PageIndexChange">
                    <Columns>
                        <f:RenderField ColumnID="TagNo" DataField="TagNo" SortField="TagNo" HeaderText="Tag No" Width="120px" />
                        <f:RenderField ColumnID="ClassName" DataField="ClassName" SortField="ClassName" HeaderText="Class" Width="120px" />
                        <f:RenderField ColumnID="DisciplineName" DataField="DisciplineName" SortField="DisciplineName" HeaderText="Discipline" Width="120px" />
                        <f:RenderField ColumnID="Area" DataField="Area" SortField="Area" HeaderText="Area" Width="120px" />
                        <f:RenderField ColumnID="Description" DataField="Description" SortField="Description" HeaderText="Description" Width="120px" />
                        <f:RenderField ColumnID="ActionType" DataField="ActionType" SortField="ActionType" HeaderText="Action Type" Width="120px" />
                        <f:RenderField ColumnID="RespUnitPerson" DataField="RespUnitPerson" SortField="RespUnitPerson" HeaderText="Resp. Unit/Person" Width="120px" />
                        <f:RenderField ColumnID="InitiatedByName" DataField="InitiatedByName" SortField="InitiatedByName" HeaderText="Initiated By" Width="120px" />
                        <f:RenderField ColumnID="InitiatedByDate" DataField="InitiatedByDate" SortField="InitiatedByDate" HeaderText="Initiated Date" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="PlanedFinishDate" DataField="PlanedFinishDate" SortField="PlanedFinishDate" HeaderText="Planed Finish" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator4" runat="server" />
                        <f:ToolbarText ID="ToolbarText4" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlPunch" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPunch_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:GroupPanel>
        <f:GroupPanel ID="GroupPanelFCRLog" Title="FCR Log" EnableCollapse="true" runat="server">
            <Items>
                <f:Grid ID="GridFCRLog" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="FCRLogId" DataIDField="FCRLogId" AllowSorting="true" OnSort="GridFCRLog_Sort" AllowPaging="true" IsDatabasePaging="true" PageSize="10" OnPageIndexChange="GridFCRLog_PageIndexChange">
                    <Columns>
                        <f:RenderField ColumnID="FCRNo" DataField="FCRNo" SortField="FCRNo" HeaderText="FCR No" Width="120px" />
                        <f:RenderField ColumnID="DisciplineName" DataField="DisciplineName" SortField="DisciplineName" HeaderText="Discipline" Width="120px" />
                        <f:RenderField ColumnID="CategoryName" DataField="CategoryName" SortField="CategoryName" HeaderText="Category" Width="120px" />
                        <f:RenderField ColumnID="InitiatorName" DataField="InitiatorName" SortField="InitiatorName" HeaderText="Initiator" Width="120px" />
                        <f:RenderField ColumnID="DesignReason" DataField="DesignReason" SortField="DesignReason" HeaderText="Design Reason" Width="120px" />
                        <f:RenderField ColumnID="CDIName" DataField="CDIName" SortField="CDIName" HeaderText="C/D/I" Width="120px" />
                        <f:RenderField ColumnID="TDCRecDate" DataField="TDCRecDate" SortField="TDCRecDate" HeaderText="TDC Rec. Date" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="FCRIssueDate" DataField="FCRIssueDate" SortField="FCRIssueDate" HeaderText="FCR Issue Date" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="ConReturnDate" DataField="ConReturnDate" SortField="ConReturnDate" HeaderText="Con. Return Date" Width="120px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="CostYorN" DataField="CostYorN" SortField="CostYorN" HeaderText="Cost Y/N" Width="120px" />
                        <f:RenderField ColumnID="CostCNY" DataField="CostCNY" SortField="CostCNY" HeaderText="Cost(CNY)" Width="120px" />
                        <f:RenderField ColumnID="SchYorN" DataField="SchYorN" SortField="SchYorN" HeaderText="Sch. Y/N" Width="120px" />
                        <f:RenderField ColumnID="SchDays" DataField="SchDays" SortField="SchDays" HeaderText="Sch. Days" Width="120px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="Remark" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator5" runat="server" />
                        <f:ToolbarText ID="ToolbarText5" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlFCRLog" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlFCRLog_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:GroupPanel>
        <f:GroupPanel ID="GroupPanelKeyQuantity" Title="Key Quantity" EnableCollapse="true" runat="server">
            <Items>
                <f:Grid ID="GridKeyQuantity" runat="server" ShowHeader="false" ShowBorder="true" DataKeyNames="KeyQuantityId" DataIDField="KeyQuantityId" AllowSorting="true" OnSort="GridKeyQuantity_Sort" AllowPaging="true" IsDatabasePaging="true" PageSize="10" OnPageIndexChange="GridKeyQuantity_PageIndexChange">
                    <Columns>
                        <f:RenderField ColumnID="TypeName" DataField="TypeName" SortField="TypeName" HeaderText="Type" Width="120px" />
                        <f:RenderField ColumnID="Identifier" DataField="Identifier" SortField="Identifier" HeaderText="Identifier" Width="120px" />
                        <f:RenderField ColumnID="Descipline" DataField="Descipline" SortField="Descipline" HeaderText="Descipline" Width="120px" />
                        <f:RenderField ColumnID="QuantityDesctiption" DataField="QuantityDesctiption" SortField="QuantityDesctiption" HeaderText="Quantity Desctiption" Width="120px" />
                        <f:RenderField ColumnID="PlanMHRsUnit" DataField="PlanMHRsUnit" SortField="PlanMHRsUnit" HeaderText="Plan MHRs/Unit" Width="120px" />
                        <f:RenderField ColumnID="InputQuantity" DataField="InputQuantity" SortField="InputQuantity" HeaderText="Input Quantity" Width="120px" />
                        <f:RenderField ColumnID="PlanMHRs" DataField="PlanMHRs" SortField="PlanMHRs" HeaderText="Plan MHRs" Width="120px" />
                        <f:RenderField ColumnID="ActualMHRs" DataField="ActualMHRs" SortField="ActualMHRs" HeaderText="Actual MHRs" Width="120px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator6" runat="server" />
                        <f:ToolbarText ID="ToolbarText6" runat="server" Text="Records per page:" />
                        <f:DropDownList ID="ddlKeyQuantity" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlKeyQuantity_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:GroupPanel>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
