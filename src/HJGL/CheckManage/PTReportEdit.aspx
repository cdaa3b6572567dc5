<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PTReportEdit.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.PTReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>焊缝渗透检测报告</title>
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
                        <f:TextBox ID="txtPTReportCode" Label="报告编号" Readonly="true" runat="server" />
                        <f:TextBox ID="txtIsoNo" Label="管线号" runat="server" />
                        <f:TextBox ID="txtContractUnit" Label="委托单位" runat="server" />
                        <f:TextBox ID="txtIso_No" Label="接头型式" runat="server" />
                        <f:TextBox ID="txtSpecifications" Label="规格" runat="server" />
                        <f:TextBox ID="txtSteelCode" Label="母材牌号" runat="server" />
                        <f:TextBox ID="txtCH_NDTCriteria" Label="检测标准" runat="server" />
                        <f:TextBox ID="txtNDTR_Name" Label="检测比例" runat="server" />
                        <f:TextBox ID="txtCH_AcceptGrade" Label="合格级别" runat="server" />
                        <f:DropDownList ID="drpTestingTime" Label="检测时机" EnableEdit="true" runat="server" />
                        <f:TextBox ID="txtWME_Name" Label="焊接方法" runat="server" />
                        <f:DropDownList ID="drpHotProessState" Label="热处理状态" EnableEdit="true" runat="server" />
                        <f:TextBox ID="txtSurfaceState" Label="表面状态" runat="server" />
                        <f:TextBox ID="txtTestMethod" Label="检测方法" runat="server" />
                        <f:TextBox ID="txtPenetrantGrade" Label="渗透剂型号" runat="server" />
                        <f:TextBox ID="txtCleaningGrade" Label="清洗剂型号" runat="server" />
                        <f:TextBox ID="txtImagingGrade" Label="显像剂型号" runat="server" />
                        <f:TextBox ID="txtOsmoticTemperature" Label="渗透温度" runat="server" />
                        <f:TextBox ID="txtImposingMethod" Label="施加方法" runat="server" />
                        <f:TextBox ID="txtObservationMethod" Label="观察方法" runat="server" />
                        <f:TextBox ID="txtSensitivityTestBlock" Label="灵敏度试块" runat="server" />
                        <f:TextBox ID="txtTestBlock" Label="对比试块" runat="server" />
                        <f:TextBox ID="txtPermeationTime" Label="渗透时间" runat="server" />
                        <f:TextBox ID="txtImagingTime" Label="显像时间" runat="server" />
                        <f:CheckBox ID="cbIsPrint" Text="已打印" AutoPostBack="true" OnCheckedChanged="cbIsPrint_CheckedChanged" runat="server" />
                        <f:TextBox ID="txtPrinter" Label="打印人" runat="server" />
                        <f:HiddenField ID="hdReportCode" runat="server" />
                        <f:DatePicker ID="txtPrintTime" Label="打印日期" runat="server" />
                        <f:Label ID="lb11" runat="server" />
                        <f:Label ID="Label1" runat="server" />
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
