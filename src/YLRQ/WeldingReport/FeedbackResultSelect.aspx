<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FeedbackResultSelect.aspx.cs" Inherits="FineUIPro.Web.YLRQ.WeldingReport.FeedbackResultSelect" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>FeedbackResultSelect</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:DropDownBox ID="drpProject" runat="server" Label="项目" DataControlID="GridProject" EnableMultiSelect="true" AutoPostBack="true">
                    <PopPanel>
                        <f:Grid ID="GridProject" runat="server" DataKeyNames="ProjectId" DataIDField="ProjectId" DataTextField="ProjectCode" Hidden="true">
                            <Columns>
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" />
                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" />
                            </Columns>
                        </f:Grid>
                    </PopPanel>
                </f:DropDownBox>
                <f:TextBox ID="txtWeldingCode" runat="server" Label="txtWeldingCode" />
                <f:DropDownList ID="drpNdtType" runat="server" Label="drpNdtType" OnSelectedIndexChanged="drpNdtType_SelectedIndexChanged" AutoPostBack="true"></f:DropDownList>
                <f:DropDownList ID="drpState" runat="server" Label="drpState"></f:DropDownList>
                <f:CheckBox ID="ckbTrustDate" runat="server" Label="ckbTrustDate" OnCheckedChanged="ckbTrustDate_OnCheckedChanged" AutoPostBack="true" />
                <f:CheckBox ID="ckbFeedbackDate" runat="server" Label="ckbFeedbackDate" OnCheckedChanged="ckbFeedbackDate_OnCheckedChanged" AutoPostBack="true" />
                <f:DatePicker ID="txtStartDate" runat="server" Label="txtStartDate" DateFormatString="yyyy-MM-dd" />
                <f:DatePicker ID="txtEndDate" runat="server" Label="txtEndDate" DateFormatString="yyyy-MM-dd" />
                <f:Label ID="Label1" runat="server" Label="Label1" />
                <f:Button ID="BtnAnalyse" runat="server" Text="BtnAnalyse" OnClick="BtnAnalyse_Click" />
                <f:Button ID="btnSelectColumn" runat="server" Text="btnSelectColumn" OnClick="btnSelectColumn_Click" />
                <f:Button ID="btnOut" runat="server" Text="btnOut" OnClick="btnOut_Click" />
                <f:Grid ID="Grid1" runat="server" Title="FeedbackResultSelect" DataKeyNames="Id" DataIDField="Id" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" AllowPaging="true" PageSize="15" AllowSorting="true" >
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="55px"><ItemTemplate><asp:Label ID="labNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>'></asp:Label></ItemTemplate></f:TemplateField>
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="ProjectCode" />
                        <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" HeaderText="WeldingCode" />
                        <f:RenderField ColumnID="JointDesc" DataField="JointDesc" HeaderText="JointDesc" />
                        <f:RenderField ColumnID="STE_Code1" DataField="STE_Code1" HeaderText="STE_Code1" />
                        <f:RenderField ColumnID="STE_Code2" DataField="STE_Code2" HeaderText="STE_Code2" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" HeaderText="Thickness" />
                        <f:RenderField ColumnID="WeldLength" DataField="WeldLength" HeaderText="WeldLength" />
                        <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="WME_Name" />
                        <f:RenderField ColumnID="RepairMark" DataField="RepairMark" HeaderText="RepairMark" />
                        <f:RenderField ColumnID="NdtCode" DataField="NdtCode" HeaderText="NdtCode" />
                        <f:RenderField ColumnID="EntrustData" DataField="EntrustData" HeaderText="EntrustData" />
                        <f:RenderField ColumnID="FeedbackData" DataField="FeedbackData" HeaderText="FeedbackData" />
                        <f:RenderField ColumnID="RT_TrustCode" DataField="RT_TrustCode" HeaderText="RT_TrustCode" />
                        <f:RenderField ColumnID="RTTestResult" DataField="RTTestResult" HeaderText="RTTestResult" />
                        <f:RenderField ColumnID="PT_TrustCode" DataField="PT_TrustCode" HeaderText="PT_TrustCode" />
                        <f:RenderField ColumnID="PTTestResult" DataField="PTTestResult" HeaderText="PTTestResult" />
                        <f:RenderField ColumnID="MT_TrustCode" DataField="MT_TrustCode" HeaderText="MT_TrustCode" />
                        <f:RenderField ColumnID="MTTestResult" DataField="MTTestResult" HeaderText="MTTestResult" />
                        <f:RenderField ColumnID="UT_TrustCode" DataField="UT_TrustCode" HeaderText="UT_TrustCode" />
                        <f:RenderField ColumnID="UTTestResult" DataField="UTTestResult" HeaderText="UTTestResult" />
                        <f:RenderField ColumnID="PAUT_TrustCode" DataField="PAUT_TrustCode" HeaderText="PAUT_TrustCode" />
                        <f:RenderField ColumnID="PAUTTestResult" DataField="PAUTTestResult" HeaderText="PAUTTestResult" />
                        <f:RenderField ColumnID="TOFD_TrustCode" DataField="TOFD_TrustCode" HeaderText="TOFD_TrustCode" />
                        <f:RenderField ColumnID="TOFDTestResult" DataField="TOFDTestResult" HeaderText="TOFDTestResult" />
                        <f:RenderField ColumnID="HeatTreatmentType" DataField="HeatTreatmentType" HeaderText="HeatTreatmentType" />
                        <f:RenderField ColumnID="HotProessResultOK" DataField="HotProessResultOK" HeaderText="HotProessResultOK" />
                        <f:RenderField ColumnID="HardProessResultOK" DataField="HardProessResultOK" HeaderText="HardProessResultOK" />
                        <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="ProjectName" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" Label="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" Selected="true" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="FeedbackResultSelect" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="1000px" Height="600px" CloseAction="HidePostBack" OnClose="Window1_Close"></f:Window>
    </form>
</body>
</html>
