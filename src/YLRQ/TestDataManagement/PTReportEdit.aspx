<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PTReportEdit.aspx.cs" Inherits="FineUIPro.Web.YLRQ.TestDataManagement.PTReportEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>PT检测报告</title>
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
                        <f:TextBox ID="txtPTReportCode" runat="server" Label="报告编号" />
                        <f:TextBox ID="txtWeldingCode" runat="server" Label="焊缝编号" />
                        <f:TextBox ID="txtContractUnit" runat="server" Label="委托单位" />
                        <f:TextBox ID="txtIso_No" runat="server" Label="产品编号" />
                        <f:TextBox ID="txtSpecifications" runat="server" Label="规格" />
                        <f:TextBox ID="txtSteelCode" runat="server" Label="材质" />
                        <f:TextBox ID="txtCH_NDTCriteria" runat="server" Label="检测标准" />
                        <f:TextBox ID="txtNDTR_Name" runat="server" Label="检测方法" />
                        <f:TextBox ID="txtCH_AcceptGrade" runat="server" Label="合格级别" />
                        <f:DropDownList ID="drpTestingTime" runat="server" Label="检测时机" />
                        <f:TextBox ID="txtWME_Name" runat="server" Label="焊接方法" />
                        <f:DropDownList ID="drpHotProessState" runat="server" Label="热处理状态" />
                        <f:TextBox ID="txtSurfaceState" runat="server" Label="表面状态" />
                        <f:TextBox ID="txtTestMethod" runat="server" Label="检测方法" />
                        <f:TextBox ID="txtPenetrantGrade" runat="server" Label="渗透剂" />
                        <f:TextBox ID="txtCleaningGrade" runat="server" Label="清洗剂" />
                        <f:TextBox ID="txtImagingGrade" runat="server" Label="显像剂" />
                        <f:TextBox ID="txtOsmoticTemperature" runat="server" Label="渗透温度" />
                        <f:TextBox ID="txtImposingMethod" runat="server" Label="施加方法" />
                        <f:TextBox ID="txtObservationMethod" runat="server" Label="观察方式" />
                        <f:TextBox ID="txtSensitivityTestBlock" runat="server" Label="灵敏度试块" />
                        <f:TextBox ID="txtTestBlock" runat="server" Label="对比试块" />
                        <f:TextBox ID="txtPermeationTime" runat="server" Label="渗透时间" />
                        <f:TextBox ID="txtImagingTime" runat="server" Label="显像时间" />
                        <f:CheckBox ID="cbIsPrint" runat="server" Text="已打印" AutoPostBack="true" OnCheckedChanged="cbIsPrint_CheckedChanged" />
                        <f:TextBox ID="txtPrinter" runat="server" Label="打印人" />
                        <f:HiddenField ID="hdReportCode" runat="server" />
                        <f:DatePicker ID="txtPrintTime" runat="server" Label="打印时间" />
                        <f:Label ID="lb11" runat="server" />
                        <f:Label ID="Label1" runat="server" />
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
