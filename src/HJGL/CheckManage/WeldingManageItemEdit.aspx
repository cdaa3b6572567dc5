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
                <f:Button ID="btnSave" Text="保存" OnClick="btnSave_Click" runat="server" />
                <f:TextBox ID="txtCH_TrustUnit" Label="检测单位" runat="server" />
                <f:TextBox ID="txtRTReportCode" Label="报告编号" runat="server" />
                <f:TextBox ID="txtIsoNo" Label="管线号" runat="server" />
                <f:Label ID="Label1" runat="server" />
                <f:TextBox ID="txtContractUnit" Label="委托单位" runat="server" />
                <f:TextBox ID="txtIso_No" Label="接头型式" runat="server" />
                <f:TextBox ID="txtSpecifications" Label="规格" runat="server" />
                <f:TextBox ID="txtSteelCode" Label="母材牌号" runat="server" />
                <f:TextBox ID="txtCH_NDTCriteria" Label="检测标准" runat="server" />
                <f:TextBox ID="txtTechnicalGrade" Label="技术等级" runat="server" />
                <f:TextBox ID="txtNDTR_Name" Label="检测比例" runat="server" />
                <f:TextBox ID="txtCH_AcceptGrade" Label="合格级别" runat="server" />
                <f:DropDownList ID="drpTestingTime" EnableEdit="true" Label="检测时机" runat="server" />
                <f:TextBox ID="txtWME_Name" Label="焊接方法" runat="server" />
                <f:DropDownList ID="drpHotProessState" EnableEdit="true" Label="热处理状态" runat="server" />
                <f:DropDownList ID="drpTransilluminationMode" EnableEdit="true" Label="透照方式" runat="server" />
                <f:DropDownList ID="drpEquipmentCode" Label="设备编号" OnSelectedIndexChanged="drpEquipmentCode_SelectedIndexChanged" AutoPostBack="true" runat="server" />
                <f:TextBox ID="txtFocalSize" Label="焦点尺寸" runat="server" />
                <f:TextBox ID="txtFilmModel" Label="胶片型号" runat="server" />
                <f:TextBox ID="txtIntensifyingWay" Label="增感方式" runat="server" />
                <f:TextBox ID="txtTubeVoltage" Label="管电压" runat="server" />
                <f:DropDownList ID="drpTubeCurrent" EnableEdit="true" Label="管电流" runat="server" />
                <f:DropDownList ID="drpSourceType" EnableEdit="true" Label="源种类" runat="server" />
                <f:TextBox ID="txtSourceActivity" Label="源活度" runat="server" />
                <f:DropDownList ID="drpImageQualityModel" EnableEdit="true" Label="像质计型号" runat="server" />
                <f:TextBox ID="txtWireDiameterCode" Label="线径编号" runat="server" />
                <f:TextBox ID="txtFocalLength" Label="焦距" runat="server" />
                <f:TextBox ID="txtExposureTime" Label="曝光时间" runat="server" />
                <f:DropDownList ID="drpFilmDensity" EnableEdit="true" Label="底片黑度" runat="server" />
                <f:TextBox ID="txtEffectiveLength" Label="有效长度" runat="server" />
                <f:TextBox ID="txtDeveloperTemperature" Label="显影温度" runat="server" />
                <f:TextBox ID="txtDeveloperTime" Label="显影时间" runat="server" />
                <f:TextBox ID="txtLineEnergy" Label="线能量" runat="server" />
                <f:CheckBox ID="cbIsPrint" Text="已打印" OnCheckedChanged="cbIsPrint_CheckedChanged" AutoPostBack="true" runat="server" />
                <f:TextBox ID="txtPrinter" Label="打印人" runat="server" />
                <f:DatePicker ID="txtPrintTime" Label="打印日期" runat="server" />
                <f:Label ID="lb1" runat="server" />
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
