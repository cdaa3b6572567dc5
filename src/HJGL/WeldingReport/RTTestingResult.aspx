<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RTTestingResult.aspx.cs" Inherits="FineUIPro.Web.HJGL.WeldingReport.RTTestingResult" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RTTestingResult</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Panel ID="panelLeftRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Toolbar ID="Toolbar4" runat="server">
            <Items>
                <f:DropDownList ID="drpProjectId" Label="项目" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
            </Items>
        </f:Toolbar>
        <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" runat="server" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_NodeExpand" />
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server">
            <Items>
                <f:Label ID="lblTrustUnit" Label="委托单位" runat="server" />
                <f:Label ID="lblCH_NDTCriteria" Label="检测标准" runat="server" />
                <f:Label ID="lblConstructionUnit" Label="施工单位" runat="server" />
            </Items>
        </f:Toolbar>
        <f:Toolbar ID="Toolbar3" runat="server">
            <Items>
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:DatePicker ID="txtReportDate" Label="报告日期" runat="server" />
                <f:Button ID="btnPrint" Text="打印" OnClick="btnPrint_Click" runat="server" />
            </Items>
        </f:Toolbar>
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="BatchDetailId" DataIDField="BatchDetailId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="true" IsDatabasePaging="true" PageSize="15" AllowSorting="true" SortField="BatchDetailId" OnSort="Grid1_Sort" runat="server">
            <Columns>
                <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" SortField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" SortField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                <f:RenderField ColumnID="WelderCode" DataField="WelderCode" SortField="WelderCode" HeaderText="WelderCode" Width="110px" />
                <f:RenderField ColumnID="JOT_JointDesc" DataField="JOT_JointDesc" SortField="JOT_JointDesc" HeaderText="规格" Width="110px" />
                <f:RenderField ColumnID="JOT_WeldDate" DataField="JOT_WeldDate" SortField="JOT_WeldDate" HeaderText="焊接日期" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                <f:RenderField ColumnID="CH_TrustCode" DataField="CH_TrustCode" SortField="CH_TrustCode" HeaderText="委托单号" Width="110px" />
                <f:RenderField ColumnID="NDT_Code" DataField="NDT_Code" SortField="NDT_Code" HeaderText="检测方法" Width="110px" />
                <f:RenderField ColumnID="PointType" DataField="PointType" SortField="PointType" HeaderText="PointType" Width="110px" />
                <f:RenderField ColumnID="CH_Remark" DataField="CH_Remark" SortField="CH_Remark" HeaderText="备注" Width="110px" />
                <f:RenderField ColumnID="FeedbackDate" DataField="FeedbackDate" SortField="FeedbackDate" HeaderText="FeedbackDate" Width="110px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                <f:RenderField ColumnID="CheckResult" DataField="CheckResult" SortField="CheckResult" HeaderText="CheckResult" Width="110px" />
            </Columns>
        </f:Grid>
        <f:Form ID="Form2" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lblOneRepairWeldCount" Label="一次返修焊口" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lblTwoRepairWeldCount" Label="二次返修焊口" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lblThreeRepairWeldCount" Label="三次返修焊口" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lblOneRepairSliceCount" Label="一次返修片数" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lblTwoRepairSliceCount" Label="二次返修片数" runat="server" />
                    </Items>
                </f:FormRow>
                <f:FormRow runat="server">
                    <Items>
                        <f:Label ID="lblThreeRepairSliceCount" Label="三次返修片数" runat="server" />
                    </Items>
                </f:FormRow>
            </Rows>
        </f:Form>
        <f:Window ID="Window1" Title="编辑" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
    </form>
</body>
</html>
