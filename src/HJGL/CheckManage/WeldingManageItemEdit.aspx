<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="WeldingManageItemEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.RTReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>RTReportEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnSave" Text="btnSave" OnClick="btnSave_Click" runat="server" />
                <f:TextBox ID="txtCH_TrustUnit" Label="txtCH_TrustUnit" runat="server" />
                <f:TextBox ID="txtRTReportCode" Label="txtRTReportCode" runat="server" />
                <f:TextBox ID="txtIsoNo" Label="txtIsoNo" runat="server" />
                <f:Label ID="Label1" Label="Label1" runat="server" />
                <f:TextBox ID="txtContractUnit" Label="txtContractUnit" runat="server" />
                <f:TextBox ID="txtIso_No" Label="txtIso_No" runat="server" />
                <f:TextBox ID="txtSpecifications" Label="txtSpecifications" runat="server" />
                <f:TextBox ID="txtSteelCode" Label="txtSteelCode" runat="server" />
                <f:TextBox ID="txtCH_NDTCriteria" Label="txtCH_NDTCriteria" runat="server" />
                <f:TextBox ID="txtTechnicalGrade" Label="txtTechnicalGrade" runat="server" />
                <f:TextBox ID="txtNDTR_Name" Label="txtNDTR_Name" runat="server" />
                <f:TextBox ID="txtCH_AcceptGrade" Label="txtCH_AcceptGrade" runat="server" />
                <f:DropDownList ID="drpTestingTime" EnableEdit="true" Label="drpTestingTime" runat="server" />
                <f:TextBox ID="txtWME_Name" Label="txtWME_Name" runat="server" />
                <f:DropDownList ID="drpHotProessState" EnableEdit="true" Label="drpHotProessState" runat="server" />
                <f:DropDownList ID="drpTransilluminationMode" EnableEdit="true" Label="drpTransilluminationMode" runat="server" />
                <f:DropDownList ID="drpEquipmentCode" Label="drpEquipmentCode" OnSelectedIndexChanged="drpEquipmentCode_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:TextBox ID="txtFocalSize" Label="txtFocalSize" runat="server" />
                <f:TextBox ID="txtFilmModel" Label="txtFilmModel" runat="server" />
                <f:TextBox ID="txtIntensifyingWay" Label="txtIntensifyingWay" runat="server" />
                <f:TextBox ID="txtTubeVoltage" Label="txtTubeVoltage" runat="server" />
                <f:DropDownList ID="drpTubeCurrent" EnableEdit="true" Label="drpTubeCurrent" runat="server" />
                <f:DropDownList ID="drpSourceType" EnableEdit="true" Label="drpSourceType" runat="server" />
                <f:TextBox ID="txtSourceActivity" Label="txtSourceActivity" runat="server" />
                <f:DropDownList ID="drpImageQualityModel" EnableEdit="true" Label="drpImageQualityModel" runat="server" />
                <f:TextBox ID="txtWireDiameterCode" Label="txtWireDiameterCode" runat="server" />
                <f:TextBox ID="txtFocalLength" Label="txtFocalLength" runat="server" />
                <f:TextBox ID="txtExposureTime" Label="txtExposureTime" runat="server" />
                <f:DropDownList ID="drpFilmDensity" EnableEdit="true" Label="drpFilmDensity" runat="server" />
                <f:TextBox ID="txtEffectiveLength" Label="txtEffectiveLength" runat="server" />
                <f:TextBox ID="txtDeveloperTemperature" Label="txtDeveloperTemperature" runat="server" />
                <f:TextBox ID="txtDeveloperTime" Label="txtDeveloperTime" runat="server" />
                <f:TextBox ID="txtLineEnergy" Label="txtLineEnergy" runat="server" />
                <f:CheckBox ID="cbIsPrint" Text="cbIsPrint" OnCheckedChanged="cbIsPrint_CheckedChanged" AutoPostBack="true" runat="server" />
                <f:TextBox ID="txtPrinter" Label="txtPrinter" runat="server" />
                <f:DatePicker ID="txtPrintTime" Label="txtPrintTime" runat="server" />
                <f:Label ID="lb1" Label="lb1" runat="server" />
                <f:HiddenField ID="hdReportCode" runat="server" />
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="QualityRatingId" DataIDField="QualityRatingId" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="Number" DataField="Number" HeaderText="序号" Width="60px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="80px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="底片号" Width="70px" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工" Width="90px" />
                        <f:RenderField ColumnID="JOT_JointDesc" DataField="JOT_JointDesc" HeaderText="规格" Width="120px" />
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="缺陷性质" Width="100px" />
                        <f:RenderField ColumnID="DefectSize" DataField="DefectSize" HeaderText="缺陷尺寸" Width="90px" />
                        <f:RenderField ColumnID="DefectResult" DataField="DefectResult" HeaderText="评定级别" Width="90px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="备注" Width="150px" />
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" Text="每页记录数：" runat="server" />
                        <f:DropDownList ID="ddlPageSize" Width="80px" AutoPostBack="true" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" runat="server">
                            <f:ListItem Text="10" Value="10" />
                            <f:ListItem Text="15" Value="15" />
                            <f:ListItem Text="20" Value="20" />
                            <f:ListItem Text="50" Value="50" />
                        </f:DropDownList>
                    </PageItems>
                </f:Grid>
            </Items>
        </f:Panel>

    </form>
</body>
</html>
