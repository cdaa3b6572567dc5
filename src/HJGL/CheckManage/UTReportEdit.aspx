<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UTReportEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.UTReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>焊缝超声检测报告</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Toolbars>
                <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                    <Items>
                        <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                        <f:Button ID="btnSave" Text="提交" Icon="SystemSave" OnClick="btnSave_Click" runat="server" />
                    </Items>
                </f:Toolbar>
            </Toolbars>
            <Items>
                <f:SimpleForm ID="SimpleForm1" ShowBorder="false" ShowHeader="false" LabelWidth="110px" LabelAlign="Right" runat="server">
                    <Items>
                        <f:TextBox ID="txtCH_TrustUnit" Label="检测单位" runat="server" />
                        <f:TextBox ID="txtUTReportCode" Label="报告编号" Readonly="true" runat="server" />
                        <f:TextBox ID="txtIsoNo" Label="管线号" runat="server" />
                        <f:TextBox ID="txtContractUnit" Label="委托单位" runat="server" />
                        <f:TextBox ID="txtIso_No" Label="接头型式" runat="server" />
                        <f:TextBox ID="txtSpecifications" Label="规格" runat="server" />
                        <f:TextBox ID="txtSteelCode" Label="母材牌号" runat="server" />
                        <f:TextBox ID="txtCH_NDTCriteria" Label="检测标准" runat="server" />
                        <f:DropDownList ID="drpTechnicalGrade" Label="检测技术等级" EnableEdit="true" runat="server" />
                        <f:TextBox ID="txtNDTR_Name" Label="检测比例" runat="server" />
                        <f:TextBox ID="txtCH_AcceptGrade" Label="合格级别" runat="server" />
                        <f:DropDownList ID="drpTestingTime" Label="检测时机" EnableEdit="true" runat="server" />
                        <f:TextBox ID="txtWME_Name" Label="焊接方法" runat="server" />
                        <f:TextBox ID="txtSlopeType" Label="坡口形式" runat="server" />
                        <f:DropDownList ID="drpHotProessState" Label="热处理状态" EnableEdit="true" runat="server" />
                        <f:DropDownList ID="drpDetectionSurface" Label="检测面" EnableEdit="true" runat="server" />
                        <f:TextBox ID="txtSurfaceState" Label="表面状态" runat="server" />
                        <f:DropDownList ID="drpEquipmentCode" Label="仪器型号" EnableEdit="true" runat="server" />
                        <f:DropDownList ID="drpStandardTestBlock" Label="标准试块" EnableEdit="true" runat="server" />
                        <f:DropDownList ID="drpStandardTestBlock2" Label="对比试块" EnableEdit="true" runat="server" />
                        <f:TextBox ID="txtProbeType" Label="探头型号" runat="server" />
                        <f:TextBox ID="txtSurfaceCompensation" Label="表面补偿" runat="server" />
                        <f:TextBox ID="txtScanningRate" Label="扫描比例" runat="server" />
                        <f:DropDownList ID="drpDetectionSensitivity" Label="检测灵敏度" EnableEdit="true" runat="server" />
                        <f:DropDownList ID="drpCouplingAgent" Label="耦合剂" EnableEdit="true" runat="server" />
                        <f:TextBox ID="txtPrinter" Label="打印人" runat="server" />
                        <f:DatePicker ID="txtPrintTime" Label="打印日期" runat="server" />
                        <f:CheckBox ID="cbIsPrint" Text="已打印" AutoPostBack="true" OnCheckedChanged="cbIsPrint_CheckedChanged" runat="server" />
                        <f:HiddenField ID="hdReportCode" runat="server" />
                    </Items>
                </f:SimpleForm>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="QualityRatingId" DataIDField="QualityRatingId" AllowPaging="true" PageSize="15" AllowSorting="true" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort" runat="server">
                    <Columns>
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
