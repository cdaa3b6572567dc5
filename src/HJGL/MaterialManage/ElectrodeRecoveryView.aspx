<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ElectrodeRecoveryView.aspx.cs" Inherits="FineUIPro.Web.HJGL.MaterialManage.ElectrodeRecoveryView" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>ElectrodeRecoveryView</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Panel ID="panelCenterRegion" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server" />
        <f:Form ID="SimpleForm1" ShowBorder="false" ShowHeader="false" BodyPadding="10px" LabelWidth="120px" runat="server">
            <Rows>
            </Rows>
        </f:Form>
        <f:Toolbar ID="Toolbar1" runat="server">
            <Items>
                <f:ToolbarFill ID="ToolbarFill1" runat="server" />
                <f:Button ID="btnPrint" Text="打印" OnClick="btnPrint_Click" runat="server" />
                <f:Label ID="lbName" Label="名称" runat="server" />
                <f:Label ID="lblProjectName" Label="项目" runat="server" />
                <f:Label ID="lbEletrodeCode" Label="编号" runat="server" />
                <f:Label ID="lbElectrodeRecoveryDate" Label="日期" runat="server" />
                <f:Label ID="lbCompileMan" Label="编制人" runat="server" />
                <f:Label ID="lbCompileDate" Label="编制日期" runat="server" />
                <f:Label ID="lbAuditMan" Label="审核人" runat="server" />
                <f:Label ID="lbAuditDate" Label="审核日期" runat="server" />
            </Items>
        </f:Toolbar>
        <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="ElectrodeRecoveryItemID" DataIDField="ElectrodeRecoveryItemID" EnableCheckBoxSelect="true" EnableMultiSelect="true" AllowSorting="true" SortField="ElectrodeRecoveryItemID" OnSort="Grid1_Sort" runat="server">
            <Columns>
                <f:RenderField ColumnID="WMT_MatName" DataField="WMT_MatName" SortField="WMT_MatName" HeaderText="焊材牌号" Width="110px" />
                <f:RenderField ColumnID="ElectrodeRecoveryModel" DataField="ElectrodeRecoveryModel" SortField="ElectrodeRecoveryModel" HeaderText="ElectrodeRecoveryModel" Width="110px" />
                <f:RenderField ColumnID="ElectrodeGrade" DataField="ElectrodeGrade" SortField="ElectrodeGrade" HeaderText="ElectrodeGrade" Width="110px" />
                <f:RenderField ColumnID="BatchNumber" DataField="BatchNumber" SortField="BatchNumber" HeaderText="BatchNumber" Width="110px" />
                <f:RenderField ColumnID="InLibCode" DataField="InLibCode" SortField="InLibCode" HeaderText="InLibCode" Width="110px" />
                <f:RenderField ColumnID="Specifications" DataField="Specifications" SortField="Specifications" HeaderText="Specifications" Width="110px" />
                <f:RenderField ColumnID="WelderCode" DataField="WelderCode" SortField="WelderCode" HeaderText="WelderCode" Width="110px" />
                <f:RenderField ColumnID="UseSite" DataField="UseSite" SortField="UseSite" HeaderText="UseSite" Width="110px" />
                <f:RenderField ColumnID="WeldingMaterial" DataField="WeldingMaterial" SortField="WeldingMaterial" HeaderText="WeldingMaterial" Width="110px" />
                <f:RenderField ColumnID="RecipientsCount" DataField="RecipientsCount" SortField="RecipientsCount" HeaderText="RecipientsCount" Width="110px" />
                <f:RenderField ColumnID="RecoveryCount" DataField="RecoveryCount" SortField="RecoveryCount" HeaderText="RecoveryCount" Width="110px" />
                <f:RenderField ColumnID="GrantMan" DataField="GrantMan" SortField="GrantMan" HeaderText="GrantMan" Width="110px" />
            </Columns>
        </f:Grid>
        <f:Window ID="Window1" Title="编辑" Hidden="true" EnableIFrame="true" IsModal="true" Width="900px" Height="560px" runat="server" />
    </form>
</body>
</html>
