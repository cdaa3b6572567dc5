<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QualityRatingView.aspx.cs" Inherits="FineUIPro.Web.YLRQ.TestDataManagement.QualityRatingView" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>质量评定</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Grid1" runat="server" />
        <f:Grid ID="Grid1" runat="server" Title="质量评定" ShowHeader="false" DataKeyNames="QualityRatingId" DataIDField="QualityRatingId" AllowSorting="true" OnSort="Grid1_Sort">
            <Columns>
                <f:RowNumberField />
                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="项目号" Width="100px" />
                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="100px" />
                <f:RenderField ColumnID="WED_Code" DataField="WED_Code" SortField="WED_Code" HeaderText="焊工" Width="100px" />
                <f:RenderField ColumnID="FilmNum" DataField="FilmNum" SortField="FilmNum" HeaderText="底片号" Width="100px" />
                <f:RenderField ColumnID="RepairTag" DataField="RepairTag" SortField="RepairTag" HeaderText="返修标记" Width="100px" />
                <f:RenderField ColumnID="DefectNature" DataField="DefectNature" SortField="DefectNature" HeaderText="缺陷性质" Width="100px" />
                <f:RenderField ColumnID="DefectLength" DataField="DefectLength" SortField="DefectLength" HeaderText="缺陷长度" Width="100px" />
                <f:RenderField ColumnID="DefectResult" DataField="DefectResult" SortField="DefectResult" HeaderText="评定级别" Width="100px" />
                <f:RenderField ColumnID="IsPass" DataField="IsPass" SortField="IsPass" HeaderText="是否合格" Width="100px" />
                <f:RenderField ColumnID="SignMan" DataField="SignMan" SortField="SignMan" HeaderText="签字人" Width="100px" />
                <f:RenderField ColumnID="SignDate" DataField="SignDate" SortField="SignDate" HeaderText="签字日期" Width="100px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="备注" Width="100px" />
                <f:CheckBoxField ColumnID="Remake" DataField="Remake" HeaderText="重拍" RenderAsStaticField="true" Width="60px" />
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
