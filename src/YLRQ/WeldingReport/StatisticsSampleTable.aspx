<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="StatisticsSampleTable.aspx.cs" Inherits="FineUIPro.Web.YLRQ.WeldingReport.StatisticsSampleTable" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>抽检统计表</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:DropDownBox ID="drpProject" runat="server" Label="项目" DataControlID="GridProject" EnableMultiSelect="false">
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
                <f:DropDownList ID="drpWelded" runat="server" Label="焊接状态"></f:DropDownList>
                <f:CheckBox ID="ckbHotPress" runat="server" Label="需热处理" />
                <f:Label ID="Label1" runat="server" Text="" />
                <f:Button ID="BtnAnalyse" runat="server" Text="统计" OnClick="BtnAnalyse_Click" />
                <f:Button ID="btnOut" runat="server" Text="导出" OnClick="btnOut_Click" />
                <f:Grid ID="Grid1" runat="server" Title="抽检统计表" DataKeyNames="WeldingId" DataIDField="WeldingId" EnableCheckBoxSelect="true" EnableMultiSelect="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" AllowPaging="true" PageSize="15" AllowSorting="true" >
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="序号" Width="55px"><ItemTemplate><asp:Label ID="labNumber" runat="server" Text='<%# Grid1.PageIndex * Grid1.PageSize + Container.DataItemIndex + 1 %>'></asp:Label></ItemTemplate></f:TemplateField>
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="施工号" Width="100px" />
                        <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" HeaderText="焊缝编号" Width="100px" />
                        <f:RenderField ColumnID="JointDesc" DataField="JointDesc" HeaderText="规格" Width="100px" />
                        <f:RenderField ColumnID="STE_Code1" DataField="STE_Code1" HeaderText="材质1" Width="100px" />
                        <f:RenderField ColumnID="STE_Code2" DataField="STE_Code2" HeaderText="材质2" Width="100px" />
                        <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="焊接方法" Width="100px" />
                        <f:RenderField ColumnID="HeatTreatmentType" DataField="HeatTreatmentType" HeaderText="热处理类型" Width="100px" />
                        <f:RenderField ColumnID="ReportDate" DataField="ReportDate" HeaderText="焊接日期" Width="100px" Renderer="Date" />
                        <f:RenderField ColumnID="WeldedState" DataField="WeldedState" HeaderText="焊接状态" Width="100px" />
                        <f:RenderField ColumnID="RT_States" DataField="RT_States" HeaderText="RT" Width="100px" />
                        <f:RenderField ColumnID="PT_States" DataField="PT_States" HeaderText="PT" Width="100px" />
                        <f:RenderField ColumnID="MT_States" DataField="MT_States" HeaderText="MT" Width="100px" />
                        <f:RenderField ColumnID="UT_States" DataField="UT_States" HeaderText="UT" Width="100px" />
                        <f:RenderField ColumnID="PAUT_States" DataField="PAUT_States" HeaderText="PAUT" Width="100px" />
                        <f:RenderField ColumnID="TOFD_States" DataField="TOFD_States" HeaderText="TOFD" Width="100px" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="ddlPageSize" runat="server" Label="每页记录数" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" Selected="true" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
