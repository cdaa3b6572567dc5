<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestPackageManageAudit.aspx.cs" Inherits="FineUIPro.Web.HJGL.TestPackageManage.TestPackageManageAudit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>TestPackageManageAudit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Tree ID="tvControlItem" ShowHeader="false" ShowBorder="true" OnNodeCommand="tvControlItem_NodeCommand" runat="server" />
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:DropDownList ID="drpTestPackagePrintType" Label="打印类型" runat="server" />
                <f:Button ID="btnPrint" Text="打印" OnClick="btnPrint_Click" runat="server" />
                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                <f:TextBox ID="txtPTP_TestPackageNo" Label="试压包号" runat="server" />
                <f:TextBox ID="txtPTP_TestPackageName" Label="试压包名称" runat="server" />
                <f:DropDownList ID="drpInstallationId" Label="装置" runat="server" />
                <f:TextBox ID="txtPTP_TestAmbientTemp" Label="试验环境温度" runat="server" />
                <f:TextBox ID="txtPTP_TestService" Label="试验介质" runat="server" />
                <f:TextBox ID="txtPTP_TestMediumTemp" Label="试验介质温度" runat="server" />
                <f:TextBox ID="txtPTP_OperationMedium" Label="操作介质" runat="server" />
                <f:TextBox ID="txtPTP_PurgingMedium" Label="吹扫介质" runat="server" />
                <f:TextBox ID="txtPTP_CleaningMedium" Label="清洗介质" runat="server" />
                <f:TextBox ID="txtInstallationSpecification" Label="管道安装符合设计及规范" runat="server" />
                <f:TextBox ID="txtCover" Label="焊缝及待检部位覆盖" runat="server" />
                <f:TextBox ID="txtIsolationRemoval" Label="不参与试验件隔离和拆除" runat="server" />
                <f:TextBox ID="txtConstructionPlanAsk" Label="试验方案要求" runat="server" />
                <f:TextBox ID="txtMeetRequirements" Label="试验条件要求" runat="server" />
                <f:DropDownList ID="drpPressureTest" Label="压力试验" runat="server"><f:ListItem Text="是" Value="True" /><f:ListItem Text="否" Value="False" /></f:DropDownList>
                <f:DropDownList ID="drpOpenValve" Label="阀门开启" runat="server"><f:ListItem Text="是" Value="True" /><f:ListItem Text="否" Value="False" /></f:DropDownList>
                <f:DropDownList ID="drpComponentReinspection" Label="组成件复检" runat="server"><f:ListItem Text="是" Value="True" /><f:ListItem Text="否" Value="False" /></f:DropDownList>
                <f:TextBox ID="txtWorkRecord" Label="施工记录" runat="server" />
                <f:TextBox ID="txtInstallationCorrectness" Label="安装正确性" runat="server" />
                <f:TextBox ID="txtIsolationOpening" Label="隔离和开启" runat="server" />
                <f:CheckBox ID="cbNDTConform" Text="无损检测合格" runat="server" />
                <f:CheckBox ID="cbStainlessTestWater" Text="不锈钢试验用水" runat="server" />
                <f:CheckBox ID="cbHotConform" Text="热处理合格" runat="server" />
                <f:CheckBox ID="cbWaterSpecification" Text="试验用水符合规范" runat="server" />
                <f:CheckBox ID="cbMarkClearly" Text="标识清晰" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="ISO_ID" DataIDField="ISO_ID" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="ISO_DesignPress" DataField="ISO_DesignPress" HeaderText="设计压力" Width="100px" />
                        <f:RenderField ColumnID="ISO_DesignTemperature" DataField="ISO_DesignTemperature" HeaderText="设计温度" Width="100px" />
                        <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" HeaderText="ISO_ID" Hidden="true" Width="100px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="100px" />
                        <f:RenderField ColumnID="ISO_TestPress" DataField="ISO_TestPress" HeaderText="试验压力" Width="100px" />
                        <f:RenderField ColumnID="LeakageTest" DataField="LeakageTest" HeaderText="LeakageTest" Width="100px" />
                        <f:RenderField ColumnID="PTP_CleaningMedium" DataField="PTP_CleaningMedium" HeaderText="清洗介质" Width="100px" />
                        <f:RenderField ColumnID="PTP_OperationMedium" DataField="PTP_OperationMedium" HeaderText="操作介质" Width="100px" />
                        <f:RenderField ColumnID="PTP_PurgingMedium" DataField="PTP_PurgingMedium" HeaderText="吹扫介质" Width="100px" />
                        <f:RenderField ColumnID="PTP_TestAmbientTemp" DataField="PTP_TestAmbientTemp" HeaderText="试验环境温度" Width="100px" />
                        <f:RenderField ColumnID="PTP_TestMediumTemp" DataField="PTP_TestMediumTemp" HeaderText="试验介质温度" Width="100px" />
                        <f:RenderField ColumnID="PTP_TestService" DataField="PTP_TestService" HeaderText="试验介质" Width="100px" />
                        <f:RenderField ColumnID="PressureTestPackageNo" DataField="PressureTestPackageNo" HeaderText="PressureTestPackageNo" Width="100px" />
                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" HeaderText="ProjectId" Width="100px" />
                        <f:RenderField ColumnID="STE_Name" DataField="STE_Name" HeaderText="材质" Width="100px" />
                    </Columns>
                </f:Grid>
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true" runat="server"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>
        <f:Window ID="Window2" Title="Window2" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
    </form>
</body>
</html>
