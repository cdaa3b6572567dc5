<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CheckResultsSummary.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.CheckResultsSummary" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>CheckResultsSummary</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:DropDownList ID="drpProjectId" Label="项目" OnSelectedIndexChanged="drpProjectId_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" OnNodeCommand="tvControlItem_NodeCommand" OnNodeExpand="tvControlItem_NodeExpand" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnPrint" Text="打印" OnClick="btnPrint_Click" runat="server" />
                <f:Button ID="btnOut" Text="导出" OnClick="btnOut_Click" runat="server" />
                <f:Label ID="txtSupervisionUnit" Label="监理单位" runat="server" />
                <f:Label ID="txtConstructionUnit" Label="施工单位" runat="server" />
                <f:Label ID="txtTestingStandard" Label="检测标准" runat="server" />
                <f:Label ID="txtPipeClass" Label="管道等级" runat="server" />
                <f:Label ID="txtWorkAreaCode" Label="区域编号" runat="server" />
                <f:Label ID="txtTestCategoryCode" Label="检测类别序号" runat="server" />
                <f:Label ID="txtPipelineCode" Label="管线号" runat="server" />
                <f:Label ID="Label1" runat="server" />
                <f:Label ID="Label2" runat="server" />
                <f:Label ID="Label3" runat="server" />
                <f:Label ID="Label4" runat="server" />
                <f:Label ID="Label5" runat="server" />
                <f:Label ID="Label6" runat="server" />
                <f:Label ID="Label7" runat="server" />
                <f:Label ID="Label8" runat="server" />
                <f:Label ID="Label9" runat="server" />
                <f:Label ID="Label10" runat="server" />
                <f:Label ID="Label11" runat="server" />
                <f:Label ID="Label12" runat="server" />
                <f:Label ID="Label13" runat="server" />
                <f:Label ID="Label14" Label="射线检测" runat="server" />
                <f:Label ID="lblRT1" Label="射线检测(1组)" runat="server" />
                <f:Label ID="lblRT2" Label="射线检测(2组)" runat="server" />
                <f:Label ID="lblRT3" Label="射线检测(3组)" runat="server" />
                <f:Label ID="lblRT4" Label="射线检测(4组)" runat="server" />
                <f:Label ID="lblUnRT1" Label="射线检测不合格(1组)" runat="server" />
                <f:Label ID="lblUnRT2" Label="射线检测不合格(2组)" runat="server" />
                <f:Label ID="lblUnRT3" Label="射线检测不合格(3组)" runat="server" />
                <f:Label ID="lblUnRT4" Label="射线检测不合格(4组)" runat="server" />
                <f:Label ID="Label23" Label="超声检测" runat="server" />
                <f:Label ID="lblUT1" Label="超声检测(1组)" runat="server" />
                <f:Label ID="lblUT2" Label="超声检测(2组)" runat="server" />
                <f:Label ID="lblUT3" Label="超声检测(3组)" runat="server" />
                <f:Label ID="lblUT4" Label="超声检测(4组)" runat="server" />
                <f:Label ID="lblUnUT1" Label="超声检测不合格(1组)" runat="server" />
                <f:Label ID="lblUnUT2" Label="超声检测不合格(2组)" runat="server" />
                <f:Label ID="lblUnUT3" Label="超声检测不合格(3组)" runat="server" />
                <f:Label ID="lblUnUT4" Label="超声检测不合格(4组)" runat="server" />
                <f:Label ID="Label32" Label="磁粉检测" runat="server" />
                <f:Label ID="lblMT1" Label="磁粉检测(1组)" runat="server" />
                <f:Label ID="lblMT2" Label="磁粉检测(2组)" runat="server" />
                <f:Label ID="lblMT3" Label="磁粉检测(3组)" runat="server" />
                <f:Label ID="lblMT4" Label="磁粉检测(4组)" runat="server" />
                <f:Label ID="lblUnMT1" Label="磁粉检测不合格(1组)" runat="server" />
                <f:Label ID="lblUnMT2" Label="磁粉检测不合格(2组)" runat="server" />
                <f:Label ID="lblUnMT3" Label="磁粉检测不合格(3组)" runat="server" />
                <f:Label ID="lblUnMT4" Label="磁粉检测不合格(4组)" runat="server" />
                <f:Label ID="Label41" Label="渗透检测" runat="server" />
                <f:Label ID="lblPT1" Label="渗透检测(1组)" runat="server" />
                <f:Label ID="lblPT2" Label="渗透检测(2组)" runat="server" />
                <f:Label ID="lblPT3" Label="渗透检测(3组)" runat="server" />
                <f:Label ID="lblPT4" Label="渗透检测(4组)" runat="server" />
                <f:Label ID="lblUnPT1" Label="渗透检测不合格(1组)" runat="server" />
                <f:Label ID="lblUnPT2" Label="渗透检测不合格(2组)" runat="server" />
                <f:Label ID="lblUnPT3" Label="渗透检测不合格(3组)" runat="server" />
                <f:Label ID="lblUnPT4" Label="渗透检测不合格(4组)" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="CH_TrustItemID" DataIDField="CH_TrustItemID" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="120px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="80px" />
                        <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" HeaderText="外径" Width="70px" />
                        <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" HeaderText="壁厚" Width="70px" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工号" Width="80px" />
                        <f:RenderField ColumnID="NDT_Code" DataField="NDT_Code" HeaderText="检测方法" Width="80px" />
                        <f:RenderField ColumnID="CH_TrustCode" DataField="CH_TrustCode" HeaderText="委托单号" Width="120px" />
                        <f:RenderField ColumnID="CH_TrustDate" DataField="CH_TrustDate" HeaderText="委托日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                        <f:RenderField ColumnID="StatesName" DataField="StatesName" HeaderText="检测结果" Width="80px" />
                        <f:RenderField ColumnID="FeedbackDate" DataField="FeedbackDate" HeaderText="反馈日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                    </Columns>
                </f:Grid>
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true" runat="server"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
    </form>
</body>
</html>
