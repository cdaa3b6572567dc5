<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="RTButtWeldList.aspx.cs" Inherits="FineUIPro.Web.WeldingProcess.WeldingReport.RTButtWeldList" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>RTButtWeldList</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" ShowHeader="true" Title="RTButtWeldList" AllowPaging="true" PageSize="15" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" AllowCellEditing="true" ClicksToEdit="1" DataKeyNames="NDEItemID" DataIDField="NDEItemID" OnPageIndexChange="Grid1_PageIndexChange" OnSort="Grid1_Sort">
                    <Columns>
                        <f:TemplateField ColumnID="tfNumber" HeaderText="tfNumber">
                            <ItemTemplate>
                                <asp:Label ID="labNumber" runat="server" Text='<%# Container.DataItemIndex + 1 %>'></asp:Label>
                            </ItemTemplate>
                        </f:TemplateField>
                        <f:RenderField ColumnID="WorkAreaCode" DataField="WorkAreaCode" FieldType="String" HeaderText="WorkAreaCode" />
                        <f:RenderField ColumnID="PipelineCode" DataField="PipelineCode" FieldType="String" HeaderText="PipelineCode" />
                        <f:RenderField ColumnID="WeldJointCode" DataField="WeldJointCode" FieldType="String" HeaderText="WeldJointCode" />
                        <f:RenderField ColumnID="WeldTypeCode" DataField="WeldTypeCode" FieldType="String" HeaderText="WeldTypeCode" />
                        <f:RenderField ColumnID="NDEReportNo" DataField="NDEReportNo" FieldType="String" HeaderText="NDEReportNo" />
                        <f:RenderField ColumnID="TotalFilm" DataField="TotalFilm" FieldType="String" HeaderText="TotalFilm" />
                        <f:RenderField ColumnID="PassFilm" DataField="PassFilm" FieldType="String" HeaderText="PassFilm" />
                        <f:RenderField ColumnID="CheckResult" DataField="CheckResult" FieldType="String" HeaderText="CheckResult" />
                        <f:RenderField ColumnID="ReportDate" DataField="ReportDate" FieldType="String" HeaderText="ReportDate" />
                    </Columns>
                </f:Grid>
                <f:DropDownList ID="drpUnitId" runat="server" Label="UnitId" OnSelectedIndexChanged="drpUnitId_SelectedIndexChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpInstallationId" runat="server" Label="InstallationId" OnSelectedIndexChanged="drpInstallationId_SelectedIndexChanged" AutoPostBack="true" />
                <f:DropDownList ID="drpWorkAreaId" runat="server" Label="WorkAreaId" />
                <f:Button ID="BtnAnalyse" runat="server" Text="统计" OnClick="BtnAnalyse_Click" />
                <f:Button ID="btnOut" runat="server" Text="Out" OnClick="btnOut_Click" />
                <f:DropDownList ID="drpPipingClass" runat="server" Label="PipingClass" />
                <f:DropDownList ID="ddlPageSize" runat="server" OnSelectedIndexChanged="ddlPageSize_SelectedIndexChanged" AutoPostBack="true">
                    <f:ListItem Text="10" Value="10" />
                    <f:ListItem Text="15" Value="15" />
                    <f:ListItem Text="20" Value="20" />
                    <f:ListItem Text="50" Value="50" />
                </f:DropDownList>
            </Items>
        </f:Panel>
    </form>
</body>
</html>
