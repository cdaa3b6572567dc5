<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UTReportEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.TestDataManagement.UTReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>UTReport 检测报告</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="保存" Icon="SystemSave" runat="server" ValidateForms="SimpleForm1" OnClick="btnSave_Click" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:SimpleForm ID="SimpleForm1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="130px" LabelAlign="Right">
                    <Items>
                        <f:TextBox ID="txtCH_TrustUnit" runat="server" Label="CH_TrustUnit" />
                        <f:TextBox ID="txtUTReportCode" runat="server" Label="UTReportCode" />
                        <f:TextBox ID="txtWeldingCode" runat="server" Label="WeldingCode" />
                        <f:TextBox ID="txtContractUnit" runat="server" Label="ContractUnit" />
                        <f:TextBox ID="txtIso_No" runat="server" Label="Iso_No" />
                        <f:TextBox ID="txtSpecifications" runat="server" Label="Specifications" />
                        <f:TextBox ID="txtSteelCode" runat="server" Label="SteelCode" />
                        <f:TextBox ID="txtCH_NDTCriteria" runat="server" Label="CH_NDTCriteria" />
                        <f:DropDownList ID="drpTechnicalGrade" runat="server" Label="TechnicalGrade" />
                        <f:TextBox ID="txtNDTR_Name" runat="server" Label="NDTR_Name" />
                        <f:TextBox ID="txtCH_AcceptGrade" runat="server" Label="CH_AcceptGrade" />
                        <f:DropDownList ID="drpTestingTime" runat="server" Label="TestingTime" />
                        <f:TextBox ID="txtWME_Name" runat="server" Label="WME_Name" />
                        <f:TextBox ID="txtSlopeType" runat="server" Label="SlopeType" />
                        <f:DropDownList ID="drpHotProessState" runat="server" Label="HotProessState" />
                        <f:DropDownList ID="drpDetectionSurface" runat="server" Label="DetectionSurface" />
                        <f:TextBox ID="txtSurfaceState" runat="server" Label="SurfaceState" />
                        <f:DropDownList ID="drpEquipmentCode" runat="server" Label="EquipmentCode" />
                        <f:DropDownList ID="drpStandardTestBlock" runat="server" Label="StandardTestBlock" />
                        <f:DropDownList ID="drpStandardTestBlock2" runat="server" Label="StandardTestBlock2" />
                        <f:TextBox ID="txtProbeType" runat="server" Label="ProbeType" />
                        <f:TextBox ID="txtSurfaceCompensation" runat="server" Label="SurfaceCompensation" />
                        <f:TextBox ID="txtScanningRate" runat="server" Label="ScanningRate" />
                        <f:DropDownList ID="drpDetectionSensitivity" runat="server" Label="DetectionSensitivity" />
                        <f:DropDownList ID="drpCouplingAgent" runat="server" Label="CouplingAgent" />
                        <f:TextBox ID="txtPrinter" runat="server" Label="Printer" />
                        <f:DatePicker ID="txtPrintTime" runat="server" Label="PrintTime" />
                        <f:CheckBox ID="cbIsPrint" runat="server" Text="IsPrint" AutoPostBack="true" OnCheckedChanged="cbIsPrint_CheckedChanged" />
                        <f:HiddenField ID="hdReportCode" runat="server" />
                    </Items>
                </f:SimpleForm>
                <f:Grid ID="Grid1" runat="server" Title="检测结果" ShowHeader="true" DataKeyNames="QualityRatingId" DataIDField="QualityRatingId"
                    AllowPaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange" AllowSorting="true" OnSort="Grid1_Sort">
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" HeaderText="焊缝编号" Width="120px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="底片号" Width="80px" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工" Width="100px" />
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="缺陷性质" Width="120px" />
                        <f:RenderField ColumnID="DefectSize" DataField="DefectSize" HeaderText="缺陷尺寸" Width="100px" />
                        <f:RenderField ColumnID="DefectResult" DataField="DefectResult" HeaderText="评定级别" Width="90px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" ExpandUnusedSpace="true" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="每页记录数：" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
