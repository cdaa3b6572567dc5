<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="HotHardManageItemEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.HotHardManage.HotHardManageItemEdit" %>
<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>硬度委托编辑</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" AutoScroll="true" runat="server">
            <Items>
                <f:HiddenField ID="hdItemsString" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnSave" Text="保存" runat="server" OnClick="btnSave_Click" />
                <f:TextBox ID="txtHotHardCode" Label="委托单号" runat="server" />
                <f:DropDownList ID="drpUnit" Label="单位" runat="server" />
                <f:DatePicker ID="txtTestDate" Label="检测日期" runat="server" />
                <f:DropDownList ID="ddlSTE" Label="材质" runat="server" OnSelectedIndexChanged="ddlSTE_SelectedIndexChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpEquipment" Label="检测设备" runat="server" OnSelectedIndexChanged="drpEquipment_SelectedIndexChanged" AutoPostBack="true" />
                <f:TextBox ID="txtInstrumentType" Label="仪器型号" runat="server" />
                <f:TextBox ID="txtTestStandard" Label="检测标准" runat="server" />
                <f:TextBox ID="txtMaterialStandard" Label="材料硬度标准" runat="server" />
                <f:Label ID="Label1" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="HardTestReportItemId" DataIDField="HardTestReportItemId" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowPaging="false" PageSize="15" AllowSorting="true" runat="server" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="110px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="110px" />
                        <f:RenderField ColumnID="TestPart" DataField="TestPart" HeaderText="TestPart" Width="110px" />
                        <f:RenderField ColumnID="SortIndex" DataField="SortIndex" HeaderText="SortIndex" Width="110px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="110px" />
                    </Columns>
                </f:Grid>
                <f:Button ID="btnDelete" Text="删除" runat="server" OnClick="btnMenuDelete_Click" />
            </Items>
        </f:Panel>
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar2" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" runat="server" />
        <f:Toolbar ID="Toolbar1" runat="server" />
    </form>
</body>
</html>
