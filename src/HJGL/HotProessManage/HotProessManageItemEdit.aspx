<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HotProessManageItemEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.HotProessManage.HotProessManageItemEdit" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>热处理记录编辑</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="HotProessItemId" DataIDField="HotProessItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="false" PageSize="15" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" runat="server" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RenderField ColumnID="HotProessItemId" DataField="HotProessItemId" HeaderText="HotProessItemId" Hidden="true" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="PointCount" DataField="PointCount" HeaderText="PointCount" Width="110px"><Editor><f:NumberBox ID="edPointCount" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="RequiredT" DataField="RequiredT" HeaderText="RequiredT" Width="110px"><Editor><f:TextBox ID="edRequiredT" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="ActualT" DataField="ActualT" HeaderText="ActualT" Width="110px"><Editor><f:TextBox ID="edActualT" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="RequestTime" DataField="RequestTime" HeaderText="RequestTime" Width="110px"><Editor><f:TextBox ID="edRequestTime" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="ActualTime" DataField="ActualTime" HeaderText="ActualTime" Width="110px"><Editor><f:TextBox ID="edActualTime" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="RecordChartNo" DataField="RecordChartNo" HeaderText="RecordChartNo" Width="110px"><Editor><f:TextBox ID="edRecordChartNo" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="HardnessReportNo" DataField="HardnessReportNo" HeaderText="HardnessReportNo" Width="110px"><Editor><f:TextBox ID="edHardnessReportNo" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="ProessTypes" DataField="ProessTypes" HeaderText="ProessTypes" Width="110px" />
                        <f:RenderField ColumnID="HotProessTrustId" DataField="HotProessTrustId" HeaderText="HotProessTrustId" Width="110px" />
                        <f:RenderField ColumnID="SortIndex" DataField="SortIndex" HeaderText="SortIndex" Width="110px" />
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Hidden="true" />
                    </Columns>
                </f:Grid>
                <f:Button ID="btnDelete" Text="删除" runat="server" OnClick="btnDelete_Click" />
                <f:Button ID="btnFind" Text="查询" runat="server" OnClick="btnFind_Click" />
                <f:Button ID="btnSave" Text="保存" runat="server" OnClick="btnSave_Click" />
                <f:DropDownList ID="drpCheckUnit" Label="检测单位" runat="server" />
                <f:DropDownList ID="drpInstall" Label="装置" runat="server" />
                <f:DropDownList ID="drpTabler" Label="制表人" runat="server" />
                <f:DropDownList ID="drpUnit" Label="单位" runat="server" OnSelectedIndexChanged="drpUnit_OnSelectedIndexChanged" AutoPostBack="true" />
                <f:HiddenField ID="hdHotProessTrustId" runat="server" />
                <f:HiddenField ID="hdItemsString" runat="server" />
                <f:TextBox ID="txtCheckNum" Label="检测数" runat="server" />
                <f:TextBox ID="txtHotProessNo" Label="热处理编号" runat="server" />
                <f:TextBox ID="txtInspectionNum" Label="检验数" runat="server" />
                <f:TextBox ID="txtNDTMethod" Label="检测方法" runat="server" />
                <f:TextBox ID="txtNDTRate" Label="检测比例" runat="server" />
                <f:DatePicker ID="txtProessDate" Label="热处理日期" runat="server" />
                <f:TextBox ID="txtProessEquipment" Label="热处理设备" runat="server" />
                <f:TextBox ID="txtProessMethod" Label="热处理方法" runat="server" />
                <f:TextBox ID="txtRemark" Label="备注" runat="server" />
                <f:TextBox ID="txtSendee" Label="接收人" runat="server" />
                <f:TextBox ID="txtStandards" Label="执行标准" runat="server" />
                <f:TextBox ID="txtTestWeldNum" Label="试验焊口数" runat="server" />
            </Items>
        </f:Panel>
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" OnClose="Window1_Close" />
    </form>
</body>
</html>
