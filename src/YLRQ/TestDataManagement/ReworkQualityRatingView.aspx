<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ReworkQualityRatingView.aspx.cs" Inherits="FineUIPro.Web.YLRQ.TestDataManagement.ReworkQualityRatingView" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <meta charset="utf-8" />
    <title>返修质量评定</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Grid1" runat="server" />
        <f:Grid ID="Grid1" runat="server" Title="返修质量评定" ShowHeader="false" DataKeyNames="QualityRatingId" DataIDField="QualityRatingId" AllowSorting="true" OnSort="Grid1_Sort">
            <Columns>
                <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" SortField="ProjectCode" HeaderText="项目号" Width="90px" />
                <f:RenderField ColumnID="WeldingCode" DataField="WeldingCode" SortField="WeldingCode" HeaderText="焊缝编号" Width="90px" />
                <f:RenderField ColumnID="WED_Code" DataField="WED_Code" SortField="WED_Code" HeaderText="焊工" Width="90px" />
                <f:RenderField ColumnID="FilmNum" DataField="FilmNum" SortField="FilmNum" HeaderText="底片号" Width="90px" />
                <f:RenderField ColumnID="RepairTag" DataField="RepairTag" SortField="RepairTag" HeaderText="返修标记" Width="90px" />
                <f:CheckBoxField ColumnID="Remake" DataField="Remake" HeaderText="重拍" RenderAsStaticField="true" Width="60px" />
                <f:CheckBoxField ColumnID="Cack" DataField="Cack" HeaderText="裂纹" RenderAsStaticField="true" Width="60px" Hidden="true" />
                <f:CheckBoxField ColumnID="NotFusion" DataField="NotFusion" HeaderText="未熔合" RenderAsStaticField="true" Width="60px" Hidden="true" />
                <f:CheckBoxField ColumnID="NotPenetration" DataField="NotPenetration" HeaderText="未焊透" RenderAsStaticField="true" Width="60px" Hidden="true" />
                <f:CheckBoxField ColumnID="StripDefects" DataField="StripDefects" HeaderText="条状缺陷" RenderAsStaticField="true" Width="60px" Hidden="true" />
                <f:CheckBoxField ColumnID="CircularDefects" DataField="CircularDefects" HeaderText="圆形缺陷" RenderAsStaticField="true" Width="60px" Hidden="true" />
                <f:CheckBoxField ColumnID="DeepHoleDefects" DataField="DeepHoleDefects" HeaderText="深孔缺陷" RenderAsStaticField="true" Width="60px" Hidden="true" />
                <f:CheckBoxField ColumnID="RootsConcave" DataField="RootsConcave" HeaderText="根部内凹" RenderAsStaticField="true" Width="60px" Hidden="true" />
                <f:CheckBoxField ColumnID="RootsBiteEdge" DataField="RootsBiteEdge" HeaderText="根部咬边" RenderAsStaticField="true" Width="60px" Hidden="true" />
                <f:RenderField ColumnID="DefectResult" DataField="DefectResult" SortField="DefectResult" HeaderText="评定级别" Width="90px" />
                <f:RenderField ColumnID="DetectLength" DataField="DetectLength" SortField="DetectLength" HeaderText="探伤长度" Width="90px" Hidden="true" />
                <f:RenderField ColumnID="PeakAmplitude" DataField="PeakAmplitude" SortField="PeakAmplitude" HeaderText="峰值幅度" Width="90px" Hidden="true" />
                <f:RenderField ColumnID="DefectNature" DataField="DefectNature" SortField="DefectNature" HeaderText="缺陷性质" Width="90px" />
                <f:RenderField ColumnID="DefectLength" DataField="DefectLength" SortField="DefectLength" HeaderText="缺陷长度" Width="90px" />
                <f:RenderField ColumnID="DefectLocation" DataField="DefectLocation" SortField="DefectLocation" HeaderText="缺陷位置" Width="90px" Hidden="true" />
                <f:RenderField ColumnID="DefectSize" DataField="DefectSize" SortField="DefectSize" HeaderText="缺陷尺寸" Width="90px" Hidden="true" />
                <f:RenderField ColumnID="DefectRation" DataField="DefectRation" SortField="DefectRation" HeaderText="缺陷比" Width="90px" />
                <f:RenderField ColumnID="DepthDefect" DataField="DepthDefect" SortField="DepthDefect" HeaderText="缺陷深度" Width="90px" Hidden="true" />
                <f:RenderField ColumnID="IndicatingLength" DataField="IndicatingLength" SortField="IndicatingLength" HeaderText="指示长度" Width="90px" />
                <f:RenderField ColumnID="DefectHeight" DataField="DefectHeight" SortField="DefectHeight" HeaderText="缺陷高度" Width="90px" />
                <f:RenderField ColumnID="DefectsHighSide" DataField="DefectsHighSide" SortField="DefectsHighSide" HeaderText="缺陷至近侧" Width="90px" Hidden="true" />
                <f:RenderField ColumnID="IsPass" DataField="IsPass" SortField="IsPass" HeaderText="是否合格" Width="90px" />
                <f:RenderField ColumnID="SignMan" DataField="SignMan" SortField="SignMan" HeaderText="签字人" Width="90px" />
                <f:RenderField ColumnID="SignDate" DataField="SignDate" SortField="SignDate" HeaderText="签字日期" Width="90px" Renderer="Date" RendererArgument="yyyy-MM-dd" />
                <f:RenderField ColumnID="Remark" DataField="Remark" SortField="Remark" HeaderText="备注" Width="90px" />
            </Columns>
        </f:Grid>
    </form>
</body>
</html>
