<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PMEditorEdit.aspx.cs" Inherits="FineUIPro.Web.EditorManage.PMEditorEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>PM Editor</title>
</head>
<body>
<form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" AutoSizePanelID="Panel1" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true">
            <Items>
                <f:GroupPanel ID="gpPM" runat="server" Title="PM">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel1" runat="server" Title="General">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form2" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DropDownList ID="drpPM_General_CDI" runat="server" Label="PM General CDI" />
                        <f:DropDownList ID="drpOutSourceType" runat="server" Label="Out Source Type">
                            <f:ListItem Text="- Please select -" Value="0" Selected="true" />
                            <f:ListItem Text="Full Outsource" Value="Full Outsource" />
                            <f:ListItem Text="Partial Outsource" Value="Partial Outsource" />
                            <f:ListItem Text="In-house" Value="In-house" />
                        </f:DropDownList>
                        <f:NumberBox ID="txtPM_General_CostToComplete" runat="server" Label="PM General Cost To Complete" NoDecimal="false" />
                        <f:DropDownList ID="drpPM_General_Category" runat="server" Label="PM General Category" />
                        <f:DropDownList ID="drpCritical" runat="server" Label="Critical">
                            <f:ListItem Text="- Please select -" Value="null" Selected="true" />
                            <f:ListItem Text="Yes" Value="Yes" />
                            <f:ListItem Text="No" Value="No" />
                        </f:DropDownList>
                        <f:DropDownList ID="drpReasonForCritical" runat="server" Label="Reason For Critical" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel17" runat="server" Title="Pressure Equipment">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form18" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:Label ID="Label6" runat="server" />
                        <f:CheckBox ID="cbPM_PressureVessel" runat="server" AutoPostBack="true" OnCheckedChanged="PressureVessel_OnCheckedChanged" Text="PM Pressure Vessel" />
                        <f:DatePicker ID="txtPM_PressureVessel" runat="server" OnTextChanged="txtPM_PressureVessel_TextChanged" AutoPostBack="true" Label="PM Pressure Vessel" DateFormatString="yyyy-MM-dd" />
                        <f:Label ID="Label7" runat="server" />
                        <f:CheckBox ID="cbPM_PressurePiping" runat="server" AutoPostBack="true" OnCheckedChanged="PressurePiping_OnCheckedChanged" Text="PM Pressure Piping" />
                        <f:DatePicker ID="txtPM_PressurePiping" runat="server" OnTextChanged="txtPM_PressurePiping_TextChanged" AutoPostBack="true" Label="PM Pressure Piping" DateFormatString="yyyy-MM-dd" />
                        <f:Label ID="Label4" runat="server" />
                        <f:CheckBox ID="cbPM_SQIB" runat="server" AutoPostBack="true" OnCheckedChanged="SQIB_OnCheckedChanged" Text="PM SQIB" />
                        <f:DatePicker ID="txtPM_SQIB" runat="server" OnTextChanged="txtPM_SQIB_TextChanged" AutoPostBack="true" Label="PM SQIB" DateFormatString="yyyy-MM-dd" />
                        <f:Label ID="Label26" runat="server" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel8" runat="server" Title="Milestones">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form3" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DatePicker ID="txtPM_MA_JobReveive" runat="server" Label="PM MA Job Reveive" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPM_MA_KickOffMeeting" runat="server" Label="PM MA Kick Off Meeting" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPM_MA_SR" runat="server" Label="PM MA SR" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPM_MA_ProjectApproval" runat="server" Label="PM MA Project Approval" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPlanning_Approval" runat="server" Label="Planning Approval" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPre_Approval" runat="server" Label="Pre Approval" DateFormatString="yyyy-MM-dd" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel2" runat="server" Title="LLEP">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form4" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DatePicker ID="txtPM_LLEP_RevisedStart" runat="server" Label="PM LLEP Revised Start" DateFormatString="yyyy-MM-dd" />
                        <f:CheckBox ID="cbLLEP_RevisedStart" runat="server" Text="LLEP Revised Start" />
                        <f:DatePicker ID="txtPM_LLEP_RevisedEnd" runat="server" Label="PM LLEP Revised End" DateFormatString="yyyy-MM-dd" />
                        <f:CheckBox ID="cbLLEP_RevisedEnd" runat="server" Text="LLEP Revised End" />
                        <f:NumberBox ID="txtPM_LLEP_ActualProgress" runat="server" Label="PM LLEP Actual Progress" NoDecimal="false" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel3" runat="server" Title="Study">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form5" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DatePicker ID="txtStartDate" runat="server" Label="Start Date" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtEndDate" runat="server" Label="End Date" DateFormatString="yyyy-MM-dd" />
                        <f:Label ID="Label2" runat="server" />
                        <f:Label ID="Label1" runat="server" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel6" runat="server" Title="Engineering">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Form ID="Form6" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                    <Items>
                        <f:DatePicker ID="txtPlanEHSReview_Files" runat="server" Label="Plan EHSReview Files" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtEHSReview_Files" runat="server" Label="EHSReview Files" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtEHSReview_Files_Meeting" runat="server" Label="EHSReview Files Meeting" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtEstimate_Worksheet" runat="server" Label="Estimate Worksheet" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtBudget" runat="server" Label="Budget" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtTecoAlarm_Study" runat="server" Label="Teco Alarm Study" DateFormatString="yyyy-MM-dd" />
                        <f:DatePicker ID="txtPlan_IFC" runat="server" Label="Plan IFC" DateFormatString="yyyy-MM-dd" />
                        <f:DropDownList ID="drpDelaybyteam1" runat="server" Label="Delaybyteam1" />
                        <f:DropDownList ID="drpDelaybypersonel1" runat="server" Label="Delaybypersonel1" />
                        <f:TextBox ID="txtRemark1" runat="server" Label="Remark1" />
                        <f:DropDownList ID="drpDelaybyteam2" runat="server" Label="Delaybyteam2" />
                        <f:DropDownList ID="drpDelaybypersonel2" runat="server" Label="Delaybypersonel2" />
                        <f:TextBox ID="txtRemark2" runat="server" Label="Remark2" />
                        <f:DropDownList ID="drpDelaybyteam3" runat="server" Label="Delaybyteam3" />
                        <f:DropDownList ID="drpDelaybypersonel3" runat="server" Label="Delaybypersonel3" />
                        <f:TextBox ID="txtRemark3" runat="server" Label="Remark3" />
                    </Items>
                </f:Form>
                <f:GroupPanel ID="GroupPanel5" runat="server" Title="Remarks">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Panel ID="Panel5" runat="server" ShowBorder="false" ShowHeader="false">
                    <Items>
                        <f:TextArea ID="txtPM_Remarks_Engineering" runat="server" Label="PM Remarks Engineering" Height="60px" />
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel2" runat="server" ShowBorder="false" ShowHeader="false">
                    <Items>
                        <f:Label ID="Label5" runat="server" />
                        <f:Label ID="lblCMProcurement" runat="server" Label="CMProcurement" />
                    </Items>
                </f:Panel>
                <f:Panel ID="Panel6" runat="server" ShowBorder="false" ShowHeader="false">
                    <Items>
                        <f:TextArea ID="txtPM_Remarks_Procurement" runat="server" Label="PM Remarks Procurement" Height="60px" />
                    </Items>
                </f:Panel>
                <f:GroupPanel ID="gpEM" runat="server" Title="EM">
                    <Items>

                    </Items>
                </f:GroupPanel>
                <f:Panel ID="Panel8" runat="server" ShowBorder="false" ShowHeader="false">
                    <Items>
                    </Items>
                </f:Panel>
                <f:Grid ID="Grid1" runat="server" ShowHeader="false" ShowBorder="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="PMId" DataIDField="PMId" OnRowDataBound="Grid1_RowDataBound">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar1" Position="Top" runat="server">
                            <Items>
                                <f:Button ID="btnCalculated" runat="server" Text="Calculated" Hidden="true" OnClick="btnCalculated_Click" />
                                <f:Button ID="btnSave" runat="server" Text="Save" Hidden="true" OnClick="btnSave_Click" />
                                <f:Button ID="btnClose" runat="server" Text="Close" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RenderField ColumnID="DisciplinesWBSCode" DataField="DisciplinesWBSCode" HeaderText="WBS Code" Width="120px" />
                        <f:RenderField ColumnID="DisciplinesWBSName" DataField="DisciplinesWBSName" HeaderText="Discipline" Width="200px" />
                        <f:RenderField ColumnID="SchStart" DataField="SchStart" HeaderText="Sch Start" Width="130px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                            <Editor><f:DatePicker ID="SchStart" DateFormatString="yyyy-MM-dd" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="SchEnd" DataField="SchEnd" HeaderText="Sch End" Width="130px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                            <Editor><f:DatePicker ID="SchEnd" DateFormatString="yyyy-MM-dd" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="RevisedStart" DataField="RevisedStart" HeaderText="F/A Start" Width="130px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                            <Editor><f:DatePicker ID="RevisedStart" DateFormatString="yyyy-MM-dd" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="RevisedEnd" DataField="RevisedEnd" HeaderText="F/A End" Width="130px" Renderer="Date" RendererArgument="yyyy-MM-dd">
                            <Editor><f:DatePicker ID="RevisedEnd" DateFormatString="yyyy-MM-dd" runat="server" /></Editor>
                        </f:RenderField>
                        <f:RenderCheckField ColumnID="RevisedStartIsAct" DataField="RevisedStartIsAct" HeaderText="Actual" Width="70px" />
                        <f:RenderCheckField ColumnID="RevisedEndIsAct" DataField="RevisedEndIsAct" HeaderText="Actual" Width="70px" />
                    </Columns>
                </f:Grid>
            </Items>
        </f:Panel>
        <asp:Label ID="lblActual_IFC" runat="server" />
</form>
</body>
</html>
