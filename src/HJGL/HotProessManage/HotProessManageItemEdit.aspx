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
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="ISO_IsoNo" Width="110px" />
                        <f:RenderField ColumnID="ProessTypes" DataField="ProessTypes" HeaderText="ProessTypes" Width="110px" />
                        <f:RenderField ColumnID="HotProessTrustId" DataField="HotProessTrustId" HeaderText="HotProessTrustId" Width="110px" />
                        <f:RenderField ColumnID="SortIndex" DataField="SortIndex" HeaderText="SortIndex" Width="110px" />
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Hidden="true" />
                    </Columns>
                </f:Grid>
                <f:Button ID="btnDelete" Text="btnDelete" runat="server" OnClick="btnDelete_Click" />
                <f:Button ID="btnFind" Text="btnFind" runat="server" OnClick="btnFind_Click" />
                <f:Button ID="btnSave" Text="btnSave" runat="server" OnClick="btnSave_Click" />
                <f:DropDownList ID="drpCheckUnit" Label="drpCheckUnit" runat="server" />
                <f:DropDownList ID="drpInstall" Label="drpInstall" runat="server" />
                <f:DropDownList ID="drpTabler" Label="drpTabler" runat="server" />
                <f:DropDownList ID="drpUnit" Label="drpUnit" runat="server" OnSelectedIndexChanged="drpUnit_OnSelectedIndexChanged" AutoPostBack="true" />
                <f:HiddenField ID="hdHotProessTrustId" runat="server" />
                <f:HiddenField ID="hdItemsString" runat="server" />
                <f:TextBox ID="txtCheckNum" Label="txtCheckNum" runat="server" />
                <f:TextBox ID="txtHotProessNo" Label="txtHotProessNo" runat="server" />
                <f:TextBox ID="txtInspectionNum" Label="txtInspectionNum" runat="server" />
                <f:TextBox ID="txtNDTMethod" Label="txtNDTMethod" runat="server" />
                <f:TextBox ID="txtNDTRate" Label="txtNDTRate" runat="server" />
                <f:DatePicker ID="txtProessDate" Label="txtProessDate" runat="server" />
                <f:TextBox ID="txtProessEquipment" Label="txtProessEquipment" runat="server" />
                <f:TextBox ID="txtProessMethod" Label="txtProessMethod" runat="server" />
                <f:TextBox ID="txtRemark" Label="txtRemark" runat="server" />
                <f:TextBox ID="txtSendee" Label="txtSendee" runat="server" />
                <f:TextBox ID="txtStandards" Label="txtStandards" runat="server" />
                <f:TextBox ID="txtTestWeldNum" Label="txtTestWeldNum" runat="server" />
            </Items>
        </f:Panel>
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" OnClose="Window1_Close" />
    </form>
</body>
</html>
