<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RTReportEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.TestDataManagement.RTReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RT检测报告</title>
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
                        <f:TextBox ID="txtCH_TrustUnit" runat="server" Label="检测单位" />
                        <f:TextBox ID="txtRTReportCode" runat="server" Label="报告编号" />
                        <f:TextBox ID="txtWeldingCode" runat="server" Label="焊缝编号" />
                        <f:Label ID="Label1" runat="server" />
                        <f:TextBox ID="txtContractUnit" runat="server" Label="委托单位" />
                        <f:TextBox ID="txtIso_No" runat="server" Label="产品编号" />
                        <f:TextBox ID="txtSpecifications" runat="server" Label="规格" />
                        <f:TextBox ID="txtSteelCode" runat="server" Label="材质" />
                        <f:TextBox ID="txtCH_NDTCriteria" runat="server" Label="检测标准" />
                        <f:TextBox ID="txtTechnicalGrade" runat="server" Label="技术等级" />
                        <f:TextBox ID="txtNDTR_Name" runat="server" Label="检测方法" />
                        <f:TextBox ID="txtCH_AcceptGrade" runat="server" Label="合格级别" />
                        <f:DropDownList ID="drpTestingTime" runat="server" Label="检测时机" />
                        <f:TextBox ID="txtWME_Name" runat="server" Label="焊接方法" />
                        <f:DropDownList ID="drpHotProessState" runat="server" Label="热处理状态" />
                        <f:DropDownList ID="drpTransilluminationMode" runat="server" Label="透照方式" />
                        <f:DropDownList ID="drpEquipmentCode" runat="server" Label="设备编号" AutoPostBack="true" OnSelectedIndexChanged="drpEquipmentCode_SelectedIndexChanged" />
                        <f:TextBox ID="txtFocalSize" runat="server" Label="焦点尺寸" />
                        <f:TextBox ID="txtFilmModel" runat="server" Label="胶片型号" />
                        <f:TextBox ID="txtIntensifyingWay" runat="server" Label="增感方式" />
                        <f:TextBox ID="txtTubeVoltage" runat="server" Label="管电压" />
                        <f:DropDownList ID="drpTubeCurrent" runat="server" Label="管电流" />
                        <f:DropDownList ID="drpSourceType" runat="server" Label="源种类" />
                        <f:TextBox ID="txtSourceActivity" runat="server" Label="源活度" />
                        <f:DropDownList ID="drpImageQualityModel" runat="server" Label="像质计型号" />
                        <f:TextBox ID="txtWireDiameterCode" runat="server" Label="丝径编号" />
                        <f:TextBox ID="txtFocalLength" runat="server" Label="焦距" />
                        <f:TextBox ID="txtExposureTime" runat="server" Label="曝光时间" />
                        <f:DropDownList ID="drpFilmDensity" runat="server" Label="底片黑度" />
                        <f:TextBox ID="txtEffectiveLength" runat="server" Label="一次透照长度" />
                        <f:TextBox ID="txtDeveloperTemperature" runat="server" Label="显影温度" />
                        <f:TextBox ID="txtDeveloperTime" runat="server" Label="显影时间" />
                        <f:TextBox ID="txtLineEnergy" runat="server" Label="线能量" />
                        <f:CheckBox ID="cbIsPrint" runat="server" Text="已打印" AutoPostBack="true" OnCheckedChanged="cbIsPrint_CheckedChanged" />
                        <f:TextBox ID="txtPrinter" runat="server" Label="打印人" />
                        <f:DatePicker ID="txtPrintTime" runat="server" Label="打印时间" />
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
