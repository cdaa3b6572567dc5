<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HardTestReportEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.HotHardManage.HardTestReportEdit" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>硬度检测报告信息</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="HardTestReportItemId" DataIDField="HardTestReportItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="false" PageSize="15" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" runat="server" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RenderField ColumnID="HardTestReportItemId" DataField="HardTestReportItemId" HeaderText="HardTestReportItemId" Hidden="true" />
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Hidden="true" />
                        <f:RenderField ColumnID="SortIndex" DataField="SortIndex" HeaderText="SortIndex" Hidden="true" />
                        <f:RenderField ColumnID="Flag" DataField="Flag" HeaderText="Flag" Hidden="true" />
                        <f:RenderField ColumnID="IsShow" DataField="IsShow" HeaderText="IsShow" Hidden="true" />
                        <f:RenderField ColumnID="HotProessTrustId" DataField="HotProessTrustId" HeaderText="HotProessTrustId" Hidden="true" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="TestPart" DataField="TestPart" HeaderText="TestPart" Width="110px" />
                        <f:RenderField ColumnID="HardNessValue1" DataField="HardNessValue1" HeaderText="HardNessValue1" Width="110px"><Editor><f:NumberBox ID="edHardNessValue1" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="HardNessValue2" DataField="HardNessValue2" HeaderText="HardNessValue2" Width="110px"><Editor><f:NumberBox ID="edHardNessValue2" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="HardNessValue3" DataField="HardNessValue3" HeaderText="HardNessValue3" Width="110px"><Editor><f:NumberBox ID="edHardNessValue3" runat="server" /></Editor></f:RenderField>
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="110px"><Editor><f:TextBox ID="edRemark" runat="server" /></Editor></f:RenderField>
                    </Columns>
                </f:Grid>
                <f:Button ID="btnSave" Text="保存" runat="server" OnClick="btnSave_Click" />
                <f:DropDownList ID="ddlSTE" Label="材质" runat="server" OnSelectedIndexChanged="ddlSTE_SelectedIndexChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpEquipment" Label="检测设备" runat="server" />
                <f:DropDownList ID="drpUnit" Label="单位" runat="server" />
                <f:HiddenField ID="hdItemsString" runat="server" />
                <f:TextBox ID="txtContractUnit" Label="委托单位" runat="server" />
                <f:TextBox ID="txtExecStandard" Label="执行标准" runat="server" />
                <f:TextBox ID="txtHardTestReportCode" Label="报告编号" runat="server" />
                <f:TextBox ID="txtHotProessState" Label="热处理状态" runat="server" />
                <f:TextBox ID="txtIsoNo" Label="管线号" runat="server" />
                <f:TextBox ID="txtIsoNo2" Label="管线号" runat="server" />
                <f:TextBox ID="txtMaterialStandard" Label="材料硬度标准" runat="server" />
                <f:TextBox ID="txtSurfaceAppearance" Label="表面外观" runat="server" />
                <f:NumberBox ID="txtTestCount" Label="检测数量" runat="server" />
                <f:TextBox ID="txtTestMethod" Label="检测方法" runat="server" />
                <f:TextBox ID="txtTestRate" Label="检测比例" runat="server" />
                <f:TextBox ID="txtTestStandard" Label="检测标准" runat="server" />
                <f:Button ID="btnMenuDelete" Text="删除行" OnClick="btnMenuDelete_Click" runat="server" />
                <f:Button ID="btnClearRow" Text="清空行" OnClick="btnClearRow_Click" runat="server" />
            </Items>
        </f:Panel>
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Window ID="Window1" Title="Window1" Hidden="true" EnableIFrame="true" IsModal="true" Width="1000px" Height="600px" runat="server" OnClose="Window1_Close" />
    </form>
</body>
</html>
