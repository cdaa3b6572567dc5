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
                <f:DropDownList ID="drpTestPackagePrintType" Label="drpTestPackagePrintType" runat="server" />
                <f:Button ID="btnPrint" Text="btnPrint" OnClick="btnPrint_Click" runat="server" />
                <f:Button ID="btnSave" Text="btnSave" OnClick="btnSave_Click" runat="server" />
                <f:TextBox ID="txtPTP_TestPackageNo" Label="txtPTP_TestPackageNo" runat="server" />
                <f:TextBox ID="txtPTP_TestPackageName" Label="txtPTP_TestPackageName" runat="server" />
                <f:DropDownList ID="drpInstallationId" Label="drpInstallationId" runat="server" />
                <f:TextBox ID="txtPTP_TestAmbientTemp" Label="txtPTP_TestAmbientTemp" runat="server" />
                <f:TextBox ID="txtPTP_TestService" Label="txtPTP_TestService" runat="server" />
                <f:TextBox ID="txtPTP_TestMediumTemp" Label="txtPTP_TestMediumTemp" runat="server" />
                <f:TextBox ID="txtPTP_OperationMedium" Label="txtPTP_OperationMedium" runat="server" />
                <f:TextBox ID="txtPTP_PurgingMedium" Label="txtPTP_PurgingMedium" runat="server" />
                <f:TextBox ID="txtPTP_CleaningMedium" Label="txtPTP_CleaningMedium" runat="server" />
                <f:TextBox ID="txtInstallationSpecification" Label="txtInstallationSpecification" runat="server" />
                <f:TextBox ID="txtCover" Label="txtCover" runat="server" />
                <f:TextBox ID="txtIsolationRemoval" Label="txtIsolationRemoval" runat="server" />
                <f:TextBox ID="txtConstructionPlanAsk" Label="txtConstructionPlanAsk" runat="server" />
                <f:TextBox ID="txtMeetRequirements" Label="txtMeetRequirements" runat="server" />
                <f:DropDownList ID="drpPressureTest" Label="drpPressureTest" runat="server"><f:ListItem Text="是" Value="True" /><f:ListItem Text="否" Value="False" /></f:DropDownList>
                <f:DropDownList ID="drpOpenValve" Label="drpOpenValve" runat="server"><f:ListItem Text="是" Value="True" /><f:ListItem Text="否" Value="False" /></f:DropDownList>
                <f:DropDownList ID="drpComponentReinspection" Label="drpComponentReinspection" runat="server"><f:ListItem Text="是" Value="True" /><f:ListItem Text="否" Value="False" /></f:DropDownList>
                <f:TextBox ID="txtWorkRecord" Label="txtWorkRecord" runat="server" />
                <f:TextBox ID="txtInstallationCorrectness" Label="txtInstallationCorrectness" runat="server" />
                <f:TextBox ID="txtIsolationOpening" Label="txtIsolationOpening" runat="server" />
                <f:CheckBox ID="cbNDTConform" Text="cbNDTConform" runat="server" />
                <f:CheckBox ID="cbStainlessTestWater" Text="cbStainlessTestWater" runat="server" />
                <f:CheckBox ID="cbHotConform" Text="cbHotConform" runat="server" />
                <f:CheckBox ID="cbWaterSpecification" Text="cbWaterSpecification" runat="server" />
                <f:CheckBox ID="cbMarkClearly" Text="cbMarkClearly" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="ISO_ID" DataIDField="ISO_ID" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="ISO_DesignPress" DataField="ISO_DesignPress" HeaderText="ISO_DesignPress" Width="100px" />
                        <f:RenderField ColumnID="ISO_DesignTemperature" DataField="ISO_DesignTemperature" HeaderText="ISO_DesignTemperature" Width="100px" />
                        <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" HeaderText="ISO_ID" Width="100px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="ISO_IsoNo" Width="100px" />
                        <f:RenderField ColumnID="ISO_TestPress" DataField="ISO_TestPress" HeaderText="ISO_TestPress" Width="100px" />
                        <f:RenderField ColumnID="LeakageTest" DataField="LeakageTest" HeaderText="LeakageTest" Width="100px" />
                        <f:RenderField ColumnID="PTP_CleaningMedium" DataField="PTP_CleaningMedium" HeaderText="PTP_CleaningMedium" Width="100px" />
                        <f:RenderField ColumnID="PTP_OperationMedium" DataField="PTP_OperationMedium" HeaderText="PTP_OperationMedium" Width="100px" />
                        <f:RenderField ColumnID="PTP_PurgingMedium" DataField="PTP_PurgingMedium" HeaderText="PTP_PurgingMedium" Width="100px" />
                        <f:RenderField ColumnID="PTP_TestAmbientTemp" DataField="PTP_TestAmbientTemp" HeaderText="PTP_TestAmbientTemp" Width="100px" />
                        <f:RenderField ColumnID="PTP_TestMediumTemp" DataField="PTP_TestMediumTemp" HeaderText="PTP_TestMediumTemp" Width="100px" />
                        <f:RenderField ColumnID="PTP_TestService" DataField="PTP_TestService" HeaderText="PTP_TestService" Width="100px" />
                        <f:RenderField ColumnID="PressureTestPackageNo" DataField="PressureTestPackageNo" HeaderText="PressureTestPackageNo" Width="100px" />
                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" HeaderText="ProjectId" Width="100px" />
                        <f:RenderField ColumnID="STE_Name" DataField="STE_Name" HeaderText="STE_Name" Width="100px" />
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
