<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FeedbackResultSelect.aspx.cs" Inherits="FineUIPro.Web.YLRQ.WeldingReport.FeedbackResultSelect" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>反馈结果查询</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:DropDownBox ID="drpProject" runat="server" Label="项目" DataControlID="GridProject" EnableMultiSelect="true">
                    <PopPanel>
                        <f:Grid ID="GridProject" runat="server" DataKeyNames="ProjectId" DataIDField="ProjectId" DataTextField="ProjectCode" Hidden="true">
                            <Columns>
                                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="项目号" />
                                <f:RenderField ColumnID="ProjectName" DataField="ProjectName" HeaderText="项目名称" />
                            </Columns>
                        </f:Grid>
                    </PopPanel>
                </f:DropDownBox>
                <f:TextBox ID="txtWeldingCode" runat="server" Label="焊缝编号" />
                <f:DropDownList ID="drpNdtType" runat="server" Label="检测方法" OnSelectedIndexChanged="drpNdtType_SelectedIndexChanged" AutoPostBack="true"></f:DropDownList>
                <f:DropDownList ID="drpState" runat="server" Label="检测结果"></f:DropDownList>
                <f:CheckBox ID="ckbTrustDate" runat="server" Label="按委托日期" OnCheckedChanged="ckbTrustDate_OnCheckedChanged" AutoPostBack="true" />
                <f:CheckBox ID="ckbFeedbackDate" runat="server" Label="按反馈日期" OnCheckedChanged="ckbFeedbackDate_OnCheckedChanged" AutoPostBack="true" />
                <f:DatePicker ID="txtStartDate" runat="server" Label="开始日期" DateFormatString="yyyy-MM-dd" />
                <f:DatePicker ID="txtEndDate" runat="server" Label="结束日期" DateFormatString="yyyy-MM-dd" />
                <f:Label ID="Label1" runat="server" Text="" />
                <f:Button ID="BtnAnalyse" runat="server" Text="统计" OnClick="BtnAnalyse_Click" />
                <f:Button ID="btnSelectColumn" runat="server" Text="显示列" OnClick="btnSelectColumn_Click" />
                <f:Button ID="btnOut" runat="server" Text="导出" OnClick="btnOut_Click" />
                <f:Grid ID="Grid1" runat="server" Title="反馈结果查询" DataKeyNames="WeldingId" DataIDField="WeldingId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" AllowPaging="true" PageSize="15" AllowSorting="true" >
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="55px"><ItemTemplate><asp:Label ID="labNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>'></asp:Label></ItemTemplate></f:TemplateField>
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="施工号" Width="100px" />
                        <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" HeaderText="焊缝编号" Width="100px" />
                        <f:RenderField ColumnID="WelderCode" DataField="WelderCode" HeaderText="焊工号" Width="100px" />
                        <f:RenderField ColumnID="STE_Code1" DataField="STE_Code1" HeaderText="材质" Width="100px" />
                        <f:RenderField ColumnID="Ndt_NdtrRate" DataField="Ndt_NdtrRate" HeaderText="对应检比例" Width="100px" />
                        <f:RenderField ColumnID="ReportDate" DataField="ReportDate" HeaderText="焊接日期" Width="100px" Renderer="Date" />
                        <f:RenderField ColumnID="Batch" DataField="Batch" HeaderText="批次" Width="100px" />
                        <f:RenderField ColumnID="WeldLength" DataField="WeldLength" HeaderText="直径/长度" Width="100px" />
                        <f:RenderField ColumnID="Thickness" DataField="Thickness" HeaderText="壁厚" Width="100px" />
                        <f:RenderField ColumnID="FeedbackData" DataField="FeedbackData" HeaderText="反馈时间" Width="100px" Renderer="Date" />
                        <f:RenderField ColumnID="RT_TrustCode" DataField="RT_TrustCode" HeaderText="RT委托" Width="100px" />
                        <f:RenderField ColumnID="RT_TrustDate" DataField="RT_TrustDate" HeaderText="RT委托日期" Width="100px" Renderer="Date" />
                        <f:RenderField ColumnID="RTTestResult" DataField="RTTestResult" HeaderText="RT检测状态" Width="100px" />
                        <f:RenderField ColumnID="UT_TrustCode" DataField="UT_TrustCode" HeaderText="UT委托" Width="100px" />
                        <f:RenderField ColumnID="UTTestResult" DataField="UTTestResult" HeaderText="UT检测状态" Width="100px" />
                        <f:RenderField ColumnID="MT_TrustCode" DataField="MT_TrustCode" HeaderText="MT委托" Width="100px" />
                        <f:RenderField ColumnID="MTTestResult" DataField="MTTestResult" HeaderText="MT检测状态" Width="100px" />
                        <f:RenderField ColumnID="PT_TrustCode" DataField="PT_TrustCode" HeaderText="PT委托" Width="100px" />
                        <f:RenderField ColumnID="PTTestResult" DataField="PTTestResult" HeaderText="PT检测状态" Width="100px" />
                        <f:RenderField ColumnID="PAUT_TrustCode" DataField="PAUT_TrustCode" HeaderText="PAUT委托" Width="100px" />
                        <f:RenderField ColumnID="PAUT_TrustDate" DataField="PAUT_TrustDate" HeaderText="PAUT委托日期" Width="100px" Renderer="Date" />
                        <f:RenderField ColumnID="PAUTTestResult" DataField="PAUTTestResult" HeaderText="PAUT检测状态" Width="100px" />
                        <f:RenderField ColumnID="UnableCheck" DataField="UnableCheck" HeaderText="无法检测" Width="100px" />
                        <f:RenderField ColumnID="UnableCheckReason" DataField="UnableCheckReason" HeaderText="无法检测原因" Width="100px" />
                        <f:RenderField ColumnID="HeatTreatmentType" DataField="HeatTreatmentType" HeaderText="热处理类型" Width="100px" />
                        <f:RenderField ColumnID="HotProessTrustCode" DataField="HotProessTrustCode" HeaderText="热处理委托" Width="100px" />
                        <f:RenderField ColumnID="HotProessTrustDate" DataField="HotProessTrustDate" HeaderText="热处理委托时间" Width="100px" Renderer="Date" />
                        <f:RenderField ColumnID="HotProessResultOK" DataField="HotProessResultOK" HeaderText="热处理合格" Width="100px" />
                        <f:RenderField ColumnID="HotResultDate" DataField="HotResultDate" HeaderText="热处理反馈时间" Width="100px" Renderer="Date" />
                        <f:RenderField ColumnID="HotProessResultNotOK" DataField="HotProessResultNotOK" HeaderText="热处理不合格" Width="100px" />
                        <f:RenderField ColumnID="HardProessTrustCode" DataField="HardProessTrustCode" HeaderText="硬度委托" Width="100px" />
                        <f:RenderField ColumnID="HardProessTrustDate" DataField="HardProessTrustDate" HeaderText="硬度委托时间" Width="100px" Renderer="Date" />
                        <f:RenderField ColumnID="HardProessResultOK" DataField="HardProessResultOK" HeaderText="硬度合格" Width="100px" />
                        <f:RenderField ColumnID="HardResultDate" DataField="HardResultDate" HeaderText="硬度反馈时间" Width="100px" Renderer="Date" />
                        <f:RenderField ColumnID="HardProessResultNotOK" DataField="HardProessResultNotOK" HeaderText="硬度不合格" Width="100px" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" Label="每页记录数" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" Selected="true" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="反馈结果查询" Hidden="true" EnableIFrame="true" Target="Parent" runat="server" IsModal="true" Width="1000px" Height="600px" CloseAction="HidePostBack" OnClose="Window1_Close"></f:Window>
    </form>
</body>
</html>
