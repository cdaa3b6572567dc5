<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CheckManageEdit.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.CheckManage.CheckManageEdit" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>CheckManageEdit</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:HiddenField ID="hdItemsString" runat="server" />
                <f:HiddenField ID="hdTablerId" runat="server" />
                <f:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
                <f:Form ID="SimpleForm1" runat="server" ShowHeader="false"><Rows></Rows></f:Form>
                <f:TextBox ID="txtNDECode" runat="server" Label="NDECode" />
                <f:DropDownList ID="drpUnit" runat="server" Label="Unit" OnSelectedIndexChanged="drpUnit_SelectedIndexChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpInstallation" runat="server" Label="Installation" OnSelectedIndexChanged="drpInstallation_SelectedIndexChanged" AutoPostBack="true" />
                <f:DatePicker ID="txtNDEDate" runat="server" Label="NDEDate" />
                <f:DropDownList ID="drpNDEUnit" runat="server" Label="NDEUnit" />
                <f:DropDownList ID="drpDetectionType" runat="server" Label="DetectionType" OnSelectedIndexChanged="drpDetectionType_SelectedIndexChanged" AutoPostBack="true" />
                <f:TextBox ID="txtPipelineCode" runat="server" Label="PipelineCode" OnTextChanged="txtPipelineCode_TextChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpBatchTrust" runat="server" Label="BatchTrust" OnSelectedIndexChanged="drpBatchTrust_SelectedIndexChanged" AutoPostBack="true" />
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="CheckManageEdit" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="NDEItemID,TrustBatchItemId" DataIDField="NDEItemID">
                    <Columns>
                        <f:CheckBoxField ColumnID="ckbIsSelected" RenderAsStaticField="false" AutoPostBack="false" HeaderText="选择" />
                        <f:RenderField ColumnID="WorkAreaCode" DataField="WorkAreaCode" FieldType="String" HeaderText="WorkAreaCode" />
                        <f:RenderField ColumnID="PipelineCode" DataField="PipelineCode" FieldType="String" HeaderText="PipelineCode" />
                        <f:RenderField ColumnID="WeldJointCode" DataField="WeldJointCode" FieldType="String" HeaderText="WeldJointCode" />
                        <f:RenderField ColumnID="WelderCode" DataField="WelderCode" FieldType="String" HeaderText="WelderCode" />
                        <f:RenderField ColumnID="NDEReportNo" DataField="NDEReportNo" FieldType="String" HeaderText="NDEReportNo">
                            <Editor>
                                <f:TextBox ID="txtNDEReportNo" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="FilmDate" DataField="FilmDate" FieldType="String" HeaderText="FilmDate">
                            <Editor>
                                <f:DatePicker ID="txtFilmDate" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="ReportDate" DataField="ReportDate" FieldType="String" HeaderText="ReportDate">
                            <Editor>
                                <f:DatePicker ID="txtReportDate" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="TotalFilm" DataField="TotalFilm" FieldType="String" HeaderText="TotalFilm">
                            <Editor>
                                <f:NumberBox ID="txtTotalFilm" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="PassFilm" DataField="PassFilm" FieldType="String" HeaderText="PassFilm">
                            <Editor>
                                <f:NumberBox ID="txtPassFilm" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="CheckResultStr" DataField="CheckResultStr" FieldType="String" HeaderText="CheckResultStr">
                            <Editor>
                                <f:TextBox ID="txtCheckResult" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="JudgeGrade" DataField="JudgeGrade" FieldType="String" HeaderText="JudgeGrade">
                            <Editor>
                                <f:DropDownList ID="drpJudgeGrade" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="CheckDefects" DataField="CheckDefects" FieldType="String" HeaderText="CheckDefects">
                            <Editor>
                                <f:DropDownList ID="drpCheckDefects" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="RepairLocation" DataField="RepairLocation" FieldType="String" HeaderText="RepairLocation">
                            <Editor>
                                <f:TextBox ID="txtRepairLocation" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="SubmitDate" DataField="SubmitDate" FieldType="String" HeaderText="SubmitDate" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" FieldType="String" HeaderText="Remark">
                            <Editor>
                                <f:TextBox ID="txtRemark" runat="server" />
                            </Editor>
                        </f:RenderField>
                        <f:RenderField ColumnID="TrustBatchItemId" DataField="TrustBatchItemId" FieldType="String" HeaderText="TrustBatchItemId" />
                        <f:RenderField ColumnID="DetectionTypeId" DataField="DetectionTypeId" FieldType="String" HeaderText="DetectionTypeId" />
                        <f:RenderField ColumnID="RequestDate" DataField="RequestDate" FieldType="String" HeaderText="RequestDate" />
                        <f:RenderField ColumnID="NDEItemID" DataField="NDEItemID" FieldType="String" HeaderText="NDEItemID" />
                    </Columns>
                </f:Grid>
                <f:CheckBox ID="ckAllFilmDate" runat="server" Label="拍片日期用于全部" />
                <f:CheckBox ID="ckAllReportDate" runat="server" Label="报告日期用于全部" />
                <f:TextBox ID="changeFilmDate" runat="server" Label="修改的拍片日期" />
                <f:TextBox ID="changeReportDate" runat="server" Label="修改的报告日期" />
                <f:TextBox ID="changeId" runat="server" Label="修改的行" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
