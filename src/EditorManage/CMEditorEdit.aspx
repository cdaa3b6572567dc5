<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CMEditorEdit.aspx.cs" Inherits="FineUIPro.Web.EditorManage.CMEditorEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>CM Editor</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" AutoScroll="true">
            <Items>
                <f:GroupPanel ID="GroupPanel1" Title="Civil/Structure Forecast" runat="server">
                    <Items>
                        <f:Form ID="Form2" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                            <Items>
                                <f:DatePicker ID="txtCM_CC_RevisedStart" Label="F/A Start" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="cbCM_CC_RevisedStart" Text="Actual" runat="server" />
                                <f:DatePicker ID="txtCM_CC_RevisedEnd" Label="F/A End" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="cbCM_CC_RevisedEnd" Text="Actual" runat="server" />
                                <f:NumberBox ID="txtCM_CC_AcutalProgress" Label="Actual Progress (%)" NoDecimal="false" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel8" Title="Mech./E&amp;I Forecast" runat="server">
                    <Items>
                        <f:Form ID="Form3" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                            <Items>
                                <f:DatePicker ID="txtCM_CM_RevisedStart" Label="F/A Start" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="cbCM_CM_RevisedStart" Text="Actual" runat="server" />
                                <f:DatePicker ID="txtCM_CM_RevisedEnd" Label="F/A End" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:CheckBox ID="cbCM_CM_RevisedEnd" Text="Actual" runat="server" />
                                <f:NumberBox ID="txtCM_CM_AcutalProgress" Label="Actual Progress (%)" NoDecimal="false" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel2" Title="Milestones" runat="server">
                    <Items>
                        <f:Form ID="Form4" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                            <Items>
                                <f:DatePicker ID="txtCM_KickOffMetting" Label="Kick-off Meeting" DateFormatString="yyyy-MM-dd" runat="server" />
                                <f:DatePicker ID="txtCM_MA_MC" Label="MC" DateFormatString="yyyy-MM-dd" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel9" Title="Cost" runat="server">
                    <Items>
                        <f:Form ID="Form5" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                            <Items>
                                <f:NumberBox ID="txtCM_Cost" Label="Cost to Complete" NoDecimal="false" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel5" Title="Punch" runat="server">
                    <Items>
                        <f:Form ID="Form6" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                            <Items>
                                <f:CheckBox ID="chbNA" Text="N/A" AutoPostBack="true" OnCheckedChanged="chbNA_OnCheckedChanged" runat="server" />
                                <f:DatePicker ID="txtCM_Punch_CKilledDate" Label="C Killed Date" DateFormatString="yyyy-MM-dd" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel4" Title="Registration" runat="server">
                    <Items>
                        <f:Form ID="Form8" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                            <Items>
                                <f:DatePicker ID="txtDate_of_Registration" Label="Date of Registration" DateFormatString="yyyy-MM-dd" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
                <f:GroupPanel ID="GroupPanel3" Title="Remarks" runat="server">
                    <Items>
                        <f:Form ID="Form7" runat="server" ShowBorder="false" ShowHeader="false" LabelWidth="160px" LabelAlign="Right">
                            <Items>
                                <f:TextArea ID="txtCM_Remarks_Construction" Label="Construction" Height="60px" runat="server" />
                                <f:Label ID="Label1" runat="server" />
                                <f:Label ID="lblPMProcurement" runat="server" />
                                <f:TextArea ID="txtCM_Remarks_Procurement" Label="Procurement" Height="60px" runat="server" />
                                <f:TextArea ID="txtCM_Remarks_QualityHSE" Label="Quality/HSE" Height="60px" runat="server" />
                            </Items>
                        </f:Form>
                    </Items>
                </f:GroupPanel>
            </Items>
            <Toolbars>
                <f:Toolbar ID="Toolbar1" Position="Bottom" ToolbarAlign="Right" runat="server">
                    <Items>
                        <f:Button ID="btnCalculated" Text="Calculate progress" Icon="Calculator" OnClick="btnCalculated_Click" runat="server" />
                        <f:Button ID="btnSave" Text="Save" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                        <f:Button ID="btnClose" Text="Close" Icon="SystemClose" EnablePostBack="false" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
        </f:Panel>
    </form>
</body>
</html>
