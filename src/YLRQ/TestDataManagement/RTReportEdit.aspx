<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RTReportEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.TestDataManagement.RTReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RTReport 检测报告</title>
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
                        <f:TextBox ID="txtRTReportCode" runat="server" Label="RTReportCode" />
                        <f:TextBox ID="txtWeldingCode" runat="server" Label="WeldingCode" />
                        <f:Label ID="Label1" runat="server" />
                        <f:TextBox ID="txtContractUnit" runat="server" Label="ContractUnit" />
                        <f:TextBox ID="txtIso_No" runat="server" Label="Iso_No" />
                        <f:TextBox ID="txtSpecifications" runat="server" Label="Specifications" />
                        <f:TextBox ID="txtSteelCode" runat="server" Label="SteelCode" />
                        <f:TextBox ID="txtCH_NDTCriteria" runat="server" Label="CH_NDTCriteria" />
                        <f:TextBox ID="txtTechnicalGrade" runat="server" Label="TechnicalGrade" />
                        <f:TextBox ID="txtNDTR_Name" runat="server" Label="NDTR_Name" />
                        <f:TextBox ID="txtCH_AcceptGrade" runat="server" Label="CH_AcceptGrade" />
                        <f:DropDownList ID="drpTestingTime" runat="server" Label="TestingTime" />
                        <f:TextBox ID="txtWME_Name" runat="server" Label="WME_Name" />
                        <f:DropDownList ID="drpHotProessState" runat="server" Label="HotProessState" />
                        <f:DropDownList ID="drpTransilluminationMode" runat="server" Label="TransilluminationMode" />
                        <f:DropDownList ID="drpEquipmentCode" runat="server" Label="EquipmentCode" AutoPostBack="true" OnSelectedIndexChanged="drpEquipmentCode_SelectedIndexChanged" />
                        <f:TextBox ID="txtFocalSize" runat="server" Label="FocalSize" />
                        <f:TextBox ID="txtFilmModel" runat="server" Label="FilmModel" />
                        <f:TextBox ID="txtIntensifyingWay" runat="server" Label="IntensifyingWay" />
                        <f:TextBox ID="txtTubeVoltage" runat="server" Label="TubeVoltage" />
                        <f:DropDownList ID="drpTubeCurrent" runat="server" Label="TubeCurrent" />
                        <f:DropDownList ID="drpSourceType" runat="server" Label="SourceType" />
                        <f:TextBox ID="txtSourceActivity" runat="server" Label="SourceActivity" />
                        <f:DropDownList ID="drpImageQualityModel" runat="server" Label="ImageQualityModel" />
                        <f:TextBox ID="txtWireDiameterCode" runat="server" Label="WireDiameterCode" />
                        <f:TextBox ID="txtFocalLength" runat="server" Label="FocalLength" />
                        <f:TextBox ID="txtExposureTime" runat="server" Label="ExposureTime" />
                        <f:DropDownList ID="drpFilmDensity" runat="server" Label="FilmDensity" />
                        <f:TextBox ID="txtEffectiveLength" runat="server" Label="EffectiveLength" />
                        <f:TextBox ID="txtDeveloperTemperature" runat="server" Label="DeveloperTemperature" />
                        <f:TextBox ID="txtDeveloperTime" runat="server" Label="DeveloperTime" />
                        <f:TextBox ID="txtLineEnergy" runat="server" Label="LineEnergy" />
                        <f:CheckBox ID="cbIsPrint" runat="server" Text="IsPrint" AutoPostBack="true" OnCheckedChanged="cbIsPrint_CheckedChanged" />
                        <f:TextBox ID="txtPrinter" runat="server" Label="Printer" />
                        <f:DatePicker ID="txtPrintTime" runat="server" Label="PrintTime" />
                        <f:Label ID="lb1" runat="server" />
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
