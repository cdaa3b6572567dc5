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
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="CheckManageEdit" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1">
                    <Columns>
                        <f:RowNumberField />
                    </Columns>
                </f:Grid>
                <f:CheckBox ID="ckAllFilmDate" runat="server" Label="ckAllFilmDate" />
                <f:CheckBox ID="ckAllReportDate" runat="server" Label="ckAllReportDate" />
                <f:TextBox ID="changeFilmDate" runat="server" Label="changeFilmDate" />
                <f:TextBox ID="changeReportDate" runat="server" Label="changeReportDate" />
                <f:TextBox ID="changeId" runat="server" Label="changeId" />
                <f:DatePicker ID="txtFilmDate" runat="server" Label="FilmDate" />
                <f:DatePicker ID="txtReportDate" runat="server" Label="ReportDate" />
                <f:NumberBox ID="txtTotalFilm" runat="server" Label="TotalFilm" />
                <f:NumberBox ID="txtPassFilm" runat="server" Label="PassFilm" />
                <f:TextBox ID="txtCheckResult" runat="server" Label="CheckResult" />
                <f:DropDownList ID="drpJudgeGrade" runat="server" Label="JudgeGrade" />
                <f:DropDownList ID="drpCheckDefects" runat="server" Label="CheckDefects" />
                <f:TextBox ID="txtRepairLocation" runat="server" Label="RepairLocation" />
                <f:TextBox ID="txtNDEReportNo" runat="server" Label="NDEReportNo" />
                <f:TextBox ID="txtRemark" runat="server" Label="Remark" />
            </Items>
        </f:Panel>
    </form>
</body>
</html>
