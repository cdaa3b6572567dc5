<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CQualityPunish.aspx.cs" Inherits="FineUIPro.Web.SES.CQualityPunish" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>Contractor Quality Punishment</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" runat="server" ShowBorder="false" ShowHeader="false" Layout="Fit" BodyPadding="5px">
            <Items>
                <f:Grid ID="Grid1" runat="server" Title="Contractor Quality Punishment" ShowHeader="true" ShowBorder="true"
                    DataKeyNames="PunishmentId" DataIDField="PunishmentId" EnableCheckBoxSelect="true" EnableMultiSelect="true"
                    AllowPaging="true" IsDatabasePaging="true" PageSize="15" OnPageIndexChange="Grid1_PageIndexChange"
                    AllowSorting="true" OnSort="Grid1_Sort"
                    EnableRowDoubleClickEvent="true" OnRowDoubleClick="Grid1_RowDoubleClick">
                    <Toolbars>
                        <f:Toolbar ID="Toolbar2" Position="Top" runat="server">
                            <Items>
                                <f:TextBox ID="txtFO_NO" runat="server" Label="Contract No." LabelWidth="90px" Width="220px" />
                                <f:DropDownList ID="drpContractAdmin" runat="server" Label="Contract Admin" LabelWidth="110px" Width="260px" />
                                <f:DatePicker ID="txtPunishDate" runat="server" Label="Month" LabelWidth="60px" Width="180px" DateFormatString="yyyy-MM" DisplayType="Month" />
                                <f:Button ID="btnSearch" Text="Search" Icon="SystemSearch" OnClick="btnSearch_Click" runat="server" />
                                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                                <f:Button ID="btnNew" Text="Add" Icon="Add" Hidden="true" EnablePostBack="false" runat="server" />
                                <f:Button ID="btnEdit" Text="Modify" Icon="Pencil" Hidden="true" OnClick="btnEdit_Click" runat="server" />
                                <f:Button ID="btnAudit" Text="Audit" Icon="Accept" OnClick="btnAudit_Click" runat="server" />
                                <f:Button ID="btnDelete" Text="Delete" Icon="Delete" Hidden="true" OnClick="btnDelete_Click" runat="server" />
                                <f:Button ID="btnExport" Text="Export" Icon="FolderUp" Hidden="true" EnableAjax="false" DisableControlBeforePostBack="false" OnClick="btnExport_Click" runat="server" />
                            </Items>
                        </f:Toolbar>
                    </Toolbars>
                    <Columns>
                        <f:RowNumberField />
                        <f:RenderField ColumnID="PunishDate" DataField="PunishDate" SortField="PunishDate" HeaderText="Date" Width="100px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="FO_NO" DataField="FO_NO" SortField="FO_NO" HeaderText="Contract No." Width="110px" />
                        <f:RenderField ColumnID="ItemNo" DataField="ItemNo" SortField="ItemNo" HeaderText="Item No." Width="70px" />
                        <f:RenderField ColumnID="IsFrame" DataField="IsFrame" SortField="IsFrame" HeaderText="Framework" Width="80px" />
                        <f:RenderField ColumnID="Discipline" DataField="Discipline" SortField="Discipline" HeaderText="Discipline" Width="100px" />
                        <f:RenderField ColumnID="RequisitionerName" DataField="RequisitionerName" SortField="RequisitionerName" HeaderText="Requisitioner" Width="110px" />
                        <f:RenderField ColumnID="Violation_InspectorName" DataField="Violation_InspectorName" SortField="Violation_InspectorName" HeaderText="Violation Inspector" Width="120px" />
                        <f:RenderField ColumnID="InspectionDep" DataField="InspectionDep" SortField="InspectionDep" HeaderText="Inspection Dept." Width="110px" />
                        <f:RenderField ColumnID="Contractor" DataField="Contractor" SortField="Contractor" HeaderText="Contractor" Width="150px" />
                        <f:RenderField ColumnID="Description" DataField="Description" SortField="Description" HeaderText="Violation Description" Width="200px" />
                        <f:RenderField ColumnID="ViolationClause" DataField="ViolationClause" SortField="ViolationClause" HeaderText="Violation Clause" Width="150px" />
                        <f:RenderField ColumnID="ViolationPerson" DataField="ViolationPerson" SortField="ViolationPerson" HeaderText="Violation Person" Width="110px" />
                        <f:RenderField ColumnID="Backcharge" DataField="Backcharge" SortField="Backcharge" HeaderText="Backcharge" Width="90px" />
                        <f:RenderField ColumnID="Company" DataField="Company" SortField="Company" HeaderText="Company" Width="80px" />
                        <f:RenderField ColumnID="Individual" DataField="Individual" SortField="Individual" HeaderText="Individual" Width="80px" />
                        <f:RenderField ColumnID="CompletionDate" DataField="CompletionDate" SortField="CompletionDate" HeaderText="Completion Date" Width="110px" Renderer="Date" FieldType="Date" />
                        <f:RenderField ColumnID="SES_No" DataField="SES_No" SortField="SES_No" HeaderText="Backcharge SES No." Width="120px" />
                        <f:RenderField ColumnID="AuditManName" DataField="AuditManName" SortField="AuditManName" HeaderText="Auditor" Width="100px" />
                        <f:RenderField ColumnID="Main_Coordinator" DataField="Main_Coordinator" SortField="Main_Coordinator" HeaderText="Main Coordinator" Width="120px" />
                        <f:RenderField ColumnID="AuditResult" DataField="AuditResult" SortField="AuditResult" HeaderText="Audit Opinion" Width="150px" />
                        <f:RenderField ColumnID="User_Representative" DataField="User_Representative" SortField="User_Representative" HeaderText="User Representative" Width="130px" />
                        <f:RenderField ColumnID="Location" DataField="Location" SortField="Location" HeaderText="Location" Width="120px" />
                        <f:RenderField ColumnID="Contract_Admin" DataField="Contract_Admin" SortField="Contract_Admin" HeaderText="Contract Admin" Width="110px" />
                        <f:RenderField ColumnID="CreateDate" DataField="CreateDate" SortField="CreateDate" HeaderText="Created" Width="110px" Renderer="Date" FieldType="Date" />
                        <f:TemplateField ColumnID="AttachUrl" HeaderText="Attachment" Width="200px">
                            <ItemTemplate>
                                <asp:LinkButton ID="lbtnUrl" runat="server" CommandArgument='<%# Eval("AttachUrl") %>'></asp:LinkButton>
                            </ItemTemplate>
                        </f:TemplateField>
                    </Columns>
                    <PageItems>
                        <f:ToolbarSeparator ID="ToolbarSeparator1" runat="server" />
                        <f:ToolbarText ID="ToolbarText1" runat="server" Text="Records per page:" />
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
        <f:Window ID="Window1" Title="Contractor Quality Punishment" Hidden="true" EnableIFrame="true" EnableMaximize="true"
            Target="Parent" EnableResize="true" runat="server" OnClose="Window1_Close" IsModal="true"
            CloseAction="HidePostBack" Width="1000px" Height="600px">
        </f:Window>
        <f:Menu ID="Menu1" runat="server">
            <Items>
                <f:MenuButton ID="btnMenuEdit" Text="Modify" Icon="Pencil" Hidden="true" EnablePostBack="true" OnClick="btnMenuEdit_Click" runat="server" />
                <f:MenuButton ID="btnMenuView" Text="View" Icon="Find" EnablePostBack="true" OnClick="btnMenuView_Click" runat="server" />
                <f:MenuButton ID="btnMenuDelete" Text="Delete" Icon="Delete" Hidden="true" EnablePostBack="true" ConfirmText="Are you sure you want to delete the selected rows?" OnClick="btnMenuDelete_Click" runat="server" />
            </Items>
        </f:Menu>
    </form>
</body>
</html>
