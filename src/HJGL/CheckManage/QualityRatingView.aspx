<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QualityRatingView.aspx.cs" Inherits="FineUIPro.Web.HJGL.CheckManage.QualityRatingView" %>

<!DOCTYPE html>
<html xmlns="http://www.w3.org/1999/xhtml">
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>QualityRatingView</title>
</head>
<body>
    <form id="form1" runat="server">
        <f:PageManager ID="PageManager1" AutoSizePanelID="Panel1" runat="server" />
        <f:Panel ID="Panel1" ShowBorder="false" ShowHeader="false" BodyPadding="5px" runat="server">
            <Items>
                <f:Grid ID="Grid1" ShowBorder="true" ShowHeader="false" DataKeyNames="CH_TrustItemID" DataIDField="CH_TrustItemID" EnableCheckBoxSelect="true" AllowPaging="true" PageSize="15" AllowSorting="true" OnSort="Grid1_Sort" runat="server">
                    <Columns>
                        <f:RenderField ColumnID="CH_TrustItemID" DataField="CH_TrustItemID" HeaderText="CH_TrustItemID" Hidden="true" Width="100px" />
                        <f:RenderField ColumnID="Cack" DataField="Cack" HeaderText="Cack" Width="100px" />
                        <f:RenderField ColumnID="CircularDefects" DataField="CircularDefects" HeaderText="CircularDefects" Width="100px" />
                        <f:RenderField ColumnID="DeepHoleDefects" DataField="DeepHoleDefects" HeaderText="DeepHoleDefects" Width="100px" />
                        <f:RenderField ColumnID="DefectHeight" DataField="DefectHeight" HeaderText="DefectHeight" Width="100px" />
                        <f:RenderField ColumnID="DefectLength" DataField="DefectLength" HeaderText="DefectLength" Width="100px" />
                        <f:RenderField ColumnID="DefectLocation" DataField="DefectLocation" HeaderText="DefectLocation" Width="100px" />
                        <f:RenderField ColumnID="DefectNature" DataField="DefectNature" HeaderText="DefectNature" Width="100px" />
                        <f:RenderField ColumnID="DefectRation" DataField="DefectRation" HeaderText="DefectRation" Width="100px" />
                        <f:RenderField ColumnID="DefectResult" DataField="DefectResult" HeaderText="DefectResult" Width="100px" />
                        <f:RenderField ColumnID="DefectSize" DataField="DefectSize" HeaderText="DefectSize" Width="100px" />
                        <f:RenderField ColumnID="DefectsHighSide" DataField="DefectsHighSide" HeaderText="DefectsHighSide" Width="100px" />
                        <f:RenderField ColumnID="DepthDefect" DataField="DepthDefect" HeaderText="DepthDefect" Width="100px" />
                        <f:RenderField ColumnID="DetectLength" DataField="DetectLength" HeaderText="DetectLength" Width="100px" />
                        <f:RenderField ColumnID="FilmNum" DataField="FilmNum" HeaderText="FilmNum" Width="100px" />
                        <f:RenderField ColumnID="ISO_ID" DataField="ISO_ID" HeaderText="ISO_ID" Hidden="true" Width="100px" />
                        <f:RenderField ColumnID="ISO_IsoNo" DataField="ISO_IsoNo" HeaderText="管线号" Width="100px" />
                        <f:RenderField ColumnID="IndicatingLength" DataField="IndicatingLength" HeaderText="IndicatingLength" Width="100px" />
                        <f:RenderField ColumnID="IsPass" DataField="IsPass" HeaderText="IsPass" Width="100px" />
                        <f:RenderField ColumnID="JOT_ID" DataField="JOT_ID" HeaderText="JOT_ID" Hidden="true" Width="100px" />
                        <f:RenderField ColumnID="JOT_JointNo" DataField="JOT_JointNo" HeaderText="焊口号" Width="100px" />
                        <f:RenderField ColumnID="NotFusion" DataField="NotFusion" HeaderText="NotFusion" Width="100px" />
                        <f:RenderField ColumnID="NotPenetration" DataField="NotPenetration" HeaderText="NotPenetration" Width="100px" />
                        <f:RenderField ColumnID="PeakAmplitude" DataField="PeakAmplitude" HeaderText="PeakAmplitude" Width="100px" />
                        <f:RenderField ColumnID="ProjectCode" DataField="ProjectCode" HeaderText="ProjectCode" Width="100px" />
                        <f:RenderField ColumnID="ProjectId" DataField="ProjectId" HeaderText="ProjectId" Width="100px" />
                        <f:RenderField ColumnID="PseudoDefects" DataField="PseudoDefects" HeaderText="PseudoDefects" Width="100px" />
                        <f:RenderField ColumnID="QualityRatingId" DataField="QualityRatingId" HeaderText="QualityRatingId" Width="100px" />
                        <f:RenderField ColumnID="Remake" DataField="Remake" HeaderText="Remake" Width="100px" />
                        <f:RenderField ColumnID="RemakeResult" DataField="RemakeResult" HeaderText="RemakeResult" Width="100px" />
                        <f:RenderField ColumnID="Remark" DataField="Remark" HeaderText="Remark" Width="100px" />
                        <f:RenderField ColumnID="RepairTag" DataField="RepairTag" HeaderText="RepairTag" Width="100px" />
                        <f:RenderField ColumnID="RootsBiteEdge" DataField="RootsBiteEdge" HeaderText="RootsBiteEdge" Width="100px" />
                        <f:RenderField ColumnID="RootsConcave" DataField="RootsConcave" HeaderText="RootsConcave" Width="100px" />
                        <f:RenderField ColumnID="SignDate" DataField="SignDate" HeaderText="SignDate" Width="100px" />
                        <f:RenderField ColumnID="SignMan" DataField="SignMan" HeaderText="SignMan" Width="100px" />
                        <f:RenderField ColumnID="StripDefects" DataField="StripDefects" HeaderText="StripDefects" Width="100px" />
                        <f:RenderField ColumnID="WED_Code" DataField="WED_Code" HeaderText="焊工号" Width="100px" />
                    </Columns>
                </f:Grid>
            </Items>
        </f:Panel>

    </form>
</body>
</html>
