<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UTReportEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.UTReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>UTReportEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnSave" Text="btnSave" OnClick="btnSave_Click" runat="server" />
                <f:TextBox ID="txtCH_TrustUnit" Label="txtCH_TrustUnit" runat="server" />
                <f:TextBox ID="txtUTReportCode" Label="txtUTReportCode" runat="server" />
                <f:TextBox ID="txtIsoNo" Label="txtIsoNo" runat="server" />
                <f:TextBox ID="txtContractUnit" Label="txtContractUnit" runat="server" />
                <f:TextBox ID="txtIso_No" Label="txtIso_No" runat="server" />
                <f:TextBox ID="txtSpecifications" Label="txtSpecifications" runat="server" />
                <f:TextBox ID="txtSteelCode" Label="txtSteelCode" runat="server" />
                <f:TextBox ID="txtCH_NDTCriteria" Label="txtCH_NDTCriteria" runat="server" />
                <f:DropDownList ID="drpTechnicalGrade" Label="drpTechnicalGrade" runat="server" />
                <f:TextBox ID="txtNDTR_Name" Label="txtNDTR_Name" runat="server" />
                <f:TextBox ID="txtCH_AcceptGrade" Label="txtCH_AcceptGrade" runat="server" />
                <f:DropDownList ID="drpTestingTime" Label="drpTestingTime" runat="server" />
                <f:TextBox ID="txtWME_Name" Label="txtWME_Name" runat="server" />
                <f:TextBox ID="txtSlopeType" Label="txtSlopeType" runat="server" />
                <f:DropDownList ID="drpHotProessState" Label="drpHotProessState" runat="server" />
                <f:DropDownList ID="drpDetectionSurface" Label="drpDetectionSurface" runat="server" />
                <f:TextBox ID="txtSurfaceState" Label="txtSurfaceState" runat="server" />
                <f:DropDownList ID="drpEquipmentCode" Label="drpEquipmentCode" runat="server" />
                <f:DropDownList ID="drpStandardTestBlock" Label="drpStandardTestBlock" runat="server" />
                <f:DropDownList ID="drpStandardTestBlock2" Label="drpStandardTestBlock2" runat="server" />
                <f:TextBox ID="txtProbeType" Label="txtProbeType" runat="server" />
                <f:TextBox ID="txtSurfaceCompensation" Label="txtSurfaceCompensation" runat="server" />
                <f:TextBox ID="txtScanningRate" Label="txtScanningRate" runat="server" />
                <f:DropDownList ID="drpDetectionSensitivity" Label="drpDetectionSensitivity" runat="server" />
                <f:DropDownList ID="drpCouplingAgent" Label="drpCouplingAgent" runat="server" />
                <f:TextBox ID="txtPrinter" Label="txtPrinter" runat="server" />
                <f:DatePicker ID="txtPrintTime" Label="txtPrintTime" runat="server" />
                <f:CheckBox ID="cbIsPrint" Text="cbIsPrint" OnCheckedChanged="cbIsPrint_CheckedChanged" AutoPostBack="true" runat="server" />
                <f:HiddenField ID="hdReportCode" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="BatchDetailId" DataIDField="BatchDetailId" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="BatchDetailId" DataField="BatchDetailId" HeaderText="BatchDetailId" Width="100px" />
                        <f:RenderField ColumnID="CH_TrustItemID" DataField="CH_TrustItemID" HeaderText="CH_TrustItemID" Width="100px" />
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="DefectNature" Width="100px" />
                        <f:RenderField ColumnID="DefectResult" DataField="DefectResult" HeaderText="DefectResult" Width="100px" />
                        <f:RenderField ColumnID="DefectSize" DataField="DefectSize" HeaderText="DefectSize" Width="100px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="FilmNum" Width="100px" />
                        <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" HeaderText="ISO_ID" Width="100px" />
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Width="100px" />
                        <f:RenderField ColumnID="JOT_JointDesc" DataField="JOT_JointDesc" HeaderText="JOT_JointDesc" Width="100px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="JOT_JointNo" Width="100px" />
                        <f:RenderField ColumnID="NDT" DataField="NDT" HeaderText="NDT" Width="100px" />
                        <f:RenderField ColumnID="QualityRatingId" DataField="QualityRatingId" HeaderText="QualityRatingId" Width="100px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="100px" />
                        <f:RenderField ColumnID="STE_ID2" DataField="STE_ID2" HeaderText="STE_ID2" Width="100px" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="WED_Code" Width="100px" />
                        <f:RenderField ColumnID="comes" DataField="comes" HeaderText="comes" Width="100px" />
                        <f:RenderField ColumnID="name" DataField="name" HeaderText="name" Width="100px" />
                        <f:RenderField ColumnID="resolves" DataField="resolves" HeaderText="resolves" Width="100px" />
                        <f:RenderField ColumnID="straight" DataField="straight" HeaderText="straight" Width="100px" />
                    </Columns>
                </f:Grid>
                <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                <f:ToolbarText ID="ToolbarText1" runat="server" />
                <f:DropDownList ID="ddlPageSize" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true" runat="server"><f:ListItem Text="10" Value="10" /><f:ListItem Text="15" Value="15" /><f:ListItem Text="20" Value="20" /><f:ListItem Text="50" Value="50" /></f:DropDownList>
            </Items>
        </f:Panel>

    </form>
</body>
</html>
