<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TrustManageItemEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.TrustManage.TrustManageItemEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>TrustManageItemEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnSave" Text="btnSave" OnClick="btnSave_Click" runat="server" />
                <f:Label ID="lblCH_TrustCode" Label="lblCH_TrustCode" runat="server" />
                <f:Label ID="lblCH_TrustUnit" Label="lblCH_TrustUnit" runat="server" />
                <f:Label ID="lblInstallationName" Label="lblInstallationName" runat="server" />
                <f:HiddenField ID="hdCH_TrustUnitId" runat="server" />
                <f:HiddenField ID="hdCH_InstallationId" runat="server" />
                <f:Label ID="lblCH_TrustDate" Label="lblCH_TrustDate" runat="server" />
                <f:Label ID="txtCH_TrustType" Label="txtCH_TrustType" runat="server" />
                <f:Label ID="lblCH_TrustMan" Label="lblCH_TrustMan" runat="server" />
                <f:Label ID="lblCH_NDTMethod" Label="lblCH_NDTMethod" runat="server" />
                <f:Label ID="lblCH_NDTRate" Label="lblCH_NDTRate" runat="server" />
                <f:DropDownList ID="drpCH_AcceptGrade" Label="drpCH_AcceptGrade" runat="server" />
                <f:DropDownList ID="drpCH_NDTCriteria" Label="drpCH_NDTCriteria" runat="server" />
                <f:DropDownList ID="drpCH_CheckUnit" Label="drpCH_CheckUnit" runat="server" />
                <f:DropDownList ID="drpCH_SlopeType" Label="drpCH_SlopeType" runat="server" />
                <f:DropDownList ID="drpCH_WeldMethod" Label="drpCH_WeldMethod" runat="server" />
                <f:TextBox ID="txtCH_Remark" Label="txtCH_Remark" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="CH_TrustItemID" DataIDField="CH_TrustItemID" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="BatchCode" DataField="BatchCode" HeaderText="BatchCode" Width="100px" />
                        <f:RenderField ColumnID="CHT_CheckItemId" DataField="CHT_CheckItemId" HeaderText="CHT_CheckItemId" Width="100px" />
                        <f:RenderField ColumnID="CH_CheckMethod" DataField="CH_CheckMethod" HeaderText="CH_CheckMethod" Width="100px" />
                        <f:RenderField ColumnID="CH_CheckResult" DataField="CH_CheckResult" HeaderText="CH_CheckResult" Width="100px" />
                        <f:RenderField ColumnID="CH_Remark" DataField="CH_Remark" HeaderText="CH_Remark" Width="100px" />
                        <f:RenderField ColumnID="CH_RepairLocation" DataField="CH_RepairLocation" HeaderText="CH_RepairLocation" Width="100px" />
                        <f:RenderField ColumnID="CH_TrustID" DataField="CH_TrustID" HeaderText="CH_TrustID" Width="100px" />
                        <f:RenderField ColumnID="CH_TrustItemID" DataField="CH_TrustItemID" HeaderText="CH_TrustItemID" Width="100px" />
                        <f:RenderField ColumnID="CH_UnitNo" DataField="CH_UnitNo" HeaderText="CH_UnitNo" Width="100px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="ISO_IsoNo" Width="100px" />
                        <f:RenderField ColumnID="JOT_Dia" DataField="JOT_Dia" HeaderText="JOT_Dia" Width="100px" />
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Width="100px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="JOT_JointNo" Width="100px" />
                        <f:RenderField ColumnID="JOT_Sch" DataField="JOT_Sch" HeaderText="JOT_Sch" Width="100px" />
                        <f:RenderField ColumnID="Saving" DataField="Saving" HeaderText="Saving" Width="100px" />
                        <f:RenderField ColumnID="WLO_Code" DataField="WLO_Code" HeaderText="WLO_Code" Width="100px" />
                        <f:RenderField ColumnID="WME_Name" DataField="WME_Name" HeaderText="WME_Name" Width="100px" />
                        <f:RenderField ColumnID="first" DataField="first" HeaderText="first" Width="100px" />
                        <f:RenderField ColumnID="installation" DataField="installation" HeaderText="installation" Width="100px" />
                        <f:RenderField ColumnID="no" DataField="no" HeaderText="no" Width="100px" />
                        <f:RenderField ColumnID="overwritten" DataField="overwritten" HeaderText="overwritten" Width="100px" />
                        <f:RenderField ColumnID="record" DataField="record" HeaderText="record" Width="100px" />
                        <f:RenderField ColumnID="required" DataField="required" HeaderText="required" Width="100px" />
                        <f:RenderField ColumnID="standard" DataField="standard" HeaderText="standard" Width="100px" />
                        <f:RenderField ColumnID="suffix" DataField="suffix" HeaderText="suffix" Width="100px" />
                    </Columns>
                </f:Grid>
                <f:TextBox ID="txtRemark" Label="txtRemark" runat="server" />
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true" runat="server"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>

    </form>
</body>
</html>
